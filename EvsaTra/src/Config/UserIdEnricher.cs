/*
 * Serilog enricher that adds a UserId property to log events. The property is built once and
 * shared in a static cache until UserId is set again.
 */
using Serilog.Core;
using Serilog.Events;

namespace EvsaTra.Config
{
    public class UserIdEnricher : ILogEventEnricher
    {
        private static LogEventProperty _cachedProperty;

        private static string _userId;

        public static string UserId
        {
            get => _userId;
            set
            {
                _userId = value;
                _cachedProperty = null; // reset cache so next log uses new value
            }
        }

        public void Enrich(LogEvent logEvent, ILogEventPropertyFactory propertyFactory)
        {
            _cachedProperty = _cachedProperty ?? propertyFactory
                .CreateProperty("UserId", UserId);

            // An event that already carries UserId keeps its own value.
            logEvent.AddPropertyIfAbsent(_cachedProperty);
        }
    }
}
