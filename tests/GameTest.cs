// Base of every test: a fresh engine stand-in, a save folder of its own, and the game's run-wide singletons and
// static flags back to a new run's values.
using System;
using System.IO;
using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public abstract class GameTest : IDisposable
{
	protected readonly string SaveFolder;

	protected GameTest()
	{
		Host.Reset();
		SaveFolder = Path.Combine(Path.GetTempPath(), "game-tests-" + Guid.NewGuid().ToString("N"));
		Directory.CreateDirectory(SaveFolder);
		Application.persistentDataPath = SaveFolder;
		// The same random draws on every run.
		UnityEngine.Random.seed = 1;
		NewRun();
	}

	// What a new start of the program has: no GlobalData or MetricManager yet, nothing loaded.
	protected static void NewRun()
	{
		ClearSingleton(typeof(Singleton<GlobalData>));
		ClearSingleton(typeof(Singleton<Gartelor.Metrics.MetricManager>));
		GlobalData.StatsLoaded = false;
		GlobalData.MenuLoaded = false;
		GlobalData.GotDisconnected = false;
	}

	static void ClearSingleton(Type type)
	{
		type.GetField("_instance", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
	}

	public virtual void Dispose()
	{
		Host.Reset();
		Directory.Delete(SaveFolder, true);
	}
}
