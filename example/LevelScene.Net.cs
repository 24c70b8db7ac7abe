// The network part of a level scene: the NetworkedGameController that PlayerManager and the pools send through
// once the lobby has started a networked game, and the player zombie prefab (the player prefab's ZombiePrefab) a
// dead player turns into.
using UnityEngine;

public static partial class LevelScene
{
	static void NetworkPart(Level level)
	{
		GameObject controller = Inactive("NetworkedGameController", null);
		controller.AddComponent<NetworkView>();
		level.NetworkGame = controller.AddComponent<NetworkedGameController>();
		level.Players.NetworkGameController = level.Blood.NetworkGameController = level.NetworkGame;
		level.Particles.NetworkGameController = level.Effects.NetworkGameController = level.NetworkGame;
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
