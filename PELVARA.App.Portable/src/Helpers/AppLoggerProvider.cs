/*
 * Hands out Microsoft.Extensions.Logging loggers backed by one NLog provider that is built once in
 * a static initializer. Its configuration sends messages at Debug and above to a Nil target, which
 * discards them.
 */
using Microsoft.Extensions.Logging;
using NLog;
using NLog.Config;
using NLog.Extensions.Logging;
using NLog.Layouts;

namespace PELVARA.App.Portable.Helpers
{
    public class AppLoggerProvider
	{
        private static readonly NLogLoggerProvider NLogLoggerProvider = new NLogLoggerProvider(
            new NLogProviderOptions(),
            LogManager.Setup().LoadConfiguration(c => c
                .ForLogger()
                .FilterMinLevel(NLog.LogLevel.Debug)
                .WriteToNil()).LogFactory);

        public static Microsoft.Extensions.Logging.ILogger GetLogger(string name)
        {
            return NLogLoggerProvider.CreateLogger(name);
        }
    }
}
