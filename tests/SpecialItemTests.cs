/*
 * Uses each special item through the HUD's special button, with the same three weapons equipped
 * every time. Checks read the button's ammo label, the projectiles the pool puts in flight, the
 * item's effect on a zombie or the player, and the player's metrics. Shrapnel is not aimed here,
 * so Shred delivers every flying shrapnel piece to the zombie by hand.
 */
using UnityEngine;
using Xunit;

public class SpecialItemTests : LevelTest
{
	static LevelScene.Level Start(string special)
	{
		// The weapons stay fixed so only the special item differs; one frame is stepped after
		// equipping, before the item is used.
		LevelScene.Level level = Equip("Softball Bat", "Zomretta 9mm", "Blunderbuss", special);
		Host.Step(1);
		return level;
	}

	static void Shred(LevelScene.Level level, Zombie zombie)
	{
		// Every enabled shrapnel piece is sent into the zombie, whether or not its flight would
		// reach it.
		foreach (Projectile shrapnel in TestLevel.Flying(level, ProjectileType.SHRAPNEL))
			Host.SendCollision(shrapnel.gameObject, zombie.gameObject);
	}

	[Fact]
	public void SpecialButtonThrowsAGrenadeThatBurstsIntoShrapnelAndCountsDown()
	{
		LevelScene.Level level = Start("Grenade");
		Player player = level.Player;
		Zombie zombie = TestLevel.TakeZombie(level, EnemyType.ZOMBIE, player.transform.position + new Vector3(2, 0, 0));

		level.Hud.OnSpecialItem();
		// One throw leaves x2, so each start holds three grenades.
		Assert.Equal("x2", level.Hud.SpecialButton.AmmoLabel.text);
		Projectile grenade = TestLevel.Flying(level, ProjectileType.GRENADE)[0];
		Assert.Same(player, grenade.Shooter);
		// After 61 frames the grenade has burst: it is disabled and eight shrapnel pieces are
		// flying.
		Host.Step(61);
		Assert.False(grenade.enabled);
		Assert.Equal(8, TestLevel.Flying(level, ProjectileType.SHRAPNEL).Count);
		Shred(level, zombie);
		Assert.True(zombie.IsDestroyed());
		Counted(player, "grenade_kills", 1);

		level.Hud.OnSpecialItem();
		// Two more throws empty the stock. A fourth press throws nothing, so only those two
		// grenades fly (the first already burst) and ammo stays 0.
		level.Hud.OnSpecialItem();
		Assert.Equal("Empty", level.Hud.SpecialButton.AmmoLabel.text);
		level.Hud.OnSpecialItem();
		Assert.Equal(0, player.SpecialItem.Ammo.CurrentQuanity);
		Assert.Equal(2, TestLevel.Flying(level, ProjectileType.GRENADE).Count);
	}

	[Fact]
	public void AMineGoesOffOnlyOnceArmed()
	{
		LevelScene.Level level = Start("Landmine");
		Player player = level.Player;
		Zombie zombie = TestLevel.TakeZombie(level, EnemyType.ZOMBIE, player.transform.position);
		level.Hud.OnSpecialItem();
		Mine mine = (Mine)TestLevel.Flying(level, ProjectileType.MINE)[0];

		// A zombie entering before the mine arms sets off nothing; after 31 frames, a stay message
		// from the same zombie bursts it.
		Host.SendTrigger(mine.gameObject, "OnTriggerEnter2D", zombie.gameObject);
		Assert.Empty(TestLevel.Flying(level, ProjectileType.SHRAPNEL));
		Host.Step(31);
		Host.SendTrigger(mine.gameObject, "OnTriggerStay2D", zombie.gameObject);
		Assert.False(mine.enabled);
		Shred(level, zombie);
		Counted(player, "landmine_kills", 1);
	}

	[Fact]
	public void MolotovFlamesSetZombiesOnFireWhichBurnsThemOverTime()
	{
		LevelScene.Level level = Start("Molotov");
		Player player = level.Player;
		Zombie zombie = TestLevel.TakeZombie(level, EnemyType.ZOMBIE_2, player.transform.position + new Vector3(1, 0, 0));
		// At 4 health the zombie survives one burn of 121 frames, which takes 2.
		zombie.Health.CurrentValue = 4;
		level.Hud.OnSpecialItem();
		Flame flame = (Flame)TestLevel.Flying(level, ProjectileType.FLAME)[0];
		GameObject fire = flame.GetComponentInChildren<MotolovAttack>().gameObject;

		Host.SendTrigger(fire, "OnTriggerEnter2D", zombie.gameObject);
		OnFire burning = zombie.GetComponent<OnFire>();
		Assert.Same(zombie.transform, burning.OnFireEffect.transform.parent);
		Host.Step(121);
		Assert.Equal(2, zombie.Health.CurrentValue);

		// Touching the flames again keeps it burning: the next 2 damage kills it as a fire kill.
		Host.SendTrigger(fire, "OnTriggerEnter2D", zombie.gameObject);
		// The second touch reuses the zombie's existing OnFire component rather than adding
		// another.
		Assert.Same(burning, zombie.GetComponent<OnFire>());
		Host.Step(121);
		Assert.True(zombie.IsDestroyed());
		Counted(player, "molotov_kills", 1);
		Assert.False(flame.enabled);
		// Forty-five frames after the kill, the fire component is gone from the zombie and its
		// effect object is hidden.
		Host.Step(45);
		Assert.Null(zombie.GetComponent<OnFire>());
		Assert.False(burning.OnFireEffect.gameObject.activeSelf);
	}

	[Fact]
	public void HealthKitHealsTwoUpToFullAndStimulantsStimThePlayer()
	{
		LevelScene.Level level = Start("Health Kit");
		Player player = level.Player;
		// Health goes from 5 to 2. The first kit brings it to 4 and the second stops at 5 instead
		// of 6, yet both uses count and both kits are spent.
		player.Health.Remove(3);
		level.Hud.OnSpecialItem();
		Assert.Equal(4, player.Health.CurrentValue);
		Assert.Equal("+2 Health", level.FloatingText.GetComponentInChildren<UILabel>().text);
		level.Hud.OnSpecialItem();
		Assert.Equal(5, player.Health.CurrentValue);
		Counted(player, "health_kits_used", 2);
		Assert.Equal("Empty", level.Hud.SpecialButton.AmmoLabel.text);

		// Start builds a fresh level; one energy drink of the two raises the move speed multiplier
		// to 1.3.
		level = Start("Energy Drink");
		player = level.Player;
		level.Hud.OnSpecialItem();
		Assert.Equal(1.3f, player.MoveSpeedMultiplier);
		Counted(player, "energy_drinks_used", 1);
		Assert.Equal("x1", level.Hud.SpecialButton.AmmoLabel.text);
	}
}
