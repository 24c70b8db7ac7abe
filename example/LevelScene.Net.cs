// The network part of a level scene for the multiplayer tests: the NetworkedGameController that PlayerManager
// and the pools send through, and the player zombie prefab (the player prefab's ZombiePrefab) a dead player
// turns into.
using UnityEngine;

public static partial class LevelScene
{
	// Plays the level (Play: with its screens) on a network this process starts, as server or as a client of it,
	// right after the scene is built, so PlayerManager.Start spawns networked; four spawn points, as many as a
	// lobby holds. The pools prespawn offline, so the collectible prefabs and instances get the NetworkView their
	// RPCs need afterwards.
	public static Level PlayNetworked(bool server)
	{
		return Play(delegate(Level level)
		{
			GameObject controller = Inactive("NetworkedGameController", null);
			controller.AddComponent<NetworkView>();
			NetworkedGameController game = controller.AddComponent<NetworkedGameController>();
			controller.SetActive(true);
			level.Players.NetworkGameController = level.Blood.NetworkGameController = game;
			level.Particles.NetworkGameController = level.Effects.NetworkGameController = game;
			level.Players.PlayerPrefab.ZombiePrefab = PlayerZombiePrefab();
			Child("SpawnPoint3", level.Players.gameObject).transform.position = new Vector3(-2, -1, 0);
			Child("SpawnPoint4", level.Players.gameObject).transform.position = new Vector3(2, -1, 0);
			foreach (CollectiblePool pool in level.Collectibles.CollectiblePools)
			{
				pool.InstancePrefab.gameObject.AddComponent<NetworkView>();
			}
			foreach (Collectiable collectible in level.Collectibles.GetComponentsInChildren<Collectiable>(true))
			{
				collectible.gameObject.AddComponent<NetworkView>();
			}
			if (server)
			{
				Network.InitializeServer(3, 22043, false);
			}
			else
			{
				Network.Connect("127.0.0.1", 22043);
			}
		});
	}

	static PlayerZombie PlayerZombiePrefab()
	{
		GameObject root = Prefab("PlayerZombie");
		root.layer = ZombieLayer;
		root.AddComponent<SpriteRenderer>();
		root.AddComponent<Rigidbody2D>();
		root.AddComponent<CircleCollider2D>();
		root.AddComponent<NetworkView>();
		PlayerZombie zombie = root.AddComponent<PlayerZombie>();
		zombie.Data = root.AddComponent<ZombieData>();
		zombie.Data.DeadSprite = new Sprite();
		zombie.Health = new Vital();
		zombie.Health.MaxValue = 3;
		zombie.LegsAnimator = Child("Legs", root).AddComponent<Animator>();
		GameObject attack = Child("Attack", root);
		zombie.AttackCollider = attack.AddComponent<CircleCollider2D>();
		return zombie;
	}
}
