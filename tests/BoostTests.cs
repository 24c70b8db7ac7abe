/*
 * Sets skill levels and the special item in PlayerPrefs, then starts a level and checks how bites,
 * the energy drink and scrap pick-ups change health, invulnerability and the 1.3 speed
 * multipliers. It also checks how many stepped frames each boost lasts.
 */
using UnityEngine;
using Xunit;

// Boosts from skills and items.
public class BoostTests : GameTest
{
	static Player Boosted(int strength, int quickness)
	{
		// These are written before TestLevel.Play so the level starts with them.
		PlayerPrefs.SetInt("StrengthSkills", strength);
		PlayerPrefs.SetInt("QuicknessSkills", quickness);
		PlayerPrefs.SetString("SpecialItem", "Energy Drink");
		return TestLevel.Play(null).Player;
	}

	// A zombie's bite, as its attack trigger deals it.
	static void Bite(Player player)
	{
		Zombie zombie = TestLevel.TakeZombie(TestLevel.Current, EnemyType.ZOMBIE, new Vector3(0, 9, 0));
		player.DoDamage(zombie.GetComponentInChildren<ZombieAttack>(), 1);
	}

	[Fact]
	public void HitsAndEnergyDrinkBoostThePlayerUntilTheyRunOut()
	{
		Player player = Boosted(4, 1);
		Bite(player);
		// With strength 4, one bite leaves health at 5, and the second bite takes nothing while
		// the player is invulnerable.
		Assert.Equal(5, player.Health.CurrentValue);
		Assert.True(player.Invulnable);
		Assert.Equal(1.3f, player.AttackSpeedMultiplier);
		Assert.Equal(1.3f, player.MoveSpeedMultiplier);
		Bite(player);
		Assert.Equal(5, player.Health.CurrentValue);
		// After 61 steps every boost from the bite has ended and both multipliers are back at 1.
		Host.Step(61);
		Assert.False(player.Invulnable);
		Assert.Equal(1f, player.AttackSpeedMultiplier);
		Assert.Equal(1f, player.MoveSpeedMultiplier);

		TestLevel.Current.Hud.OnSpecialItem();
		Assert.Equal(1.3f, player.MoveSpeedMultiplier);
		Assert.Equal(1.3f, player.AttackSpeedMultiplier);
		Assert.Equal(1UL, player.Metrics.GetMetricValue("energy_drinks_used"));
		Host.Step(20);
		Assert.NotEqual(Color.white, player.CachedSpriteRenderer.color);
		// The drink's boost and its tint outlast 20 steps but are gone 300 steps later.
		Host.Step(5 * 60);
		Assert.Equal(1f, player.MoveSpeedMultiplier);
		Assert.Equal(1f, player.AttackSpeedMultiplier);
		Assert.Equal(Color.white, player.CachedSpriteRenderer.color);
	}

	[Fact]
	public void OverlappingBoostsKeepWhatTheOtherGivesAndRestart()
	{
		Player player = Boosted(4, 4);
		Bite(player);
		player.AddStimmed();
		player.AddInvulnability();
		// The manual stim and invulnerability restart the bite's boosts, so both still hold after
		// 61 steps.
		Host.Step(61);
		Assert.Equal(1.3f, player.MoveSpeedMultiplier);
		Assert.True(player.Invulnable);

		// Quickness 4: scrap gives both boosts, outlasting the drink; another pick-up restarts them.
		Host.Step(209);
		player.CollectScrap(1);
		Host.Step(36);
		Assert.False(player.GetComponent<Stimmed>().enabled);
		Assert.False(player.Invulnable);
		Assert.Equal(1.3f, player.MoveSpeedMultiplier);
		Assert.Equal(1.3f, player.AttackSpeedMultiplier);
		// Trace: the first scrap comes at step 270 and the second at 306. At 336, 66 steps after
		// the first, the speed is still 1.3, so the second pick-up restarted the boost. It ends 61
		// steps after that second pick-up.
		player.CollectScrap(1);
		Host.Step(30);
		Assert.Equal(1.3f, player.MoveSpeedMultiplier);
		Host.Step(31);
		Assert.Equal(1f, player.MoveSpeedMultiplier);
		Assert.Equal(1f, player.AttackSpeedMultiplier);
	}
}
