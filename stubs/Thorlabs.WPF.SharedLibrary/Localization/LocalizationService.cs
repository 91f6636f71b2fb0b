// Stand-in for the shared library's localization (Thorlabs.WPF.SharedLibrary.Localization): English
// strings for the keys the plug-ins look up, other languages from Languages/<name>.txt files
// (key=value lines) in the install directory, a language switch and bindings that follow it.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Windows.Data;

namespace Thorlabs.WPF.SharedLibrary.Localization
{
    public delegate void LanguageChangedHandler(object sender, EventArgs e);

    public class Language
    {
        internal Language(string languageName, IDictionary<string, string> strings)
        {
            LanguageName = languageName;
            Strings = strings;
        }

        public string LanguageName { get; private set; }

        internal IDictionary<string, string> Strings { get; private set; }
    }

    public interface ILocalizationService
    {
        Language CurrentLanguage { get; }

        event LanguageChangedHandler LanguageChanged;

        void SetLanguage(string languageName);

        string GetString(string key);

        LocalizationBinding GetBindingExpress(string key);
    }

    /// <summary>
    /// Converts to a one-way binding to the key's text that follows language changes. Kept apart
    /// from BindingBase so that the service loads where WPF does not.
    /// </summary>
    public class LocalizationBinding
    {
        private readonly object source;
        private readonly string key;

        internal LocalizationBinding(object source, string key)
        {
            this.source = source;
            this.key = key;
        }

        public static implicit operator BindingBase(LocalizationBinding binding)
        {
            return new Binding("[" + binding.key + "]") { Source = binding.source, Mode = BindingMode.OneWay };
        }
    }

    public class LocalizationService : ILocalizationService, INotifyPropertyChanged
    {
        private const string English = "English";

        private static LocalizationService instance;

        private static readonly Dictionary<string, string> EnglishStrings = new Dictionary<string, string>
        {
            { "About", "About" },
            { "AdjustMode", "adjust mode" },
            { "CanUpdate", "A new version is available." },
            { "Comma", ", " },
            { "ConfirmUpdate", "The firmware will be updated. Do not disconnect the device. Continue?" },
            { "ConnectFailed", "Connection failed." },
            { "Connecting", "Connecting..." },
            { "ConnectionFailed", "Connection failed." },
            { "DeviceConnected", "Device connected." },
            { "DeviceDisconnected", "Device disconnected." },
            { "DeviceError", "Device error." },
            { "DiffPIDVID", "The firmware file does not belong to this device." },
            { "GetDeviceInfoFailed", "Failed to read the device information." },
            { "GetValueFailed", "Failed to read from the device." },
            { "HexNotFound", "Firmware file not found." },
            { "InconsistentSettings", "The file's settings differ from the device's: {0}. Apply the file's settings to the device?" },
            { "InitializationCompleted", "Initialization completed." },
            { "Language", "Language" },
            { "LanguageChanged", "Language changed." },
            { "LaserDisabled", "Laser disabled." },
            { "LaserEnabled", "Laser enabled." },
            { "LatestVersionMsg", "You are using the latest version." },
            { "LoadHexCompleted", "Firmware file loaded: version {0} (device: {1})." },
            { "LoadHexFailed", "Failed to load the firmware file." },
            { "Lock", "Locked." },
            { "LowerFirmwareVersion", "The firmware file's version {0} is not newer than the device's version {1}." },
            { "NewConnection", "New Connection" },
            { "Option", "Options" },
            { "RangeSettings", "range settings" },
            { "RestartAndConnect", "Restart the device, then connect again." },
            { "SelectHex", "Select a firmware file." },
            { "SelectToConnect", "Select a device to connect." },
            { "SequenceCancelled", "Sequence cancelled." },
            { "SequenceCompleted", "Sequence completed." },
            { "SequenceStart", "Sequence started." },
            { "Settings", "Settings" },
            { "UnLock", "Unlocked." },
            { "Update", "Update" },
            { "UpdateCanceled", "Update canceled." },
            { "UpdateCompleted", "Update completed." },
            { "UpdateFailed", "Update failed." },
            { "Updating", "Updating..." },
            { "UserCurrentLimit", "user current limit" },
            { "Version", "Version" },
            { "VersionNotFound", "The latest version could not be found." },
            { "WrongHex", "Wrong firmware file." },
        };

        private LocalizationService()
        {
            CurrentLanguage = new Language(English, EnglishStrings);
        }

        public static LocalizationService GetInstance()
        {
            return instance ?? (instance = new LocalizationService());
        }

        public event LanguageChangedHandler LanguageChanged;

        public event PropertyChangedEventHandler PropertyChanged;

        public Language CurrentLanguage { get; private set; }

        private static string LanguageDirectory
        {
            get { return Path.Combine(ThorlabsProduct.InstallDirectory, "Languages"); }
        }

        /// <summary>English and each language file found.</summary>
        internal IList<string> Languages
        {
            get
            {
                var names = new List<string> { English };
                if (Directory.Exists(LanguageDirectory))
                    names.AddRange(Directory.GetFiles(LanguageDirectory, "*.txt").Select(Path.GetFileNameWithoutExtension));
                return names;
            }
        }

        /// <summary>For bindings: "[key]" on this object.</summary>
        public string this[string key]
        {
            get { return GetString(key); }
        }

        /// <summary>The current language's text, else the English text, else the key itself.</summary>
        public string GetString(string key)
        {
            string text;
            if (key == null)
                return null;
            if (CurrentLanguage.Strings.TryGetValue(key, out text) || EnglishStrings.TryGetValue(key, out text))
                return text;
            return key;
        }

        public LocalizationBinding GetBindingExpress(string key)
        {
            return new LocalizationBinding(this, key);
        }

        /// <summary>Switches to English or to a language file; an unknown name changes nothing.</summary>
        public void SetLanguage(string languageName)
        {
            if (languageName == null || languageName == CurrentLanguage.LanguageName)
                return;
            IDictionary<string, string> strings = EnglishStrings;
            if (languageName != English)
            {
                var file = Path.Combine(LanguageDirectory, languageName + ".txt");
                if (!File.Exists(file))
                    return;
                strings = File.ReadAllLines(file)
                    .Select(line => line.Split(new[] { '=' }, 2))
                    .Where(pair => pair.Length == 2)
                    .GroupBy(pair => pair[0].Trim())
                    .ToDictionary(g => g.Key, g => g.Last()[1].Replace("\\n", "\n"));
            }
            CurrentLanguage = new Language(languageName, strings);
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs("Item[]"));
            LanguageChanged?.Invoke(this, EventArgs.Empty);
        }
    }
}
