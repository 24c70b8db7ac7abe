/*
 * Fires the weapons a player can carry and checks what they put into the world: pool bullets,
 * melee and flame colliders, ammo counts and kill metrics. Start equips a bat as primary, two
 * chosen weapons and a grenade. Ready switches weapon and steps a frame, then returns
 * CurrentWeapon. Many checks count the enabled projectiles of a type through TestLevel.Flying.
 * Leftover bullets are therefore returned to the pool, or a new level is started, before another
 * weapon is counted.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class WeaponTests : LevelTest
{
	static LevelScene.Level Start(string primary, string weapon1, string weapon2)
	{
		return Equip(primary, weapon1, weapon2, "Grenade");
	}

	[Fact]
	public void HudButtonPicksTheGunWhoseBulletsKillAZombieAndCountTheKill()
	{
		LevelScene.Level level = Start("Softball Bat", "Zomretta 9mm", "Blunderbuss");
		Player player = level.Player;
		Zombie zombie = TestLevel.TakeZombie(level, EnemyType.ZOMBIE, player.transform.position + new Vector3(3, 0, 0));

		level.Hud.OnWeaponButton1();
		// Aim holds the shoot stick to the right; 14 more frames let the first bullet leave at
		// speed 10 along x.
		TestLevel.Aim(1, 0);
		Host.Step(14);
		List<Projectile> bullets = TestLevel.Flying(level, ProjectileType.BULLET);
		Assert.Same(player, bullets[0].Shooter);
		Assert.Equal(10f, bullets[0].rigidbody2D.velocity.x, 3);

		Host.SendCollision(bullets[0].gameObject, zombie.gameObject);
		// A bullet that hits is disabled at once; the zombie falls only to a second bullet, fired
		// 16 frames later.
		Assert.False(bullets[0].enabled);
		Host.Step(16);
		Projectile second = TestLevel.Flying(level, ProjectileType.BULLET)[0];
		Host.SendCollision(second.gameObject, zombie.gameObject);
		TestLevel.StopAiming();

		Assert.True(zombie.IsDestroyed());
		Counted(player, "zomretta_9mm_kills", 1);
		Counted(player, "ranged_kills", 1);
		Counted(player, "regular_zombie_kills", 1);
		// One kill adds to the gun's count, the ranged count and the regular zombie count, and to
		// the HUD's objective value.
		Assert.Equal("1", level.Hud.ObjectiveValue.text);

		// The same button again goes back to the primary weapon.
		level.Hud.OnWeaponButton1();
		Assert.Same(player.Pistol, player.CurrentWeapon);
		// player.Pistol holds the primary weapon (here the bat), and the deselected gun's object
		// goes inactive.
		Assert.False(player.Weapons[0].gameObject.activeSelf);
	}

	static Weapon Ready(Player player, int index)
	{
		// One frame is stepped after the switch before the current weapon is returned.
		player.SwitchWeapon(index);
		Host.Step(1);
		return player.CurrentWeapon;
	}

	[Fact]
	public void DualBurstAndWaveGunsFireTheirPatterns()
	{
		LevelScene.Level level = Start("Softball Bat", "Dual Zomretta", "Taipan 919");
		Player player = level.Player;

		DualWeapon dual = (DualWeapon)Ready(player, 0);
		// A client fakes the shot the server fires: one gun kicks back, and the next fake is the other's.
		Vector3 left = dual.Weapon1.transform.localPosition, right = dual.Weapon2.transform.localPosition;
		player.FakeAttack();
		Host.Step(1);
		Assert.NotEqual(left, dual.Weapon1.transform.localPosition);
		Assert.Equal(right, dual.Weapon2.transform.localPosition);
		player.FakeAttack();
		Host.Step(1);
		Assert.NotEqual(right, dual.Weapon2.transform.localPosition);
		// Two real attacks put two bullets in flight, 0.2 apart vertically, one from each gun and
		// a round each.
		player.Attack(Quaternion.identity);
		player.Attack(Quaternion.identity);
		List<Projectile> bullets = TestLevel.Flying(level, ProjectileType.BULLET);
		Assert.Equal(2, bullets.Count);
		Assert.Equal(0.2f, Mathf.Abs(bullets[0].transform.position.y - bullets[1].transform.position.y), 3);
		Assert.Equal(36, dual.Ammo.CurrentQuanity);

		// A burst: one shot now, two more 0.1 s apart, a round each.
		Weapon burst = Ready(player, 1);
		// The dual gun's two bullets go back to the pool so that the count below holds only the
		// burst.
		level.Projectiles.ReturnProjectileToPool(bullets[0]);
		level.Projectiles.ReturnProjectileToPool(bullets[1]);
		player.Attack(Quaternion.identity);
		// Thirteen frames cover both follow-up shots, and the three rounds leave 27.
		Host.Step(13);
		Assert.Equal(3, TestLevel.Flying(level, ProjectileType.BULLET).Count);
		Assert.Equal(27, burst.Ammo.CurrentQuanity);

		level = Start("Softball Bat", "Blunderbuss", "Zomtech 86");
		player = level.Player;
		// The new level has fresh ammo and no bullets flying; slot 0 is now the Blunderbuss.
		Weapon wave = Ready(player, 0);
		player.Attack(Quaternion.identity);
		List<int> angles = new List<int>();
		foreach (Projectile pellet in TestLevel.Flying(level, ProjectileType.BULLET))
			angles.Add((int)System.Math.Round(Mathf.DeltaAngle(0, pellet.transform.rotation.eulerAngles.z)));
		angles.Sort();
		Assert.Equal(new List<int> { -10, 0, 10 }, angles);
		Assert.Equal(9, wave.Ammo.CurrentQuanity);
	}

	[Fact]
	public void MiniGunFiresOnlyAfterSpoolingAndFlamethrowerFlamesBurnAndReturn()
	{
		LevelScene.Level level = Start("Softball Bat", "Zomtech 86", "Cacus");
		Player player = level.Player;
		MiniGun minigun = (MiniGun)Ready(player, 0);
		int frames = 0;
		// Attack is called every frame and frames are counted until the first bullet appears,
		// giving up at 200.
		while (TestLevel.Flying(level, ProjectileType.BULLET).Count == 0 && frames < 200)
		{
			player.Attack(Quaternion.identity);
			Host.Step(1);
			frames++;
		}
		// The first bullet comes only after about 120 frames of spooling.
		Assert.InRange(frames, 120, 122);
		Host.Step(10);
		// Ten frames with no attack end the spool and stop the gun's animator.
		Assert.False(minigun.Spooling);
		Assert.False(minigun.GunAnimator.enabled);

		Ready(player, 1);
		Zombie zombie = TestLevel.TakeZombie(level, EnemyType.ZOMBIE, player.transform.position + new Vector3(2, 0, 0));
		player.Attack(Quaternion.identity);
		FlamethrowerFlame flame = (FlamethrowerFlame)TestLevel.Flying(level, ProjectileType.FLAMETHROWER_FLAME)[0];
		Assert.Same(player, flame.Attack.Attacker);
		// The flame's attack collider sets the zombie on fire. Sixty-one frames later the flame
		// itself is disabled, yet the zombie keeps burning and dies within 60 more.
		Host.SendTrigger(flame.Attack.gameObject, "OnTriggerEnter2D", zombie.gameObject);
		Host.Step(61);
		Assert.False(flame.enabled);
		Host.Step(60);
		Assert.True(zombie.IsDestroyed());
		Counted(player, "cacus_kills", 1);
		// A burn kill counts for the flamethrower and as a fire kill.
		Counted(player, "fire_kills", 1);
	}

	[Fact]
	public void MeleeAndChainsawHitWhatTheirCollidersTouchAndCountMeleeKills()
	{
		// A strength skill of 3 gives the bat's collider a damage of 2, as asserted below.
		PlayerPrefs.SetInt("StrengthSkills", 3);
		LevelScene.Level level = Start("Softball Bat", "Chainsaw", "Blunderbuss");
		Player player = level.Player;
		MeleeWeapon bat = (MeleeWeapon)player.Pistol;
		Host.Step(1);
		Zombie zombie = TestLevel.TakeZombie(level, EnemyType.ZOMBIE, player.transform.position + new Vector3(0.5f, 0, 0));
		Assert.Equal(2, bat.AttackCollider.Damage);

		player.Attack(Quaternion.identity);
		// An attack switches the bat's collider on; one trigger kills and stuns the zombie, and 25
		// frames later the collider is off again.
		Assert.True(bat.AttackCollider.collider2D.enabled);
		Host.SendTrigger(bat.AttackCollider.gameObject, "OnTriggerEnter2D", zombie.gameObject);
		Assert.True(zombie.IsDestroyed());
		Assert.True(zombie.Stun);
		Counted(player, "softball_bat_kills", 1);
		Counted(player, "melee_kills", 1);
		Host.Step(25);
		Assert.False(bat.AttackCollider.collider2D.enabled);

		// The chainsaw spends a round at most each 0.25 s and stops cutting after a hit or when idle.
		Chainsaw saw = (Chainsaw)Ready(player, 0);
		zombie = TestLevel.TakeZombie(level, EnemyType.ZOMBIE, player.transform.position + new Vector3(0.5f, 0, 0));
		player.Attack(Quaternion.identity);
		player.Attack(Quaternion.identity);
		// Two attacks in the same frame spend a single round, leaving 19.
		Assert.Equal(19, saw.Ammo.CurrentQuanity);
		Host.SendTrigger(saw.gameObject, "OnTriggerEnter2D", zombie.gameObject);
		Assert.True(zombie.IsDestroyed());
		// A hit stops the cut: the collider goes off at once.
		Assert.False(saw.collider2D.enabled);
		Counted(player, "chainsaw_kills", 1);
		Host.Step(16);
		// Without an idle sound it still stops and goes back to its place.
		Vector3 rest = saw.transform.localPosition;
		// With no idle sound set, one more attack spends a round (18); 11 frames later the
		// collider is off and the saw is back at its resting local position.
		saw.AudioIdleSource = null;
		player.Attack(Quaternion.identity);
		Assert.Equal(18, saw.Ammo.CurrentQuanity);
		Host.Step(11);
		Assert.False(saw.collider2D.enabled);
		Assert.Equal(rest, saw.transform.localPosition);
	}

	[Fact]
	public void AnEmptyWeaponGreysItsButtonAndTheNextAttackFallsBackToThePrimary()
	{
		LevelScene.Level level = Start("Softball Bat", "Zomretta 9mm", "Blunderbuss");
		Player player = level.Player;
		level.Hud.OnWeaponButton1();
		// With one round left, the first shot empties the gun.
		player.Weapons[0].Ammo.CurrentQuanity = 1;
		TestLevel.Aim(1, 0);
		Host.Step(14);
		Assert.Equal("Empty", level.Hud.WeaponButtons[0].AmmoLabel.text);
		Assert.False(level.Hud.WeaponButtons[0].GetComponent<UIButton>().isEnabled);
		// The empty gun's button reads Empty and is disabled, and no button stays selected.
		Assert.Null(level.Hud.SelectedButton);

		Host.Step(16);
		// The next attack, 16 frames later, swings the bat: the current weapon fell back to the
		// primary.
		Assert.Same(player.Pistol, player.CurrentWeapon);
		Assert.True(((MeleeWeapon)player.Pistol).Swinging);

		level.Hud.OnWeaponButton1();
		// Button 1's gun is empty, so pressing it keeps the primary, while button 2's loaded gun
		// can still be picked.
		Assert.Same(player.Pistol, player.CurrentWeapon);
		level.Hud.OnWeaponButton2();
		Assert.Same(player.Weapons[1], player.CurrentWeapon);
	}

	[Fact]
	public void BulletsSparkOffObstaclesAndThePoolReusesReturnedOnesAndGrowsWhenAllFly()
	{
		LevelScene.Level level = Start("Softball Bat", "Zomretta 9mm", "Blunderbuss");
		Player player = level.Player;
		GameObject wall = new GameObject("Wall");
		wall.transform.position = new Vector3(5, 5, 0);

		Ready(player, 0);
		player.Attack(Quaternion.identity);
		Projectile bullet = TestLevel.Flying(level, ProjectileType.BULLET)[0];
		// Hitting a plain object disables the bullet and takes a spark from the particle pool,
		// placed at the wall's position rather than the bullet's.
		Host.SendCollision(bullet.gameObject, wall);
		Assert.False(bullet.enabled);
		PooledParticleSystem spark = level.Particles.GetComponentInChildren<PooledParticleSystem>();
		Assert.Equal(ParticleType.HIT_OBSTACLE_EFFECT, spark.ParticleType);
		Assert.Equal(new Vector3(5, 5, 0), spark.transform.position);

		player.Attack(Quaternion.identity);
		// The bullet just returned is the first one handed out again.
		Assert.Same(bullet, TestLevel.Flying(level, ProjectileType.BULLET)[0]);
		for (int i = 0; i < LevelScene.ProjectilesEach; i++)
			player.Attack(Quaternion.identity);
		Assert.Equal(LevelScene.ProjectilesEach + 1, TestLevel.Flying(level, ProjectileType.BULLET).Count);
		// With one bullet already flying, ProjectilesEach more shots need one bullet beyond those
		// the pool had free. The pool's total grows to one past nine times ProjectilesEach.
		Assert.Equal(9 * LevelScene.ProjectilesEach + 1, level.Projectiles.GetComponentsInChildren<Projectile>(true).Length);
	}

	[Fact]
	public void AGrenadeShellThatHitsNothingSlowsDownAndBursts()
	{
		LevelScene.Level level = Start("Softball Bat", "Zomretta 9mm", "Blunderbuss");
		// The shell is taken from the pool and shot directly, with no weapon involved; the loop
		// steps until it disables itself, at most 300 frames.
		Projectile shell = level.Projectiles.GrabProjectileInstance(ProjectileType.GRENADE_SHELL, Vector3.zero, Quaternion.identity);
		shell.Shooter = level.Player;
		shell.Shoot();
		int frames = 0;
		while (shell.enabled && frames++ < 300)
			Host.Step(1);
		Assert.InRange(frames, 70, 80);
		Assert.InRange(shell.transform.position.x, 4.5f, 5f);
		// It bursts 70 to 80 frames in, after slowing to stop between x 4.5 and 5, into 20
		// shrapnel pieces.
		Assert.Equal(20, TestLevel.Flying(level, ProjectileType.SHRAPNEL).Count);
	}
}
