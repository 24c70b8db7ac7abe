/*
 * Starts the test level and checks what it builds from saved settings: the player's spawn,
 * weapons, hat, skill bonuses, HUD labels and prespawned pools. Each test writes PlayerPrefs,
 * calls GlobalData.LoadData so the singleton takes them in, and only then plays the level, since
 * the level spawns from whatever equipment the singleton holds at that moment. The base class has
 * a shortcut that sets the equipment on GlobalData directly and plays, and a check of one player
 * metric against a count.
 */
using UnityEngine;
using Xunit;

// Base of the level tests: the saved equipment and a metric check.
public abstract class LevelTest : GameTest
{
	/// <summary>
	/// Writes the four slots straight onto the GlobalData equipment without PlayerPrefs or
	/// LoadData, so the hat and skills stay as last loaded.
	/// </summary>
	protected static LevelScene.Level Equip(string primary, string weapon1, string weapon2, string special)
	{
		Equipment equipment = Singleton<GlobalData>.Instance.PlayerEquipment;
		equipment.PrimaryWeapon = primary;
		equipment.Weapon1 = weapon1;
		equipment.Weapon2 = weapon2;
		equipment.SpecialItem = special;
		return TestLevel.Play(null);
	}

	protected static void Counted(Player player, string metric, int count)
	{
		// Metrics are ulong, so the expected int is widened first; a negative count would wrap to
		// a huge value and fail.
		Assert.Equal((ulong)count, player.Metrics.GetMetricValue(metric));
	}
}

public class LevelStartTests : LevelTest
{
	static void SaveEquipment(string primary, string weapon1, string weapon2, string special, string hat)
	{
		PlayerPrefs.SetString("Primary", primary);
		PlayerPrefs.SetString("Weapon1", weapon1);
		PlayerPrefs.SetString("Weapon2", weapon2);
		PlayerPrefs.SetString("SpecialItem", special);
		PlayerPrefs.SetString("Hat", hat);
	}

	[Fact]
	public void LevelStartSpawnsThePlayerWithTheSavedEquipmentAndWiresTheHud()
	{
		SaveEquipment("Softball Bat", "Taipan 919", "Blunderbuss", "Landmine", "cowboy");
		PlayerPrefs.SetInt("StrengthSkills", 2);
		Singleton<GlobalData>.Instance.LoadData();

		LevelScene.Level level = TestLevel.Play(null);
		Player player = level.Player;

		Assert.Equal(1f, player.transform.position.y);
		// Only the size of x is checked, so the player may stand at 2 or -2.
		Assert.Equal(2f, Mathf.Abs(player.transform.position.x));
		Assert.Equal(3, level.Players.transform.childCount);
		Assert.Same(level.Input, player.InputController);
		Assert.Same(player.gameObject, level.CameraController.Target);

		Assert.IsType<MeleeWeapon>(player.Pistol);
		Assert.IsType<BurstGun>(player.Weapons[0]);
		Assert.IsType<WaveProjectileShooter>(player.Weapons[1]);
		Assert.Equal("Landmine", player.SpecialItem.name);
		Assert.False(player.Weapons[0].gameObject.activeSelf);
		// Five children on the sprite with the cowboy hat against four with "None" in the next
		// test: the hat adds one child.
		Assert.Equal(5, player.CachedSpriteRenderer.transform.childCount);

		// Strength 2: one more health; ammo filled by one pick-up each.
		Assert.Equal(6, player.Health.MaxValue);
		Assert.Equal(30, player.Weapons[0].Ammo.CurrentQuanity);
		Assert.Equal(3, player.SpecialItem.Ammo.CurrentQuanity);

		Assert.Equal(6, level.Hud.HealthPelletBar.Value);
		Assert.Equal(6, level.Hud.HealthPelletBar.transform.childCount);
		Assert.Equal("Taipan 919", level.Hud.WeaponButtons[0].NameLabel.text);
		Assert.Equal("x30", level.Hud.WeaponButtons[0].AmmoLabel.text);
		Assert.Equal("Landmine", level.Hud.SpecialButton.NameLabl.text);
		Assert.Equal("x3", level.Hud.SpecialButton.AmmoLabel.text);

		// Pools hold their prespawned instances, all free.
		Assert.Equal(9 * LevelScene.ProjectilesEach, level.Projectiles.GetComponentsInChildren<Projectile>(true).Length);
		Assert.Equal(8, level.Enemies.GetComponentsInChildren<Zombie>(true).Length);
		Assert.Equal(0, level.Enemies.ActiveEnemies);
		Assert.Null(level.Enemies.GetComponentInChildren<Zombie>().GetComponentInChildren<ZombieAttack>());
		// GetComponentInChildren without the true flag skips inactive objects, so these nulls show
		// that no blood splat, particle system or collectible is active yet.
		Assert.Null(level.Blood.GetComponentInChildren<PooledBloodSplat>());
		Assert.Null(level.Particles.GetComponentInChildren<PooledParticleSystem>());
		Assert.Null(level.Collectibles.GetComponentInChildren<Collectiable>());
	}

	[Fact]
	public void SmartsAndQuicknessSkillsRaiseAmmoAndSpeedAndNoneMeansNoHat()
	{
		SaveEquipment("Softball Bat", "Taipan 919", "Blunderbuss", "Landmine", "None");
		PlayerPrefs.SetInt("SmartsSkills", 4);
		PlayerPrefs.SetInt("QuicknessSkills", 3);
		Singleton<GlobalData>.Instance.LoadData();

		Player player = TestLevel.Play(null).Player;

		// Smarts 1: a second pick-up each; 2: one more special, bigger special pick-ups; 4: weapon pick-ups
		// x1.5. Quickness 3: 15% faster.
		Assert.Equal(60, player.Weapons[0].Ammo.CurrentQuanity);
		// The pick-up size is the base 30 × 1.5 = 45, while the starting 60 is two pick-ups of the
		// base 30.
		Assert.Equal(45, player.Weapons[0].Ammo.PickUpQuanity);
		Assert.Equal(4, player.SpecialItem.Ammo.CurrentQuanity);
		Assert.Equal(4, player.SpecialItem.Ammo.PickUpQuanity);
		Assert.Equal(5, player.Health.MaxValue);
		// Base speed 2 raised 15% is 2.3, compared to four decimal places for float rounding.
		Assert.Equal(2f * 1.15f, player.Speed, 4);
		Assert.Equal(4, player.CachedSpriteRenderer.transform.childCount);
	}
}
