/*
 * Drives campaign objectives through a played level and checks what the HUD shows at each step.
 * Campaign loads the first campaign level with a delegate that builds objectives in place of the
 * level's own, and the Objective helper makes each one with its text and icon kind. Each test then
 * feeds kills, trigger enters and stays, and frame steps, and reads ObjectiveText, ObjectiveValue
 * and the retry screen. These show objectives advancing in list order and the last one ending the
 * level.
 */
using UnityEngine;
using Xunit;

// Campaign objectives.
public class ObjectiveTests : GameTest
{
	/// <summary>
	/// Creates an objective of type T through LevelScene with the given text; image is cast to
	/// ObjectiveImageType as its underlying number.
	/// </summary>
	static T Objective<T>(string text, int image) where T : Objective
	{
		T objective = LevelScene.Objective<T>(text);
		objective.ImageType = (ObjectiveImageType)image;
		return objective;
	}

	// The first campaign level with other objectives in place of its own.
	static LevelScene.Level Campaign(System.Action objectives)
	{
		// Choose has to come before Play, and the delegate goes to Play so the objectives it
		// builds replace the level's own.
		TestLevel.Choose(LevelType.CAMPAGIN, 0, 0);
		return TestLevel.Play(delegate { objectives(); });
	}

	[Fact]
	public void ObjectivesRunInOrderOnTheHudAndTheLastEndsTheLevel()
	{
		TestLevel.Choose(LevelType.CAMPAGIN, 0, 0);
		LevelScene.Level level = TestLevel.Play(null);
		Hud hud = level.Hud;
		Player player = level.Player;
		// The first spawns five zombies and is done at once; the kills follow with their icon and count.
		Assert.Equal(5, level.Enemies.ActiveEnemies);
		Assert.Equal("Kill 5 zombies", hud.ObjectiveText.Label.text);
		Assert.Equal("0 / 5", hud.ObjectiveValue.text);
		Assert.True(hud.ObjectiveTextBG.activeSelf);
		Assert.Same(hud.Images[1].Image, hud.ObjectiveIcon.sprite2D);
		// A ZOMBIE_2 kill counts here, and four ZOMBIE kills below bring the count to five.
		TestLevel.Kill(level, EnemyType.ZOMBIE_2, 1);
		Assert.Equal("1 / 5", hud.ObjectiveValue.text);
		// The fuel can't be taken before its objective.
		TestLevel.Enter(level.Fuel, player);
		TestLevel.Kill(level, EnemyType.ZOMBIE, 4);
		// One frame lets the finished kill objective hand over to the next.
		Host.Step(1);
		Assert.Equal("Find the fuel", hud.ObjectiveText.Label.text);

		// Now that its objective is current, entering counts as 1 / 1; two more frames remove the
		// fuel and move on.
		TestLevel.Enter(level.Fuel, player);
		Assert.Equal("1 / 1", hud.ObjectiveValue.text);
		Host.Step(2);
		Assert.True(level.Fuel == null);
		Assert.Equal("Get to the car", hud.ObjectiveText.Label.text);
		Assert.False(hud.ObjectiveTextBG.activeSelf);
		PlayersTriggerObjectve reach = (PlayersTriggerObjectve)level.Objectives.CurrentObjective;
		Vector3 toCar = reach.transform.position - player.transform.position;
		// The arrow's z angle is the direction to the car in degrees, so a car straight above the
		// player gives Atan2(1, 0) = 90.
		Assert.Equal(Mathf.Atan2(toCar.y, toCar.x) * Mathf.Rad2Deg, hud.ObjectiveArrow.transform.eulerAngles.z, 2);

		TestLevel.Enter(reach, player);
		Host.Step(1);
		Assert.False(reach.gameObject.activeSelf || hud.ObjectiveArrow.gameObject.activeSelf);
		Assert.Equal("Fill up the car", hud.ObjectiveText.Label.text);
		// A count-up runs while a player stays in it; then ten seconds to hold out.
		for (int i = 0; i < 62; i++)
		{
			// Stay is sent every frame, because the count-up only advances on frames where a
			// player is reported inside.
			TestLevel.Enter(level.Objectives.CurrentObjective, player, "OnTriggerStay2D");
			Host.Step(1);
		}
		Assert.Equal("Hold out", hud.ObjectiveText.Label.text);
		// 598 frames of 1/60 s fall just short of the 600 that make ten seconds, so there is no
		// retry screen yet; three more frames pass that point and the level ends.
		Host.Step(598);
		Assert.False(hud.RetryScreen.gameObject.activeSelf);
		Host.Step(3);
		Assert.Equal("Mission Complete!!!", hud.RetryScreen.SuccessStatusLabel.text);
		// The level's end also hides the left stick.
		Assert.False(level.DynamicLeft.gameObject.activeSelf);
	}

	[Fact]
	public void KillsCountTheirTypeAndNestedObjectivesNeedAllTheirParts()
	{
		NestedObjectives nested = null;
		ValveObjective valve = null;
		CountUpObjective hack = null;
		ObjectTriggerObjective delivery = null;
		LevelScene.Level level = Campaign(delegate
		{
			// Only kills of ZombieType count, and one is needed.
			KillsObjective bombers = Objective<KillsObjective>("Kill a bomber", 1);
			bombers.ZombieType = (EnemyType)3;
			bombers.NeededKills = 1;
			nested = Objective<NestedObjectives>("Do it all", 1);
			hack = Objective<CountUpObjective>("Hack", 1);
			valve = Objective<ValveObjective>("Valve", 1);
			// The valve needs a light controller with one renderer, whose colour is checked once
			// the valve completes.
			valve.Lights = new GameObject("Lights").AddComponent<ValvleLightController>();
			valve.Lights.Lights = new SpriteRenderer[] { valve.gameObject.AddComponent<SpriteRenderer>() };
			delivery = Objective<ObjectTriggerObjective>("Deliver", 1);
			(delivery.ObjectToTest = new GameObject("Crate")).AddComponent<BoxCollider2D>();
			foreach (Objective part in new Objective[] { hack, valve, delivery })
			{
				// Each part sits under the nested objective, active and enabled, and is listed in
				// its Objectives.
				part.transform.parent = nested.transform;
				part.enabled = true;
				part.gameObject.SetActive(true);
				nested.Objectives.Add(part);
			}
			// The bombers come first and the nested objective last, so finishing the nested one
			// ends the level.
			TestLevel.Objectives(bombers, nested);
		});
		Hud hud = level.Hud;
		// A kill of another type leaves the bombers at 0 / 1.
		TestLevel.Kill(level, EnemyType.ZOMBIE, 1);
		Assert.Equal("0 / 1", hud.ObjectiveValue.text);
		TestLevel.Kill(level, (EnemyType)3, 1);
		Host.Step(1);
		// With the bombers done, the nested objective shows 0 of its three parts.
		Assert.Equal("0 / 3", hud.ObjectiveValue.text);

		// The crate must be in the trigger, not just have passed through it.
		TestLevel.Enter(delivery, delivery.ObjectToTest.transform);
		TestLevel.Enter(delivery, delivery.ObjectToTest.transform, "OnTriggerExit2D");
		TestLevel.Enter(delivery, level.Player);
		// The crate has left and only the player is inside, so the delivery is not complete; the
		// crate entering again on the next line completes it.
		Assert.False(delivery.IsObjectiveComplete());
		TestLevel.Enter(delivery, delivery.ObjectToTest.transform);

		// A count-up runs only while a player stays in it: one second there completes it.
		TestLevel.Enter(valve, level.Player, "OnTriggerStay2D");
		Host.Step(10);
		Assert.Equal("2%", valve.GetObjectiveHUDText());
		// 61 more frames with stays in both count-ups finish the hack, which deactivates, and the
		// valve, which sets its lights to FinalColor.
		for (int i = 0; i < 61; i++)
		{
			TestLevel.Enter(valve, level.Player, "OnTriggerStay2D");
			TestLevel.Enter(hack, level.Player, "OnTriggerStay2D");
			Host.Step(1);
		}
		Assert.False(hack.gameObject.activeSelf);
		Assert.Equal(valve.Lights.FinalColor, valve.Lights.Lights[0].color);
		// Two frames later all three parts are done, so the last objective ends the level.
		Host.Step(2);
		Assert.True(hud.RetryScreen.gameObject.activeSelf);
	}

	[Fact]
	public void ActionObjectivesActAndCompleteOneAFrame()
	{
		SpawnManager spawner = null;
		GameObject gate = new GameObject("Gate");
		Animator doors = null;
		LevelScene.Level level = Campaign(delegate
		{
			spawner = LevelScene.Spawner<SpawnManager>(new Vector3(0, 8, 0));
			// Disabled, so it spawns nothing on its own until the Start objective enables it;
			// SpawnEnemies still uses it to place three.
			spawner.enabled = false;
			spawner.gameObject.SetActive(true);
			SpawnEnemies spawn = Objective<SpawnEnemies>("Spawn", 0);
			spawn.Spawner = spawner;
			spawn.NumberToSpawn = 3;
			GameObjectActiveObjective open = Objective<GameObjectActiveObjective>("Open", 0);
			open.Objects = new GameObject[] { gate };
			MonoBehavourEnableObjective start = Objective<MonoBehavourEnableObjective>("Start", 0);
			start.NewEnableState = true;
			start.Behaviours = new MonoBehaviour[] { spawner };
			doors = LevelScene.Area<Animator>("Doors", Vector3.zero);
			doors.gameObject.AddComponent<FactoryDoors>();
			MessageObjectObjective message = Objective<MessageObjectObjective>("Message", 0);
			message.MessageReciever = doors.gameObject;
			message.Message = "OpenDoors";
			DisableComponents stop = Objective<DisableComponents>("Stop", 0);
			stop.SpawnManager = spawner;
			// With no components listed, Stop acts only on the spawn manager, which ends up
			// disabled.
			stop.Components = new MonoBehaviour[0];
			TestLevel.Objectives(spawn, open, start, message, stop, Objective<KillRemainingZombiesObjective>("Kill them all", 1));
		});
		// The spawn objective has acted by the time Play returns; the gate follows one frame
		// later, the spawner's start one frame after that, and the doors and the stop within two
		// more.
		Assert.Equal(3, level.Enemies.ActiveEnemies);
		Host.Step(1);
		Assert.False(gate.activeSelf);
		Host.Step(1);
		Assert.True(spawner.enabled);
		Host.Step(2);
		Assert.True(doors.GetBool("OpenDoors"));
		Assert.False(spawner.enabled);
		Assert.Equal("Kill them all", level.Hud.ObjectiveText.Label.text);
		Host.Step(1);
		// Kill them all shows how many enemies are still active.
		Assert.Equal(level.Enemies.ActiveEnemies.ToString(), level.Hud.ObjectiveValue.text);
		// Every enabled, undestroyed zombie takes 10 damage from the player, after which the last
		// objective ends the level.
		foreach (Zombie zombie in level.Enemies.GetComponentsInChildren<Zombie>(true))
			if (zombie.enabled && !zombie.IsDestroyed())
				TestLevel.Hit(level.Player, zombie, 10);
		Host.Step(2);
		Assert.True(level.Hud.RetryScreen.gameObject.activeSelf);
	}

	[Fact]
	public void ATimeObjectiveFirstCountsDownFromItsTime()
	{
		LevelScene.Level level = Campaign(delegate { TestLevel.Objectives(Objective<TimeObjective>("Hold out", 1)); });
		Host.Step(2);
		// Two frames in, the value shows the remaining time as minutes:seconds and the run goes
		// on.
		Assert.Equal("02:59", level.Hud.ObjectiveValue.text);
		Assert.False(level.Hud.RetryScreen.gameObject.activeSelf);
	}
}
