/*
 * Builds small scenes with the LevelScene and TestLevel helpers and checks destructibles and
 * hazards. The checks cover the barrel blast's radius and layers and the metrics credited to the
 * shooter, and damage per kind of dealer. They also cover what melee does to barrels, the pit, the
 * train's wait-run-turn cycle, the conveyor, the factory buttons and a coaster cart.
 */
using UnityEngine;
using Xunit;

// Destructibles and hazards of a level.
public class DestructibleTests : GameTest
{
	static T Live<T>(string name, float x, float y, int health) where T : DestructibleObject
	{
		// The object is placed with the given health and then made live, so the helper suits any
		// DestructibleObject subtype.
		return TestLevel.Live(LevelScene.Placed<T>(name, new Vector3(x, y, 0), health));
	}

	[Fact]
	public void ShotBarrelExplodesAndBreaksWhatLiesInRange()
	{
		LevelScene.Level level = TestLevel.Play(null);
		Player player = level.Player;
		Vector3 at = player.transform.position + new Vector3(4, 0, 0);
		ExplosiveBarrell barrel = LevelScene.Placed<ExplosiveBarrell>("Barrel", at, 1);
		barrel.Radius = 1.5f;
		// There is one bit per layer index, ORed together, so the blast reaches only obstacles,
		// zombies and the player.
		barrel.HitLayers = (1 << LevelScene.ObstacleLayer) | (1 << LevelScene.ZombieLayer) | (1 << LevelScene.PlayerLayer);
		TestLevel.Live(barrel);
		// Distances from the barrel run 1 for the window, barricade and door, about 0.71 for the
		// zombie, and 3 for the far window. Only the far window lies outside the 1.5 radius.
		Window window = Live<Window>("Window", at.x + 1, at.y, 3);
		Window farWindow = Live<Window>("FarWindow", at.x + 3, at.y, 3);
		Barricade barricade = Live<Barricade>("Barricade", at.x, at.y + 1, 5);
		// The door is placed without TestLevel.Live until its hinge and damage sprite are added.
		Door door = LevelScene.Placed<Door>("Door", at - Vector3.up, 5);
		door.gameObject.AddComponent<HingeJoint2D>();
		door.DamageSprite = LevelScene.Inactive("Cracks", door.gameObject).AddComponent<SpriteRenderer>();
		TestLevel.Live(door);
		Zombie zombie = TestLevel.TakeZombie(level, EnemyType.ZOMBIE, at + new Vector3(0.5f, 0.5f, 0));

		TestLevel.Hit(player, barrel, 1);
		Host.Step(1);

		Assert.Null(window.collider2D);
		Assert.NotNull(farWindow.collider2D);
		// This uses the == operator, which Unity's Object overloads so a destroyed object compares
		// equal to null. Assert.Null would test only the plain reference.
		Assert.True(barricade == null);
		Assert.Null(door.GetComponent<HingeJoint2D>());
		Assert.True(zombie.IsDestroyed());
		// The player who shot the barrel is credited with all it destroyed.
		foreach (string metric in new string[] { "barrels_destroyed", "windows_destroyed", "ranged_kills" })
			Assert.Equal(1UL, player.Metrics.GetMetricValue(metric));
		// The shooter is credited with 2 destroyed objects in total from this one blast.
		Assert.Equal(2UL, player.Metrics.GetMetricValue("objects_destroyed"));
	}

	[Fact]
	public void DamageMultipliersByKindAndWhatBarrelsLeave()
	{
		LevelScene.Level level = TestLevel.Play(null);
		Player player = level.Player;
		IDamageDealer shot = TestLevel.Shot(player, 1), blast = Live<ExplosiveBarrell>("Blast", 9, 9, 1);
		IDamageDealer fire = new GameObject("Fire").AddComponent<OnFire>(), melee = ((MeleeWeapon)player.Pistol).AttackCollider;

		DestructibleObject crate = Live<DestructibleObject>("Crate", 0, 0, 25);
		crate.DoDamage(shot, 2);
		crate.DoDamage(blast, 2);
		crate.DoDamage(fire, 2);
		// Two points from each of the shot, blast and fire take 24 of the crate's 25 health, so
		// two more 1-point shots finish it.
		Assert.Equal(1, crate.Health.CurrentValue);
		crate.DoDamage(shot, 1);
		crate.DoDamage(shot, 1);
		Assert.Equal(1UL, player.Metrics.GetMetricValue("objects_destroyed"));

		Barricade barricade = Live<Barricade>("Barricade", 0, 0, 601);
		barricade.DoDamage(blast, 2);
		// Against a barricade, 2 points of blast take 600 of 601 health.
		Assert.Equal(1, barricade.Health.CurrentValue);

		Window window = Live<Window>("Window", 5, 5, 3);
		window.DoDamage(fire, 10);
		// Fire leaves a window untouched, a shot neither moves nor breaks it, but a single point
		// of blast destroys it at 3 health.
		Assert.Equal(3, window.Health.CurrentValue);
		window.DoDamage(shot, 1);
		Assert.Equal(new Vector3(5, 5, 0), window.transform.position);
		window.DoDamage(blast, 1);
		Assert.True(window.IsDestroyed());

		// Melee leaves barrels; a burst barrel spreads flames (for its player) or slime.
		FlameBarrel flames = LevelScene.Placed<FlameBarrel>("FlameBarrel", new Vector3(6, 6, 0), 1);
		flames.Shrapnel = 3;
		TestLevel.Live(flames);
		// The test places no toxic barrel, so this one comes with the level TestLevel.Play builds.
		ToxicBarrell toxic = Object.FindObjectOfType<ToxicBarrell>();
		flames.DoDamage(melee, 5);
		toxic.DoDamage(melee, 5);
		Assert.False(flames.IsDestroyed() || toxic.IsDestroyed());

		flames.DoDamage(shot, 1);
		// Shrapnel 3 gives exactly three flame projectiles, each credited to the player who shot
		// the barrel.
		Assert.Equal(3, TestLevel.Flying(level, ProjectileType.FLAME).Count);
		foreach (Projectile flame in TestLevel.Flying(level, ProjectileType.FLAME))
			Assert.Same(player, flame.Shooter);

		// This overload takes no dealer and is not melee, so this 1-point hit bursts the barrel by
		// the next step.
		toxic.DoDamage(1);
		Host.Step(1);
		Assert.True(toxic == null);
		// Its slime halves the speed of a player who stays in it, for that step.
		level.Input.MoveDirection = new Vector2(1, 0);
		Host.Step(1);
		float x = player.transform.position.x;
		TestLevel.Enter(toxic.Slime.transform, player, "OnTriggerStay2D");
		Host.Step(1);
		// The expected move in one step is exactly one fixedDeltaTime (0.02), which is 1 unit a
		// second while the player stands in the slime.
		Assert.Equal(Time.fixedDeltaTime, player.transform.position.x - x, 4);
	}

	[Fact]
	public void DeathTriggerAndRunningTrainKill()
	{
		LevelScene.Level level = TestLevel.Play(null);
		Player player = level.Player;
		player.AddInvulnability();
		DeathTrigger pit = LevelScene.Area<DeathTrigger>("Pit", Vector3.zero);
		pit.PlayerKillMetric = "pit_deaths";
		TestLevel.Enter(pit, player);
		// The pit kills even though the player was made invulnerable, and it counts the kill under
		// the metric name set on it.
		Assert.True(player.IsDestroyed());
		Assert.Equal(1UL, player.Metrics.GetMetricValue("pit_deaths"));

		// The train waits, runs, turns at its end and waits again; only a running train hurts.
		GameObject trainObject = LevelScene.Inactive("Train", null);
		// The object stays inactive while its components and fields are set, so any Awake or
		// OnEnable of the train runs with them in place.
		trainObject.AddComponent<Rigidbody2D>();
		trainObject.AddComponent<BoxCollider2D>();
		Train train = trainObject.AddComponent<Train>();
		train.EndTransform = LevelScene.Area<TrainEndTrigger>("TrainEnd", new Vector3(10, 0, 0)).transform;
		train.DelayTime = 1;
		train.TrainCars = new GameObject[0];
		trainObject.SetActive(true);
		Zombie zombie = TestLevel.TakeZombie(level, EnemyType.ZOMBIE, new Vector3(3, 0, 0));
		TestLevel.Enter(train, zombie);
		Assert.False(zombie.IsDestroyed());
		// 61 steps pass the 1-second DelayTime, so the train is running and now kills the zombie
		// it touches.
		Host.Step(61);
		TestLevel.Enter(train, zombie);
		Assert.True(zombie.IsDestroyed());
		TestLevel.Enter(train.EndTransform, train);
		Assert.Equal(Vector2.zero, train.rigidbody2D.velocity);
		Host.Step(61);
		// After waiting again at its end, the train runs back along x at 5 units a second.
		Assert.Equal(new Vector2(-5, 0), train.rigidbody2D.velocity);
		TestLevel.Enter(LevelScene.Area<TrainStopTrigger>("Stop", Vector3.zero), train);
		// Once the stop trigger is entered, the train is still standing 121 steps later.
		Host.Step(121);
		Assert.Equal(Vector2.zero, train.rigidbody2D.velocity);
	}

	[Fact]
	public void ConveyorCoasterAndFactoryButtonsAct()
	{
		LevelScene.Level level = TestLevel.Play(null);
		Player player = level.Player;

		// A conveyor pushes what stays on it along its up axis.
		Conveyor belt = LevelScene.Area<Conveyor>("Belt", Vector3.zero);
		belt.speed = 2;
		belt.gameObject.AddComponent<TweenPosition>().enabled = false;
		DestructibleObject crate = Live<DestructibleObject>("Crate", 10, 0, 5);
		TestLevel.Enter(belt, crate, "OnTriggerStay2D");
		Host.Step(2);
		// The crate moves only along the belt's up axis, and y is expected to reach 2 × 0.02 =
		// 0.04.
		Assert.Equal(2 * Time.fixedDeltaTime, crate.transform.position.y, 4);

		// Buttons: doors open and close; the lights power on, then the belt runs backwards.
		Animator doors = LevelScene.Area<Animator>("Doors", Vector3.zero);
		doors.gameObject.AddComponent<FactoryDoors>();
		LightOverlay lights = LevelScene.Area<LightOverlay>("Lights", Vector3.zero);
		foreach (string[] press in new string[][] { new string[] { "OpenDoors", "CloseDoors" }, new string[] { "PowerOn", "Reverse" } })
		{
			FactoryButton button = LevelScene.Area<FactoryButton>("Button", Vector3.zero);
			button.OnMessage = press[0];
			button.OffMessage = press[1];
			button.MessageRecievers = new GameObject[] { doors.gameObject, lights.gameObject, belt.gameObject };
			TestLevel.Enter(button, player);
			// Each button is entered twice: the first entry sends OnMessage and the second sends
			// OffMessage to all three receivers.
			TestLevel.Enter(button, player);
		}
		Assert.True(doors.GetBool("OpenDoors") && doors.GetBool("CloseDoors"));
		Assert.Equal(new Color(0, 0, 0, 0.2f), lights.GetComponent<SpriteRenderer>().color);
		Assert.Equal(-2f, belt.speed);
		Assert.True(belt.GetComponent<TweenPosition>().enabled);

		// Coaster carts run from point to point at 3 units a second.
		GameObject coaster = LevelScene.Inactive("Coaster", null);
		RollerCoaster track = coaster.AddComponent<RollerCoaster>();
		track.MovePoints = new Transform[] { coaster.transform, new GameObject("P1").transform, new GameObject("P2").transform };
		track.MovePoints[1].position = new Vector3(3, 0, 0);
		track.MovePoints[2].position = new Vector3(3, 3, 0);
		GameObject cart = LevelScene.Child("Cart", coaster);
		cart.AddComponent<Rigidbody2D>();
		cart.AddComponent<RollerCoasterCart>().MovePointIndex = 1;
		coaster.SetActive(true);
		// 75 steps should carry the cart 3.75 units: 3 to P1, then 0.75 up toward P2. That matches
		// 3 units a second over 1.25 s if each step is 1/60 s.
		Host.Step(75);
		Assert.Equal(3f, cart.transform.position.x, 3);
		Assert.Equal(0.75f, cart.transform.position.y, 3);
		// Heading up (+y) instead of along +x means the cart has turned 90 degrees about z.
		Assert.Equal(90f, cart.transform.eulerAngles.z, 2);
	}
}
