/*
 * Loads and saves player stats. The best kill count lives in PlayerPrefs, and a metric domain
 * lives in a metrics.met file under the persistent data path. A fresh "Global" domain is used when
 * that file is absent.
 */
using UnityEngine;
using System.IO;

using Gartelor.Metrics;

public class Stats
{
	public MetricDomain MetricStats;

	// Local Stats
	public uint MostZombiesKilledOnRun;

	public Stats()
	{

	}

	public void Load()
	{
		// PlayerPrefs stores ints, so the value is cast to uint on load and back to int on save.
		MostZombiesKilledOnRun = (uint)PlayerPrefs.GetInt("MostZombiesKilledOnRun", 0);

		if (File.Exists(Application.persistentDataPath + "/metrics.met"))
		{
			MetricStats = MetricSaveLoad.LoadMetricDomainFromFile(Application.persistentDataPath + "/metrics.met");
		}
		else
		{
			MetricStats = new MetricDomain("Global");
		}
	}

	public void Save()
	{
		PlayerPrefs.SetInt("MostZombiesKilledOnRun", (int)MostZombiesKilledOnRun);
		MetricSaveLoad.WriteMetricDomainToFile(MetricStats, Application.persistentDataPath + "/metrics.met");

		PlayerPrefs.Save();
	}
}
