// Stand-in for the shared library's logger (Thorlabs.WPF.SharedLibrary.Logger.LogHelper): log4net,
// writing to log.txt in the product's application data folder unless log4net is configured already.
using System.IO;
using System.Reflection;
using log4net;
using log4net.Appender;
using log4net.Config;
using log4net.Layout;

namespace Thorlabs.WPF.SharedLibrary.Logger
{
    public static class LogHelper
    {
        private static readonly ILog log = CreateLog();

        public static void Error(object message)
        {
            log.Error(message);
        }

        private static ILog CreateLog()
        {
            var repository = LogManager.GetRepository(Assembly.GetExecutingAssembly());
            if (!repository.Configured)
            {
                var layout = new PatternLayout("%date [%thread] %-5level %message%newline");
                layout.ActivateOptions();
                var appender = new FileAppender { File = Path.Combine(ThorlabsProduct.AppDataDirectory, "log.txt"), AppendToFile = true, Layout = layout };
                appender.ActivateOptions();
                BasicConfigurator.Configure(repository, appender);
            }
            return LogManager.GetLogger(typeof(LogHelper));
        }
    }
}
