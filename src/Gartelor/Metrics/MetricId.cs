/*
 * Names one counter by pairing its domain name with its metric name, the key MetricManager uses to
 * find it.
 */
namespace Gartelor.Metrics
{
    public struct MetricId
    {
        public MetricId(string domain, string metricName)
        {
            Domain = domain;
            MetricName = metricName;
        }

        public string Domain { get; set; }

        public string MetricName { get; set; }
    }
}
