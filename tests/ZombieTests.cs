/*
 * Runs zombies in a level: spawning from pools and spawner components, biting the player and
 * barricades, dying, dropping pick-ups, exploding, burning and the boss fight. Awake lists enabled
 * zombies, including pooled ones on inactive objects. Shoot sends a player bullet's collision to
 * both the target and the bullet. Spawners and spawn groups come from LevelScene helpers and are
 * set up first. They are then activated, so they start with the values assigned to them.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class ZombieTests : LevelTest
{
	static List<Zombie> Awake(LevelScene.Level level)
	{
		List<Zombie> awake = new List<Zombie>();
		// Passing true also returns zombies on inactive objects; only enabled ones count as awake.
		foreach (Zombie zombie in level.Enemies.GetComponentsInChildren<Zombie>(true))
			if (zombie.enabled) awake.Add(zombie);
		return awake;
	}

	// A Zomretta bullet of the player's hits the target: both get the collision.
	static void Shoot(LevelScene.Level level, DestructibleObject target)
	{
		Projectile bullet = level.Projectiles.GrabProjectileInstance(ProjectileType.BULLET, Vector3.zero, Quaternion.identity);
		bullet.Shooter = level.Player;
		bullet.MetricKillsName = "zomretta_9mm_kills";
		// The target receives the collision first, then the bullet; the bullet's damage is left as
		// the pool gave it.
		Host.SendCollision(target.gameObject, bullet.gameObject);
		Host.SendCollision(bullet.gameObject, target.gameObject);
	}

	[Fact]
	public void SpawnedZombieChasesAndBitesThePlayerDiesFadesAndIsTakenAgain()
	{
		LevelScene.Level level = TestLevel.Play(null);
		Player player = level.Player;
		SpawnManager spawner = LevelScene.Spawner<SpawnManager>(player.transform.position + new Vector3(2, 0, 0));
		// A spawn delay of 100 keeps this spawner to the single zombie it makes on the first
		// frame, so no second one appears during the fact.
		spawner.SpawnDelay = 100;
		spawner.gameObject.SetActive(true);
		Host.Step(1);
		Assert.Equal(1, level.Enemies.ActiveEnemies);
		Zombie zombie = Awake(level)[0];
		zombie.Speed = 1;

		int frames = 0;
		// Steps until the first bite takes the player below 5 health, giving up after 300 frames.
		while (player.Health.CurrentValue == 5 && frames++ < 300)
			Host.Step(1);
		Assert.Equal(4, player.Health.CurrentValue);
		Assert.True(level.MainCamera.GetComponent<CameraShake>().enabled);
		// The bite lands with the zombie 0.17 to 0.43 units from the player, and it shakes the
		// camera.
		Assert.InRange((zombie.transform.position - player.transform.position).magnitude, 0.17f, 0.43f);

		Shoot(level, zombie);
		Shoot(level, zombie);
		// Two Zomretta hits destroy the zombie. They free it from the active count, count the kill
		// and leave a blood splat where it died.
		Assert.True(zombie.IsDestroyed());
		Assert.Equal(0, level.Enemies.ActiveEnemies);
		Counted(player, "regular_zombie_kills", 1);
		Assert.Equal(zombie.transform.position, level.Blood.GetComponentInChildren<PooledBloodSplat>().transform.position);

		Host.Step(150);
		// After 150 frames the corpse has faded to half alpha. After 151 more it is disabled, so
		// the pool hands back the same instance with full health, its original sprite and an
		// active count of 1.
		Assert.Equal(0.5f, ((SpriteRenderer)zombie.renderer).color.a, 1);
		Host.Step(151);
		Assert.False(zombie.enabled);
		Assert.Same(zombie, TestLevel.TakeZombie(level, zombie.EnemyType, Vector3.zero));
		Assert.Equal(zombie.Health.MaxValue, zombie.Health.CurrentValue);
		Assert.Same(zombie.OldSprite, ((SpriteRenderer)zombie.renderer).sprite);
		Assert.Equal(1, level.Enemies.ActiveEnemies);
	}

	[Fact]
	public void ADeadZombieDropsARandomPickUpOneTimeInTwentyFiveElseScrapOneTimeInTen()
	{
		LevelScene.Level level = TestLevel.Play(null);
		Zombie zombie = TestLevel.TakeZombie(level, EnemyType.ZOMBIE, new Vector3(5, 5, 0));
		int[] drops = new int[6];
		// A fixed seed makes the 2000 rolls repeat. Each drop is returned to the pool, so the next
		// pass sees only the new one.
		Random.seed = 7;
		for (int i = 0; i < 2000; i++)
		{
			zombie.SpawnCollectable();
			foreach (Collectiable drop in level.Collectibles.GetComponentsInChildren<Collectiable>())
			{
				drops[(int)drop.CollectibleType]++;
				Assert.Equal(new Vector3(5, 5, 0), drop.transform.position);
				level.Collectibles.ReturnCollectibleToPool(drop);
			}
		}
		// One in 25 of 2000 is about 80 random pick-ups (bounds 50 to 110). Scrap takes one in ten
		// of the other 1920, about 192 (bounds 150 to 240). Crossbow bolts and objectives never
		// drop.
		Assert.InRange(drops[(int)CollectibleType.RANDOM_BOX] + drops[(int)CollectibleType.HEALTH] + drops[(int)CollectibleType.AMMO_BOX], 50, 110);
		Assert.InRange(drops[(int)CollectibleType.SCRAP], 150, 240);
		Assert.Equal(0, drops[(int)CollectibleType.CROSSBOW_BOLT] + drops[(int)CollectibleType.OBJECTIVE]);
	}

	[Fact]
	public void SpecialSpawnsBringMoreSpecialZombiesEachTime()
	{
		LevelScene.Level level = TestLevel.Play(null);
		SpecialSpawnManager special = LevelScene.Spawner<SpecialSpawnManager>(new Vector3(0, -8, 0));
		special.SpawnDelay = 1;
		special.SpawnIncrement = 2;
		special.SpecialZombiesIndicies = new int[] { 3 };
		special.gameObject.SetActive(true);
		// Two bombers after the first second, four more after the next.
		Host.Step(123);
		// 2 + 4 = 6 active zombies, and every awake one is a BomberZombie.
		Assert.Equal(6, level.Enemies.ActiveEnemies);
		Assert.Equal(6, Awake(level).FindAll(delegate(Zombie z) { return z is BomberZombie; }).Count);
	}

	// An inactive spawn group with three points from x along x.
	static GameObject Group(string name, float x)
	{
		GameObject group = LevelScene.Inactive(name, null);
		for (int i = 0; i < 3; i++)
			LevelScene.Child("Point" + i, group).transform.position = new Vector3(x + i, 0, 0);
		return group;
	}

	// A spawn list on the object; only the last prefab has weight.
	static void List(GameObject go, params GameObject[] prefabs)
	{
		WeightedSpawnList list = go.AddComponent<WeightedSpawnList>();
		list.SpawnPrefabs = new WeightedSpawnObject[prefabs.Length];
		for (int i = 0; i < prefabs.Length; i++)
		{
			list.SpawnPrefabs[i] = new WeightedSpawnObject();
			list.SpawnPrefabs[i].SpawnObject = prefabs[i];
		}
		// Only the last entry gets weight 1, so it is the one placed; below, NeverSpawned is never
		// picked.
		list.SpawnPrefabs[prefabs.Length - 1].SpawnWeight = 1;
	}

	[Fact]
	public void GameControllerWakesASpawnGroupThatPlacesWeightedPrefabsOnceEachPoint()
	{
		LevelScene.Level level = TestLevel.Play(null);
		GameObject group = Group("ZombieGroup", 10);
		List(group, LevelScene.Prefab("NeverSpawned"), level.Enemies.EnemyPools[1].InstancePrefab.gameObject);
		RandomSpawnGroup spawnGroup = group.AddComponent<RandomSpawnGroup>();
		spawnGroup.NumberToSpawn = 2;
		spawnGroup.MaxToSpawn = 2;
		GameController controller = LevelScene.Inactive("GameController", null).AddComponent<GameController>();
		controller.InstanceSpawnGroup = spawnGroup;
		controller.gameObject.SetActive(true);
		// One frame after the controller wakes, the group has no children left and two pool
		// zombies are active, at different points' x positions.
		Host.Step(1);

		Assert.Equal(0, group.transform.childCount);
		Assert.Equal(2, level.Enemies.ActiveEnemies);
		List<Zombie> placed = Awake(level);
		Assert.NotEqual(placed[0].transform.position.x, placed[1].transform.position.x);
	}

	[Fact]
	public void ASpawnGroupsNestedListPlacesItsPrefabsAtTheGroupsPoints()
	{
		TestLevel.Play(null);
		GameObject group = Group("CrateGroup", 30);
		GameObject crates = LevelScene.Prefab("Crates");
		List(crates, LevelScene.Prefab("Crate"));
		List(group, crates);
		// Three spawns across three points; activating the group places them at once.
		group.AddComponent<SpawnGroup>().NumberToSpawn = 3;
		group.SetActive(true);
		// The nested list places its prefab under the group at each point, so all three children
		// sit between x 30 and 32.
		Assert.Equal(3, group.transform.childCount);
		for (int i = 0; i < 3; i++)
			Assert.InRange(group.transform.GetChild(i).position.x, 30, 32);
	}

	[Fact]
	public void ZombiesBiteBarricadesTheAttackFrameZombieTwiceAsHardAndABiteCanKillThePlayer()
	{
		LevelScene.Level level = TestLevel.Play(null);
		Player player = level.Player;
		Vector3 p = player.transform.position;
		// Each zombie stands still facing the player, its barricade in front of it (bites each 0.55-0.65 s).
		Barricade plain = TestLevel.Live(LevelScene.Placed<Barricade>("Barricade", p + new Vector3(-5.7f, 0, 0), 3));
		Barricade framed = TestLevel.Live(LevelScene.Placed<Barricade>("Barricade", p + new Vector3(-2.7f, 0, 0), 3));
		Zombie biter = TestLevel.TakeZombie(level, EnemyType.ZOMBIE, new Vector3(50, 50, 0));
		Zombie framer = TestLevel.TakeZombie(level, EnemyType.ZOMBIE_3, new Vector3(50, 50, 0));
		// With speed 0 both zombies stay still; they are taken far away and then moved next to
		// their barricades.
		biter.Speed = framer.Speed = 0;
		biter.transform.position = p + new Vector3(-6, 0, 0);
		framer.transform.position = p + new Vector3(-3, 0, 0);
		// After 40 frames each has bitten once: 3 − 1 = 2 for the plain zombie and 3 − 2 = 1 for
		// the framer, which now shows its attack frame.
		Host.Step(40);
		Assert.Equal(2, plain.Health.CurrentValue);
		Assert.Equal(1, framed.Health.CurrentValue);
		Assert.Same(framer.GetComponentInChildren<ZombieAttackFrame>().AttackFrame, ((SpriteRenderer)framer.renderer).sprite);
		// Sixteen frames later the old sprite is back. After 26 more, the framer's second bite
		// destroys its barricade and the plain one is at 1, while no bite has reached the player.
		Host.Step(16);
		Assert.Same(framer.OldSprite, ((SpriteRenderer)framer.renderer).sprite);
		Host.Step(26);
		Assert.Null(framed.GetComponent<Barricade>());
		Assert.Equal(1, plain.Health.CurrentValue);
		Assert.Equal(5, player.Health.CurrentValue);

		// At 1 health, a zombie taken 0.3 units from the player kills it with no frame stepped,
		// counting a bite death and leaving no players alive.
		player.Health.CurrentValue = 1;
		TestLevel.TakeZombie(level, EnemyType.ZOMBIE_2, p + new Vector3(-0.3f, 0, 0));
		Assert.True(player.IsDestroyed());
		Counted(player, "zombie_bite_deaths", 1);
		Assert.False(level.Players.PlayersAlive());
	}

	[Fact]
	public void ABomberBlowsUpWhatIsAroundAndItsKillerGetsTheKills()
	{
		LevelScene.Level level = TestLevel.Play(null);
		Player player = level.Player;
		Vector3 at = new Vector3(10, -10, 0);
		Zombie bomber = TestLevel.TakeZombie(level, (EnemyType)3, at);
		Zombie near = TestLevel.TakeZombie(level, EnemyType.ZOMBIE, at + new Vector3(0.5f, 0, 0));
		Zombie far = TestLevel.TakeZombie(level, EnemyType.ZOMBIE, at + new Vector3(1.5f, 0, 0));
		Barricade barricade = TestLevel.Live(LevelScene.Placed<Barricade>("Barricade", at + new Vector3(0, 0.5f, 0), 100));
		near.Health.CurrentValue = 99;
		// With speed 0, the far zombie stays 1.5 units off, outside the blast that kills the near
		// one at 0.5 despite its 99 health.
		far.Speed = 0;

		Shoot(level, bomber);
		Shoot(level, bomber);
		Assert.True(near.IsDestroyed());
		Assert.False(far.IsDestroyed());
		Assert.True(barricade.IsDestroyed());
		// The bomber and the zombie its blast killed both count as the shooter's Zomretta kills,
		// and the barricade counts as a destroyed object. The explosion effect sits at the
		// bomber's position.
		Counted(player, "zomretta_9mm_kills", 2);
		Counted(player, "bomber_zombie_kills", 1);
		Counted(player, "objects_destroyed", 1);
		Assert.Equal(at, level.Effects.GetComponentInChildren<PooledSingleEffect>().transform.position);

		// Explosions do ten times their damage (300 times to barricades); fire does ten times to a bomber.
		bomber = TestLevel.TakeZombie(level, (EnemyType)3, at);
		bomber.Health.CurrentValue = 20;
		// The OnFire owner receives the kill: a bomber at 20 health burns to death within 121
		// frames and counts as a fire kill for the player.
		bomber.gameObject.AddComponent<OnFire>().Owner = player;
		bomber.GetComponent<OnFire>().MetricIncreaseName = "molotov_kills";
		Host.Step(121);
		Assert.True(bomber.IsDestroyed());
		Counted(player, "fire_kills", 1);
	}

	[Fact]
	public void BossFightRunsItsStatesShootsLosesItsArmsAndDiesCompletingItsObjective()
	{
		// The last campaign level opens on its boss.
		TestLevel.Choose(LevelType.CAMPAGIN, MainMenuScene.CampaignLevels - 1, 0);
		LevelScene.Level level = TestLevel.Play(null);
		Player player = level.Player;
		ObjectiveManager objectives = level.Objectives;
		BossObjective objective = (BossObjective)objectives.CurrentObjective;
		BossZombie boss = objective.Zombie;
		Assert.Same(boss.gameObject, level.CameraController.Target);
		// The camera shows the boss first and returns to the player after 61 frames; the boss has
		// not moved yet.
		Host.Step(61);
		Assert.Same(player.gameObject, level.CameraController.Target);
		Assert.Equal(Vector2.zero, boss.rigidbody2D.velocity);

		// After the five second intro it walks at the player and its arms shoot.
		Host.Step(320);
		// Three hundred twenty more frames in, it moves down the y axis faster than 0.9.
		Assert.True(boss.rigidbody2D.velocity.y < -0.9f);
		// The HUD's arrow follows the boss.
		Vector3 toBoss = boss.transform.position - player.transform.position;
		// The arrow's z rotation matches the angle from the player to the boss, within a degree.
		Assert.Equal(Mathf.Atan2(toBoss.y, toBoss.x) * Mathf.Rad2Deg, level.Hud.ObjectiveArrow.transform.eulerAngles.z, 1);
		BossProjectile shot = Object.FindObjectOfType<BossProjectile>();
		// One boss projectile takes the player from 5 to 4 health and is disabled.
		Host.SendCollision(shot.gameObject, player.gameObject);
		Assert.Equal(4, player.Health.CurrentValue);
		Assert.False(shot.enabled);

		// One bullet breaks the left arm: the arm hides, its broken object shows, and a boss_arm
		// metric is counted.
		Shoot(level, boss.LeftArm);
		Assert.False(boss.LeftArm.gameObject.activeSelf);
		Assert.True(boss.LeftArm.BrokenArm.activeSelf);
		Counted(player, "boss_arm", 1);

		boss.Health.CurrentValue = 1;
		Shoot(level, boss);
		Assert.True(boss.IsDestroyed());
		Assert.False(boss.RightArm.gameObject.activeSelf);
		Assert.False(boss.GetComponent<BossAIController>().enabled);
		// The death disables the right arm and the AI. The objective stays current until the boss
		// is really dead, 400 frames later, when the next objective's text shows.
		Assert.Same(objective, objectives.CurrentObjective);
		Host.Step(400);
		Assert.True(boss.IsReallyDead);
		Assert.Equal("Kill 5 zombies", level.Hud.ObjectiveText.Label.text);
		Counted(player, "boos_zombie_kills", 1);
	}
}
