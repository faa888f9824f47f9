using Microsoft.Extensions.Logging;
using System;
using Serilog.Extensions.Logging;

namespace TalvoZo.Logging.Serilog
{
    /// <summary>
    /// Creates <see cref="Microsoft.Extensions.Logging.ILogger"/> that forward to Serilog.
    /// </summary>
    public class SerilogLoggerFactory : ILoggerFactory
    {
        private readonly SerilogLoggerProvider _serilogLoggerProvider;

        /// <summary>
        /// Initializes the <see cref="SerilogLoggerFactory"/>.
        /// </summary>
        public SerilogLoggerFactory(SerilogLoggerProvider serilogLoggerProvider)
        {
            _serilogLoggerProvider = serilogLoggerProvider 
                                     ?? throw new ArgumentNullException(nameof(serilogLoggerProvider));
        }

        public void Dispose()
        {
            _serilogLoggerProvider.Dispose();
        }

        /// <summary>
        /// Serilog's sinks are set on its logger; other providers are not taken.
        /// </summary>
        public void AddProvider(ILoggerProvider provider)
        {
        }

        public ILogger CreateLogger(string categoryName)
        {
            return _serilogLoggerProvider.CreateLogger(categoryName);
        }
    }
}
