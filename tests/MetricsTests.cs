// The metrics library: counters in domains and the manager, and the metrics.met file Stats saves and loads.
using System;
using System.Collections.Generic;
using System.IO;
using Gartelor.Metrics;
using Xunit;

public class MetricsTests : GameTest
{
	/// <summary>
	/// The metrics file in the test's save folder, where Stats saves and loads.
	/// </summary>
	string MetricsFile { get { return Path.Combine(SaveFolder, "metrics.met"); } }

	[Fact]
	public void StatsWriteMetricsFileAndReadItBack()
	{
		Stats stats = new Stats();
		stats.Load(); // no file yet: an empty "Global" domain
		Assert.Equal("Global", stats.MetricStats.Name);
		stats.MetricStats.IncreaseMetric("kills", 3);
		stats.MetricStats.IncrementMetric("deaths");
		stats.Save();
		// The file holds the domain name on its own line, then one name, tab and value per counter
		// in the order first used; line endings are normalised so the check works with either.
		Assert.Equal("Global\nkills\t3\ndeaths\t1\n", File.ReadAllText(MetricsFile).Replace("\r\n", "\n"));

		Stats loaded = new Stats();
		loaded.Load();
		Assert.Equal(3ul, loaded.MetricStats.GetMetricValue("kills"));
		Assert.Equal(1ul, loaded.MetricStats.GetMetricValue("deaths"));
	}

	[Fact]
	public void MetricFileLinesNeedATabAndANumber()
	{
		// The largest ulong reads back whole, and \r\n endings are accepted.
		File.WriteAllText(MetricsFile, "Global\r\nkills\t18446744073709551615\r\n");
		Assert.Equal(ulong.MaxValue, MetricSaveLoad.LoadMetricDomainFromFile(MetricsFile).GetMetricValue("kills"));
		File.WriteAllText(MetricsFile, "Global\nkills 3\n");
		// A line without a tab throws IndexOutOfRangeException and a non-numeric value throws
		// FormatException; the loader catches neither.
		Assert.Throws<IndexOutOfRangeException>(delegate { MetricSaveLoad.LoadMetricDomainFromFile(MetricsFile); });
		File.WriteAllText(MetricsFile, "Global\nkills\tmany\n");
		Assert.Throws<FormatException>(delegate { MetricSaveLoad.LoadMetricDomainFromFile(MetricsFile); });
	}

	[Fact]
	public void DomainCountersCreateOnUseNotifyAndFlush()
	{
		MetricDomain domain = new MetricDomain("Run");
		List<ulong> seen = new List<ulong>();
		MetricValueChangedHandler listener = delegate (ulong value) { seen.Add(value); };
		domain.AddMetricChangedEventListner("kills", listener);
		domain.IncrementMetric("kills");
		domain.IncreaseMetric("kills", 4);
		domain.SetMetric("kills", 5);
		// Listeners get the value after each change, even when SetMetric writes the value already
		// held: 1, then 1 + 4 = 5, then 5 again.
		Assert.Equal(new ulong[] { 1, 5, 5 }, seen);
		Assert.Equal(0ul, domain.GetMetricValue("deaths")); // reading an unknown name adds it at 0
		// Names come back in the order first used, reads included.
		Assert.Equal(new string[] { "kills", "deaths" }, domain.GetMetricsNames());

		MetricDomain total = new MetricDomain("Global");
		total.SetMetric("kills", 10);
		total.AddDomainMetricValues(domain);
		// Adding one domain to another sums counters by name: 10 + 5 = 15.
		Assert.Equal(15ul, total.GetMetricValue("kills"));

		domain.RemoveMetricChangedEventListner("kills", listener);
		domain.IncrementMetric("kills");
		domain.AddMetricChangedEventListner("kills", listener);
		domain.FlushMetrics(); // drops the counters and their listeners
		domain.IncrementMetric("kills");
		Assert.Equal(1ul, domain.GetMetricValue("kills"));
		// The increment made while the listener was removed went unseen, and the flush dropped the
		// re-added listener, so seen stays at three while the counter restarts at 1.
		Assert.Equal(3, seen.Count);
	}

	[Fact]
	public void ManagerRoutesByDomainAndFlushesAll()
	{
		MetricManager manager = Singleton<MetricManager>.Instance;
		MetricId kills = new MetricId("Run", "kills");
		manager.IncrementMetricValue(kills);
		manager.IncreaseMetricValue(kills, 2);
		Assert.Equal(3ul, manager.GetDomain("Run").GetMetricValue("kills"));
		// A domain never used reads 0 instead of failing.
		Assert.Equal(0ul, manager.GetMetricValue(new MetricId("Other", "kills")));

		MetricDomain replacement = new MetricDomain("Run");
		replacement.SetMetric("kills", 9);
		// AddDomain with a name already present replaces that domain, so later reads and writes go
		// to the replacement.
		manager.AddDomain(replacement);
		Assert.Equal(9ul, manager.GetMetricValue(kills));
		manager.SetMetricValue(kills, 4);
		Assert.Equal(4ul, replacement.GetMetricValue("kills"));
		manager.FlushAllDomains();
		Assert.Equal(0ul, manager.GetMetricValue(kills));
		// After the flush, GetDomain returns a different object from the replacement, and its
		// count reads 0.
		Assert.NotSame(replacement, manager.GetDomain("Run"));
	}
}
