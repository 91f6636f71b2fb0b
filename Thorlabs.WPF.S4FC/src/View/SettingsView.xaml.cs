/*
 * Code-behind for the Settings page shown through the option service. It builds a
 * SettingsViewModel from the local locator and re-runs its Initialization each time the page
 * becomes visible. Its text boxes move focus on Return and select all their text when focused,
 * including after a mouse click.
 */
using Microsoft.Practices.Unity;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Thorlabs.WPF.S4FC.ViewModel;

namespace Thorlabs.WPF.S4FC.View
{
    /// <summary>
    /// Interaction logic for SettingsView.xaml
    /// </summary>
    public partial class SettingsView : UserControl
    {
        SettingsViewModel vm;

        public SettingsView(UnityServiceLocator LocalServiceLocator)
        {
            InitializeComponent();
            vm = new SettingsViewModel(LocalServiceLocator);
            DataContext = vm;
            IsVisibleChanged += SettingsView_IsVisibleChanged;
        }

        /// <summary>
        /// Fires on both show and hide; reloading happens only when the page becomes visible.
        /// </summary>
        private void SettingsView_IsVisibleChanged(object sender, System.Windows.DependencyPropertyChangedEventArgs e)
        {
            if (IsVisible)
            {
                vm.Initialization();
            }
        }
        private void TextBox_PreviewKeyUp(object sender, System.Windows.Input.KeyEventArgs e)
        {
            // Return moves focus to the next control, as Tab would.
            if (e.Key == Key.Return) (sender as TextBox).MoveFocus(new TraversalRequest(FocusNavigationDirection.Next));
            base.OnPreviewKeyUp(e);
        }
        /// <summary>
        /// A click that gives focus selects all in GotFocus, but the mouse-up would then place the
        /// caret; re-selecting once here keeps the selection, and clearing Tag lets later clicks
        /// place the caret normally.
        /// </summary>
        private void TextBox_PreviewMouseUp(object sender, MouseButtonEventArgs e)
        {
            var tb = sender as TextBox;
            if ((bool)tb.Tag) tb.SelectAll();
            tb.Tag = false;
        }

        /// <summary>
        /// Marks the box as freshly focused for the mouse-up handler, then selects its text.
        /// </summary>
        private void TextBox_GotFocus(object sender, RoutedEventArgs e)
        {
            (sender as TextBox).Tag = true;
            (sender as TextBox).SelectAll();
        }
    }
}
