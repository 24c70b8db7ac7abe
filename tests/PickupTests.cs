/*
 * Drops pick-ups from the pool onto a player or a player zombie and checks what each one gives.
 * Drop creates a collectible at the taker's position and fires its trigger with the taker, and
 * NextValueIn seeds Random so that the random box's roll lands in a chosen range. The tests cover
 * rewards and pool reuse, skill and weapon settings, the random box odds, and what a networked
 * player zombie takes.
 */
using UnityEngine;
using Xunit;

// Pick-ups.
public class PickupTests : GameTest
{
	static Collectiable Drop(CollectibleType type, Component taker)
	{
		Collectiable drop = MonoSingleton<CollectiblePoolManager>.instance.CreateCollectibleInstance(type, taker.transform.position);
		TestLevel.Enter(drop, taker);
		return drop;
	}

	// Seeds Random so that the box's Random.value lies in (min, max].
	static void NextValueIn(float min, float max)
	{
		// Tries seeds from 0 upward until the first Random.value is in range, then sets that seed
		// again because the search used up the value; NextValueIn(0.8f, 1f), for example, makes
		// the box's next roll above 0.8.
		int seed = -1;
		float value;
		do { Random.seed = ++seed; value = Random.value; } while (value <= min || value > max);
		Random.seed = seed;
	}

	[Fact]
	public void EachPickUpGivesItsRewardAndGoesBackToThePool()
	{
		LevelScene.Level level = TestLevel.Play(null);
		Player player = level.Player;
		// The layout's spawn group placed its pick-ups, each of its prefab's kind.
		Transform group = Object.FindObjectOfType<Collectiable>().transform.parent;
		// The three placed pick-ups are each named after their prefab by their CollectibleType
		// number.
		Assert.Equal(3, group.childCount);
		foreach (Collectiable placed in group.GetComponentsInChildren<Collectiable>())
			Assert.Equal("Collectible" + (int)placed.CollectibleType + "(Clone)", placed.name);

		Collectiable scrap = Drop(CollectibleType.SCRAP, player);
		// A taken pick-up is deactivated, not destroyed, so the pool can hand it out again below.
		Assert.False(scrap.gameObject.activeSelf);
		Assert.Equal(1UL, player.Metrics.GetMetricValue("scrap_collected"));
		Assert.Equal("+1 Scrap", level.FloatingText.GetComponentInChildren<UILabel>().text);

		player.Health.Remove(2);
		Drop(CollectibleType.HEALTH, player);
		Assert.Equal(4, level.Hud.HealthPelletBar.Value);

		Drop(CollectibleType.AMMO_BOX, player);
		Assert.True(player.Weapons[0].Ammo.CurrentQuanity + player.Weapons[1].Ammo.CurrentQuanity > 30);

		Drop(CollectibleType.RANDOM_BOX, player);
		// The four pick-ups taken so far count as collectibles.
		Assert.Equal(4UL, player.Metrics.GetMetricValue("collectibles"));

		// No crossbow: the bolt stays where it lies.
		Collectiable bolt = Drop(CollectibleType.CROSSBOW_BOLT, player);
		Assert.True(bolt.gameObject.activeSelf);

		// The next scrap drop reuses the one picked up.
		Assert.Same(scrap, level.Collectibles.CreateCollectibleInstance(CollectibleType.SCRAP, Vector3.zero));
		Assert.True(scrap.gameObject.activeSelf);
	}

	[Fact]
	public void BandageAtFullHealthGivesScrapAndRandomBoxesFollowTheirOdds()
	{
		// Smarts skill 3 and a crossbow as the second weapon change what the bandage and the bolt
		// do.
		PlayerPrefs.SetInt("SmartsSkills", 3);
		PlayerPrefs.SetString("Weapon2", "DD Crossbow");
		LevelScene.Level level = TestLevel.Play(null);
		Player player = level.Player;

		Drop(CollectibleType.HEALTH, player);
		// At full health the bandage becomes three scrap.
		Assert.Equal(3UL, player.Metrics.GetMetricValue("scrap_collected"));
		player.Health.Remove(3);
		Drop(CollectibleType.HEALTH, player);
		Assert.Equal(4, player.Health.CurrentValue);

		// The roll picks the box's reward: (0, 0.4] scrap, (0.4, 0.6] weapon ammo, (0.6, 0.8]
		// health, and (0.8, 1] the special item's PickUpQuanity.
		NextValueIn(0f, 0.4f);
		Drop(CollectibleType.RANDOM_BOX, player);
		Assert.Equal(4UL, player.Metrics.GetMetricValue("scrap_collected"));
		NextValueIn(0.6f, 0.8f);
		Drop(CollectibleType.RANDOM_BOX, player);
		Assert.Equal(5, player.Health.CurrentValue);
		int special = player.SpecialItem.Ammo.CurrentQuanity;
		NextValueIn(0.8f, 1f);
		Drop(CollectibleType.RANDOM_BOX, player);
		Assert.Equal(special + player.SpecialItem.Ammo.PickUpQuanity, player.SpecialItem.Ammo.CurrentQuanity);
		int ammo = player.Weapons[0].Ammo.CurrentQuanity + player.Weapons[1].Ammo.CurrentQuanity;
		NextValueIn(0.4f, 0.6f);
		Drop(CollectibleType.RANDOM_BOX, player);
		Assert.True(player.Weapons[0].Ammo.CurrentQuanity + player.Weapons[1].Ammo.CurrentQuanity > ammo);

		// A bolt goes to the crossbow even when another weapon is in hand.
		int bolts = player.Weapons[1].Ammo.CurrentQuanity;
		Collectiable bolt = Drop(CollectibleType.CROSSBOW_BOLT, player);
		Assert.Equal(bolts + 1, player.Weapons[1].Ammo.CurrentQuanity);
		Assert.False(bolt.gameObject.activeSelf);
	}

	[Fact]
	public void PlayerZombieStealsScrapFromAnyDropButBoltsAndObjectives()
	{
		// A networked game with a client's player alive: the host's player dies and turns.
		LevelScene.Level level = TestLevel.PlayNetworked(true);
		NetworkPlayer client = Host.ConnectPlayer();
		// Spawning the client's player first keeps one player alive, so the host's death turns the
		// host's player into a zombie.
		Host.DeliverRpc(level.Players.NetworkGameController.networkView, "SpawnPlayerFromClient", client, client);
		Player player = level.Player;
		player.KillPlayer();
		Host.Step(1);
		PlayerZombie zombie = NetworkView.Find((NetworkViewID)LanScene.Sent("TurnToZombie").Args[0]).GetComponent<PlayerZombie>();

		Collectiable health = Drop(CollectibleType.HEALTH, zombie);
		Drop(CollectibleType.SCRAP, zombie);
		Collectiable bolt = Drop(CollectibleType.CROSSBOW_BOLT, zombie);
		Collectiable objective = Drop(CollectibleType.OBJECTIVE, zombie);

		// The two scrap stolen and collected come from the health and scrap drops; the bolt is
		// also deactivated but adds nothing, and the objective drop stays.
		Assert.Equal(2UL, player.Metrics.GetMetricValue("scrap_stolen"));
		Assert.Equal(2UL, player.Metrics.GetMetricValue("scrap_collected"));
		Assert.False(health.gameObject.activeSelf);
		Assert.False(bolt.gameObject.activeSelf);
		Assert.True(objective.gameObject.activeSelf);
		Assert.Equal(0UL, player.Metrics.GetMetricValue("collectibles"));
	}
}
