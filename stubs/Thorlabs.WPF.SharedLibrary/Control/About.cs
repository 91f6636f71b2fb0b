// Stand-in for the shared library's about page and window (Thorlabs.WPF.SharedLibrary.Control):
// product icon, name, version and support address.
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Imaging;
using Thorlabs.WPF.SharedLibrary.Localization;

namespace Thorlabs.WPF.SharedLibrary.Control
{
    public class AboutControl : UserControl
    {
        public AboutControl()
        {
            var panel = new StackPanel { Margin = new Thickness(15) };
            panel.Children.Add(new Image { Source = new BitmapImage(new Uri(ThorlabsProduct.ProductIcoUri)), Width = 48, Height = 48, HorizontalAlignment = HorizontalAlignment.Left });
            panel.Children.Add(new TextBlock { Text = "Thorlabs " + ThorlabsProduct.ProductName, FontSize = 16, FontWeight = FontWeights.Bold, Margin = new Thickness(0, 10, 0, 5) });
            panel.Children.Add(new TextBlock { Text = LocalizationService.GetInstance().GetString("Version") + " " + ThorlabsProduct.AppConfig.AppSettings.Settings["Version"].Value });
            var mail = ThorlabsProduct.GetAppSetting("TechSupportMail");
            if (mail != null)
                panel.Children.Add(new TextBlock { Text = mail });
            Content = panel;
        }
    }

    public class AboutWindow : Window
    {
        public AboutWindow()
        {
            SizeToContent = SizeToContent.WidthAndHeight;
            ResizeMode = ResizeMode.NoResize;
            ShowInTaskbar = false;
            WindowStartupLocation = WindowStartupLocation.CenterOwner;
            SetBinding(TitleProperty, LocalizationService.GetInstance().GetBindingExpress("About"));
            Content = new AboutControl();
        }
    }
}
