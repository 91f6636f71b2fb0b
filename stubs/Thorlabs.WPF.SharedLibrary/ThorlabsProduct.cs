// Stand-in for the shared library's product settings (Thorlabs.WPF.SharedLibrary.ThorlabsProduct):
// directories, product names and icon, and the app and personal configuration files.
using System;
using System.Configuration;
using System.IO;
using System.Reflection;

namespace Thorlabs.WPF.SharedLibrary
{
    /// <summary>
    /// AppConfig is the running program's own configuration file; its appSettings may name
    /// ProductName, ProductShortDisplayName, ProductIcoUri, TechSupportMail, DevelopmentMode and
    /// SoftwareUpdateUri. PersonalizationConfig is the user's file under the application data
    /// folder, created with the intervals the plug-ins read.
    /// </summary>
    public static class ThorlabsProduct
    {
        private static readonly object sync = new object();
        private static Configuration appConfig;
        private static Configuration personalizationConfig;

        public static string WorkDirectory { get; set; } = Environment.CurrentDirectory;

        public static string InstallDirectory { get; set; } = AppDomain.CurrentDomain.BaseDirectory;

        public static string ProductName
        {
            get { return GetAppSetting("ProductName") ?? (Assembly.GetEntryAssembly() ?? typeof(ThorlabsProduct).Assembly).GetName().Name; }
        }

        public static string ProductShortDisplayName
        {
            get { return GetAppSetting("ProductShortDisplayName") ?? ProductName; }
        }

        public static string ProductIcoUri
        {
            get { return GetAppSetting("ProductIcoUri") ?? "pack://application:,,,/Thorlabs.WPF.SharedLibrary;component/Resources/Product.png"; }
        }

        public static string HelpDocUri
        {
            get { return Path.Combine(InstallDirectory, "Help"); }
        }

        /// <summary>A mailto: prefix to which the caller appends the body; null when no address is set.</summary>
        public static string TechSupportMailUrl
        {
            get
            {
                var address = GetAppSetting("TechSupportMail");
                return string.IsNullOrEmpty(address) ? null : "mailto:" + address + "?subject=" + Uri.EscapeDataString(ProductName) + "&body=";
            }
        }

        public static string DevelopmentMode
        {
            get { return GetAppSetting("DevelopmentMode") ?? "false"; }
        }

        /// <summary>The version of the running program.</summary>
        internal static string RunningVersion
        {
            get { return (Assembly.GetEntryAssembly() ?? typeof(ThorlabsProduct).Assembly).GetName().Version.ToString(); }
        }

        /// <summary>Per-user folder for settings and the log.</summary>
        internal static string AppDataDirectory
        {
            get
            {
                var dir = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "Thorlabs", ProductName);
                Directory.CreateDirectory(dir);
                return dir;
            }
        }

        public static Configuration AppConfig
        {
            get
            {
                lock (sync)
                {
                    if (appConfig == null)
                    {
                        var map = new ExeConfigurationFileMap { ExeConfigFilename = AppDomain.CurrentDomain.SetupInformation.ConfigurationFile };
                        var config = ConfigurationManager.OpenMappedExeConfiguration(map, ConfigurationUserLevel.None);
                        if (config.AppSettings.Settings["Version"] == null)
                            config.AppSettings.Settings.Add("Version", RunningVersion);
                        appConfig = config;
                    }
                    return appConfig;
                }
            }
        }

        public static Configuration PersonalizationConfig
        {
            get
            {
                lock (sync)
                {
                    if (personalizationConfig == null)
                    {
                        var file = Path.Combine(AppDataDirectory, "Personalization.config");
                        if (!File.Exists(file))
                            File.WriteAllText(file, "<?xml version=\"1.0\" encoding=\"utf-8\"?>\r\n<configuration>\r\n  <appSettings />\r\n</configuration>\r\n");
                        var config = ConfigurationManager.OpenMappedExeConfiguration(new ExeConfigurationFileMap { ExeConfigFilename = file }, ConfigurationUserLevel.None);
                        var settings = config.AppSettings.Settings;
                        if (settings["SequenceStepInterval"] == null || settings["PollingInterval"] == null)
                        {
                            if (settings["SequenceStepInterval"] == null) settings.Add("SequenceStepInterval", "500");
                            if (settings["PollingInterval"] == null) settings.Add("PollingInterval", "500");
                            config.Save();
                        }
                        personalizationConfig = config;
                    }
                    return personalizationConfig;
                }
            }
        }

        internal static string GetAppSetting(string key)
        {
            var value = AppConfig.AppSettings.Settings[key]?.Value;
            return string.IsNullOrEmpty(value) ? null : value;
        }
    }
}
