/*
 * Runs survival levels and counts active enemies as frames pass, to check when waves come, how
 * large they grow and that they stop after the player dies. Waves adds a separate wave spawner,
 * and KillSome shoots live zombies down with 10-damage bullets.
 */
using UnityEngine;
using Xunit;

// Survival.
public class SurvivalTests : GameTest
{
	static WaveManager Waves(LevelScene.Level level)
	{
		WaveManager waves = LevelScene.Spawner<WaveManager>(new Vector3(0, 20, 0), new Vector3(20, 0, 0));
		waves.WaveIncrement = 1;
		waves.gameObject.SetActive(true);
		return waves;
	}

	static void KillSome(LevelScene.Level level, int count)
	{
		// Only enabled, undestroyed zombies use up count; the decrement comes last in the
		// condition, so skipped zombies don't reduce it.
		foreach (Zombie zombie in level.Enemies.GetComponentsInChildren<Zombie>(true))
			if (zombie.enabled && !zombie.IsDestroyed() && count-- > 0)
				TestLevel.Hit(level.Player, zombie, 10);
	}

	[Fact]
	public void SurviveShowsKillsOnTheHudAndWavesComeUntilDeath()
	{
		LevelScene.Level level = TestLevel.Play(null);
		WaveManager waves = level.Waves;
		// Only the level's waves bring zombies here.
		Object.FindObjectOfType<SpecialSpawnManager>().enabled = false;
		Assert.Equal("SURVIVE!!!", level.Hud.ObjectiveText.Label.text);

		// A wave after each 30 seconds of calm, five more zombies each, one every tenth of a second.
		Host.Step(1800 + 35);
		Assert.Equal(5, level.Enemies.ActiveEnemies);
		KillSome(level, 5);
		Assert.Equal("5", level.Hud.ObjectiveValue.text);
		Host.Step(1800 + 110);
		Assert.Equal(2, waves.WaveCounter);
		// Wave 2 brings ten, since all five from wave 1 were killed.
		Assert.Equal(10, level.Enemies.ActiveEnemies);

		level.Player.KillPlayer();
		Host.Step(1800 + 35);
		// After the death, a further wait brings no new wave and the count stays at 10.
		Assert.Equal(10, level.Enemies.ActiveEnemies);
	}

	[Fact]
	public void WavesStopGrowingAtFortyAndWaitWhileSixtyZombiesWalk()
	{
		WaveManager waves = null;
		// WaveCounter is set inside the build callback, before the level's first frame runs.
		LevelScene.Level level = TestLevel.Play(delegate (LevelScene.Level l) { waves = Waves(l); waves.WaveCounter = 8; });
		Host.Step(60 + 300);
		Assert.Equal(40, level.Enemies.ActiveEnemies);
		Host.Step(260);
		Assert.Equal(60, level.Enemies.ActiveEnemies);
		KillSome(level, 10);
		Host.Step(75);
		Assert.Equal(60, level.Enemies.ActiveEnemies);
		Assert.Equal(10, waves.WaveCounter);
	}
}
