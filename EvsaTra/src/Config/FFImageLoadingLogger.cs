/*
 * Adapts the image loader's mini-logger interface to a named Microsoft logger.
 */
using System;
using FFImageLoading.Helpers;
using Microsoft.Extensions.Logging;

namespace EvsaTra.Config
{
    /// <summary>
    /// Passes the image loader's log messages to the app's logging.
    /// </summary>
    public class FFImageLoadingLogger : IMiniLogger
    {
        private readonly ILogger logger;

        public FFImageLoadingLogger(ILoggerFactory loggerFactory)
        {
            logger = loggerFactory.CreateLogger("FFImageLoading");
        }

        /// <summary>
        /// The text goes in as a template argument, so braces inside it are not read as
        /// placeholders.
        /// </summary>
        public void Debug(string message) => logger.LogDebug("{Message}", message);

        public void Error(string errorMessage, Exception ex) => logger.LogError(ex, "{Message}", errorMessage);
    }
}
