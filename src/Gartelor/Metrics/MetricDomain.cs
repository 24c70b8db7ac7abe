/*
 * Keeps a named set of unsigned 64-bit counters keyed by name, each able to notify listeners when
 * its value is set. Every public call goes through GetMetric, which creates a missing counter at
 * 0. Reading, changing or listening to an unknown name therefore never fails, but it always adds
 * that name. FlushMetrics drops all counters and their listeners, and the next access starts from
 * an empty dictionary.
 */
using System.Collections.Generic;

namespace Gartelor.Metrics
{
    public class MetricDomain
    {
        public MetricDomain(string name)
        {
            Name = name;
        }

        public string Name { get; set; }

        #region Private Nested Classes

        private class Metric
        {
            public event MetricValueChangedHandler MetricValueChanged;

            /// <summary>
            /// Writing _value directly stores the number without raising MetricValueChanged.
            /// </summary>
            public ulong _value;

            public ulong Value
            {
                get
                {
                    return _value;
                }
                // Listeners are called on every assignment, even when the value stays the same.
                set
                {
                    _value = value;
                    if (MetricValueChanged != null)
                        MetricValueChanged(_value);
                }
            }

            public void ClearEvents()
            {
                MetricValueChanged = null;
            }
        }

        #endregion

        private Dictionary<string, Metric> _metrics;

        /// <summary>
        /// Created on first use, and created again after FlushMetrics sets the backing field to
        /// null.
        /// </summary>
        private Dictionary<string, Metric> Metrics
        {
            get
            {
                if (_metrics == null) 
                    _metrics = new Dictionary<string, Metric>();

                return _metrics;
            }
            set { _metrics = value; }
        }

        /// <summary>
        /// Returns the live key collection, so reaching a new name while enumerating it adds a key
        /// and throws.
        /// </summary>
        public IEnumerable<string> GetMetricsNames()
        {
            return Metrics.Keys;
        }

        public void SetMetric(string metricName, ulong newValue)
        {
            var metric = GetMetric(metricName);
            metric.Value = newValue;
        }

        public void IncreaseMetric(string metricName, ulong increaseValue)
        {
            var metric = GetMetric(metricName);
            // Raises the change event once with the new total; a sum past the ulong maximum wraps
            // unless overflow checking is on.
            metric.Value += increaseValue;
        }

        public void IncrementMetric(string metricName)
        {
            IncreaseMetric(metricName, 1);
        }

        public ulong GetMetricValue(string metricName)
        {
            var metric = GetMetric(metricName);
            return metric.Value;
        }

        /// <summary>
        /// Adds each counter of the other domain into this one by name, creating missing names and
        /// raising their change events.
        /// </summary>
        public void AddDomainMetricValues(MetricDomain domainToAdd)
        {
            var metricsToAdd = domainToAdd.GetMetricsNames();
            foreach (var metricName in metricsToAdd)
                IncreaseMetric(metricName, domainToAdd.GetMetricValue(metricName));
        }

        public void AddMetricChangedEventListner(string metricName, MetricValueChangedHandler onMetricValueChangedMethod)
        {
            var metric = GetMetric(metricName);

            metric.MetricValueChanged += onMetricValueChangedMethod;
        }

        public void RemoveMetricChangedEventListner(string metricName, MetricValueChangedHandler onMetricValueChangedMethod)
        {
            var metric = GetMetric(metricName);

            metric.MetricValueChanged -= onMetricValueChangedMethod;
        }

        /// <summary>
        /// Listeners are removed from the old counters; any listener added later attaches to a
        /// newly created counter.
        /// </summary>
        public void FlushMetrics()
        {
            foreach (var metric in Metrics.Values)
                metric.ClearEvents();
            _metrics = null;
        }

        private Metric GetMetric(string metricName)
        {
            Metric metric;
            if (!Metrics.TryGetValue(metricName, out metric))
            {
                metric = new Metric();
                Metrics.Add(metricName, metric);
            }
            return metric;
        }
    }
}
