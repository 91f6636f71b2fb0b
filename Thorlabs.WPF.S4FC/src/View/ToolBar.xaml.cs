/*
 * Code-behind for the toolbar control. It builds a ToolBarViewModel from the service locator,
 * makes it the DataContext and passes on the stand-alone flag. When the flag is set, it also puts
 * the product name and icon on the main window. It shows the template's overflow area only while
 * items overflow.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Imaging;
using Thorlabs.WPF.S4FC.ViewModel;
using Thorlabs.WPF.SharedLibrary;
using Microsoft.Practices.Unity;

namespace Thorlabs.WPF.S4FC.View
{
    /// <summary>
    /// Toolbar.xaml 的交互逻辑
    /// </summary>
    public partial class ToolBar : UserControl
    {

        public ToolBar(bool isStandAlone, UnityServiceLocator LocalServiceLocator)
        {
            this.InitializeComponent();
            ToolBarViewModel vm = new ToolBarViewModel(LocalServiceLocator);
            this.DataContext = vm;
            vm.IsStandAlone = isStandAlone;

            // Changes the main window only when the control runs stand-alone.
            if (isStandAlone)
            {
                Application.Current.MainWindow.Title = "Thorlabs " + ThorlabsProduct.ProductShortDisplayName;
                Application.Current.MainWindow.Icon = new BitmapImage(new Uri(ThorlabsProduct.ProductIcoUri));
            }
        }


        /// <summary>
        /// Checked on each resize, because items can move into or out of overflow when the width
        /// changes.
        /// </summary>
        private void toolbar_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            // FindName returns null if the template has no element with this name, and then
            // nothing changes.
            var toolBtn = toolbar.Template.FindName("OverflowGrid", toolbar) as FrameworkElement;
            if (toolBtn != null)
            {
                if (toolbar.HasOverflowItems)
                {
                    toolBtn.Visibility = Visibility.Visible;
                }
                else
                {
                    toolBtn.Visibility = Visibility.Collapsed;
                }
            }
        }
    }
}
