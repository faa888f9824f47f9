/*
 * Logs process-wide unhandled exceptions and unobserved task faults as critical entries until
 * disposed. The constructor subscribes both handlers to static events, which then hold this
 * instance; Dispose removes them and, if requested, disposes the supplied logger factory. The
 * logger is only created on the first logged fault.
 */
using System;
using System.Threading.Tasks;
using Microsoft.Extensions.Logging;

namespace ZiP.Logging.Handler
{
    public class LoggingHandler : IDisposable
    {
        private readonly bool _disposeLoggerFactory;
        private readonly ILoggerFactory _loggerFactory;

        public LoggingHandler(ILoggerFactory loggerFactory, bool dispose = true)
        {
            _loggerFactory = loggerFactory ?? throw new ArgumentNullException(nameof(loggerFactory));
            _disposeLoggerFactory = dispose;
            // GetType() is evaluated inside the lambda, so a derived handler logs under its own
            // runtime type's category.
            LoggerLazy = new Lazy<ILogger>(() => loggerFactory.CreateLogger(GetType()));
            AppDomain.CurrentDomain.UnhandledException += OnCurrentAppDomainUnhandledException;
            TaskScheduler.UnobservedTaskException += OnUnobservedTaskException;
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        protected readonly Lazy<ILogger> LoggerLazy;

        protected virtual void OnCurrentAppDomainUnhandledException(object sender, UnhandledExceptionEventArgs e)
        {
            // A thrown non-Exception object makes the cast yield null, so only the message is
            // logged.
            LoggerLazy.Value.LogCritical(e.ExceptionObject as Exception, "Unhandled app domain exception occured");
        }

        protected virtual void OnUnobservedTaskException(object sender, UnobservedTaskExceptionEventArgs e)
        {
            LoggerLazy.Value.LogCritical(e.Exception, "Unobserved task exception occured");
        }
        
        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                // Pass dispose as false when the factory is shared, so it outlives this handler.
                if (_disposeLoggerFactory)
                {
                    _loggerFactory?.Dispose();
                }

                AppDomain.CurrentDomain.UnhandledException -= OnCurrentAppDomainUnhandledException;
                TaskScheduler.UnobservedTaskException -= OnUnobservedTaskException;
            }
        }
    }
}
