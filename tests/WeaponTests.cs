using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class WeaponTests : GameTest
{
	static LevelScene.Level Start(string primary, string weapon1, string weapon2)
	{
		Equipment equipment = Singleton<GlobalData>.Instance.PlayerEquipment;
		equipment.PrimaryWeapon = primary;
		equipment.Weapon1 = weapon1;
		equipment.Weapon2 = weapon2;
		return LevelScene.Start();
	}

	[Fact]
	public void HudButtonPicksTheGunWhoseBulletsKillAZombieAndCountTheKill()
	{
		LevelScene.Level level = Start("Softball Bat", "Zomretta 9mm", "Blunderbuss");
		Player player = level.Player;
		Zombie zombie = LevelScene.TakeZombie(level, EnemyType.ZOMBIE, player.transform.position + new Vector3(3, 0, 0));

		level.Hud.OnWeaponButton1();
		Assert.Equal(new Vector3(1.2f, 1.2f, 1.2f), level.Hud.WeaponButtons[0].transform.localScale);
		LevelScene.Aim(1, 0);
		Host.Step(14);
		List<Projectile> bullets = LevelScene.Flying(level, ProjectileType.BULLET);
		Assert.Single(bullets);
		Assert.Same(player, bullets[0].Shooter);
		Assert.Equal(10f, bullets[0].rigidbody2D.velocity.x, 3);
		Assert.Equal(19, player.Weapons[0].Ammo.CurrentQuanity);

		Host.SendCollision(bullets[0].gameObject, zombie.gameObject);
		Assert.Equal(1, zombie.Health.CurrentValue);
		Assert.False(bullets[0].enabled);
		Host.Step(16);
		Projectile second = LevelScene.Flying(level, ProjectileType.BULLET)[0];
		Host.SendCollision(second.gameObject, zombie.gameObject);
		LevelScene.StopAiming();

		Assert.True(zombie.IsDestroyed());
		Assert.Equal(1UL, player.Metrics.GetMetricValue("kills"));
		Assert.Equal(1UL, player.Metrics.GetMetricValue("zomretta_9mm_kills"));
		Assert.Equal(1UL, player.Metrics.GetMetricValue("ranged_kills"));
		Assert.Equal(1UL, player.Metrics.GetMetricValue("zombies_killed"));
		Assert.Equal("1", level.Hud.ObjectiveValue.text);

		// The same button again goes back to the primary weapon.
		level.Hud.OnWeaponButton1();
		Assert.Same(player.Pistol, player.CurrentWeapon);
		Assert.False(player.Weapons[0].gameObject.activeSelf);
		Assert.Equal(Vector3.one, level.Hud.WeaponButtons[0].transform.localScale);
	}
}
