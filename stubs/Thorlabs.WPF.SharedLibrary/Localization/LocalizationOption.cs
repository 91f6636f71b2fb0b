// Stand-in for the shared library's language page of the options window
// (Thorlabs.WPF.SharedLibrary.Localization.LocalizationOption).
using System.Windows;
using System.Windows.Controls;

namespace Thorlabs.WPF.SharedLibrary.Localization
{
    public class LocalizationOption : UserControl
    {
        public LocalizationOption()
        {
            var service = LocalizationService.GetInstance();
            var languages = new ComboBox { ItemsSource = service.Languages, SelectedItem = service.CurrentLanguage.LanguageName, MinWidth = 160, Margin = new Thickness(10), HorizontalAlignment = HorizontalAlignment.Left };
            languages.SelectionChanged += (sender, e) => service.SetLanguage(languages.SelectedItem as string);
            Content = languages;
        }
    }
}
