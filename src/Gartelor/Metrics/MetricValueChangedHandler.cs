/*
 * Listener of one metric counter, called with the counter's new value each time it is set.
 */
namespace Gartelor.Metrics
{
    public delegate void MetricValueChangedHandler(ulong newValue);
}
