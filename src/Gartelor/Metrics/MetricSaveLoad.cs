/*
 * Saves a domain as text: its name on the first line, then one line per counter with the name, a
 * tab and the value. It loads that format back into a new domain.
 */
using System;
using System.IO;

namespace Gartelor.Metrics
{
    public static class MetricSaveLoad
    {
        public static void WriteMetricDomainToFile(MetricDomain domain, string fileName)
        {
            // The file is created, or overwritten if it already exists.
            StreamWriter sw = new StreamWriter(fileName);

            sw.WriteLine(domain.Name); // First line is the domain name
            var metrics = domain.GetMetricsNames();
            foreach (var metricName in metrics)
                sw.WriteLine(metricName + '\t' + domain.GetMetricValue(metricName));

            sw.Close();
        }

        public static MetricDomain LoadMetricDomainFromFile(string fileName)
        {
            FileInfo theSourceFile = new FileInfo(fileName);
            StreamReader sr = theSourceFile.OpenText();
            string line = sr.ReadLine();
            MetricDomain domain = new MetricDomain(line);
            char[] Seperator = { '\t', '\n', '\r' };
            while((line = sr.ReadLine()) != null)
            {
                // Each line must hold a tab: a line without one throws when words[1] is read, and
                // a name that contains a tab does not load back the same. A value that is not a
                // number throws in Convert.ToUInt64.
                string[] words = line.Split(Seperator);
                domain.SetMetric(words[0], Convert.ToUInt64(words[1]));
            }
            
            sr.Close();
            return domain;
        }
    }
}
