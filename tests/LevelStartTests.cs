using UnityEngine;
using Xunit;

public class LevelStartTests : GameTest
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
		SaveEquipment("Softball Bat", "Taipan 919", "Blunderbuss", "Landmine", "Cowboy Hat");
		PlayerPrefs.SetInt("StrengthSkills", 2);
		Singleton<GlobalData>.Instance.LoadData();

		LevelScene.Level level = LevelScene.Start();
		Player player = level.Player;

		Assert.Equal(1f, player.transform.position.y);
		Assert.Equal(2f, Mathf.Abs(player.transform.position.x));
		Assert.Equal(1, level.Players.transform.childCount);
		Assert.Same(level.Input, player.InputController);
		Assert.Same(player.gameObject, level.CameraController.Target);

		Assert.IsType<MeleeWeapon>(player.Pistol);
		Assert.Same(player.Pistol, player.CurrentWeapon);
		Assert.Equal("Taipan 919", player.Weapons[0].name);
		Assert.IsType<BurstGun>(player.Weapons[0]);
		Assert.IsType<WaveProjectileShooter>(player.Weapons[1]);
		Assert.Equal("Landmine", player.SpecialItem.name);
		Assert.False(player.Weapons[0].gameObject.activeSelf);
		Assert.Same(player.CachedSpriteRenderer.transform, player.Pistol.transform.parent);
		Assert.Equal(5, player.CachedSpriteRenderer.transform.childCount);

		// Strength 2: one more health; ammo filled by one pick-up each.
		Assert.Equal(6, player.Health.MaxValue);
		Assert.Equal(6, player.Health.CurrentValue);
		Assert.Equal(30, player.Weapons[0].Ammo.CurrentQuanity);
		Assert.Equal(3, player.SpecialItem.Ammo.CurrentQuanity);

		Assert.Equal(6, level.Hud.HealthPelletBar.Value);
		Assert.Equal(6, level.Hud.HealthPelletBar.transform.childCount);
		Assert.Equal("Taipan 919", level.Hud.WeaponButtons[0].NameLabel.text);
		Assert.Equal("x30", level.Hud.WeaponButtons[0].AmmoLabel.text);
		Assert.Equal("x10", level.Hud.WeaponButtons[1].AmmoLabel.text);
		Assert.Equal("Landmine", level.Hud.SpecialButton.NameLabl.text);
		Assert.Equal("x3", level.Hud.SpecialButton.AmmoLabel.text);

		// Pools hold their prespawned instances, all free.
		Assert.Equal(9 * LevelScene.ProjectilesEach, level.Projectiles.GetComponentsInChildren<Projectile>(true).Length);
		foreach (Projectile projectile in level.Projectiles.GetComponentsInChildren<Projectile>(true))
			Assert.False(projectile.enabled);
		Assert.Equal(8, level.Enemies.GetComponentsInChildren<Zombie>(true).Length);
		foreach (Zombie zombie in level.Enemies.GetComponentsInChildren<Zombie>(true))
			Assert.False(zombie.enabled);
		Assert.Equal(0, level.Enemies.ActiveEnemies);
		Assert.Equal(3, level.Blood.transform.childCount);
		foreach (Transform splat in level.Blood.transform)
			Assert.False(splat.gameObject.activeSelf);
		foreach (PooledParticleSystem particle in level.Particles.GetComponentsInChildren<PooledParticleSystem>(true))
			Assert.False(particle.gameObject.activeSelf);
		foreach (Collectiable collectible in level.Collectibles.GetComponentsInChildren<Collectiable>(true))
			Assert.False(collectible.gameObject.activeSelf);
	}

	[Fact]
	public void SmartsAndQuicknessSkillsRaiseAmmoAndSpeedAndNoneMeansNoHat()
	{
		SaveEquipment("Softball Bat", "Taipan 919", "Blunderbuss", "Landmine", "None");
		PlayerPrefs.SetInt("SmartsSkills", 4);
		PlayerPrefs.SetInt("QuicknessSkills", 3);
		Singleton<GlobalData>.Instance.LoadData();

		Player player = LevelScene.Start().Player;

		// Smarts 1: a second pick-up for each weapon; 2: one more special and a bigger special pick-up;
		// 4: weapon pick-ups half as big again. Quickness 3: 15% faster.
		Assert.Equal(60, player.Weapons[0].Ammo.CurrentQuanity);
		Assert.Equal(45, player.Weapons[0].Ammo.PickUpQuanity);
		Assert.Equal(20, player.Weapons[1].Ammo.CurrentQuanity);
		Assert.Equal(15, player.Weapons[1].Ammo.PickUpQuanity);
		Assert.Equal(4, player.SpecialItem.Ammo.CurrentQuanity);
		Assert.Equal(4, player.SpecialItem.Ammo.PickUpQuanity);
		Assert.Equal(5, player.Health.MaxValue);
		Assert.Equal(2f * 1.15f, player.Speed, 4);
		Assert.Equal(4, player.CachedSpriteRenderer.transform.childCount);
	}
}
