/*
 * Holds metric domains by name and sends each counter operation to the domain named in a MetricId.
 * GetDomain creates an empty domain for an unknown name, so every call succeeds and registers that
 * name, reads included. FlushAllDomains flushes every domain and then drops the whole dictionary,
 * which is created empty again on next use.
 */
using System.Collections.Generic;

namespace Gartelor.Metrics
{
    public class MetricManager : Singleton<MetricManager>
    {
        private Dictionary<string, MetricDomain> _domains;

        /// <summary>
        /// Created lazily; it is null after FlushAllDomains until the next access.
        /// </summary>
        private Dictionary<string, MetricDomain> Domains
        {
            get
            {
                if (_domains == null) 
                    _domains = new Dictionary<string, MetricDomain>();

                return _domains;
            }
            set { _domains = value; }
        }

        #region External Methods

        public ulong GetMetricValue(MetricId metricId)
        {
            var domain = GetDomain(metricId.Domain);

            return domain.GetMetricValue(metricId.MetricName);            
        }

        public void SetMetricValue(MetricId metricId, ulong newValue)
        {
            GetDomain(metricId.Domain).SetMetric(metricId.MetricName, newValue);
        }

        public void IncreaseMetricValue(MetricId metricId, ulong increaseValue)
        {
            GetDomain(metricId.Domain).IncreaseMetric(metricId.MetricName, increaseValue);
        }

        public void IncrementMetricValue(MetricId metricId)
        {
            GetDomain(metricId.Domain).IncrementMetric(metricId.MetricName);
        }

        public void AddMetricChangedEventListner(MetricId metricId, MetricValueChangedHandler onMetricValueChangedMethod)
        {
            GetDomain(metricId.Domain).AddMetricChangedEventListner(metricId.MetricName, onMetricValueChangedMethod);
        }

        public void RemoveMetricChangedEventListner(MetricId metricId, MetricValueChangedHandler onMetricValueChangedMethod)
        {
            GetDomain(metricId.Domain).RemoveMetricChangedEventListner(metricId.MetricName, onMetricValueChangedMethod);
        }

        /// <summary>
        /// An unknown name is created and then flushed at once.
        /// </summary>
        public void FlushDomain(string domainName)
        {
            GetDomain(domainName).FlushMetrics();
        }

        public void FlushAllDomains()
        {
            foreach (var metricDomain in Domains.Values)
                metricDomain.FlushMetrics();
            Domains = null;
        }

        /// <summary>
        /// Either branch leaves the new object under its name. Values and listeners held by a
        /// replaced domain stay with the old object and are not copied over.
        /// </summary>
        public void AddDomain(MetricDomain domain)
        {
            MetricDomain oldDomain;
            if (Domains.TryGetValue(domain.Name, out oldDomain))
                Domains[domain.Name] = domain;
            else
                Domains.Add(domain.Name, domain);
        }

        public MetricDomain GetDomain(string domainName)
        {
            MetricDomain domain;
            if (!Domains.TryGetValue(domainName, out domain))
            {
                domain = new MetricDomain(domainName);
                Domains.Add(domainName, domain);
            }
            return domain;
        }

        #endregion
    }
}
