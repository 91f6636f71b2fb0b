/*
 * Toolbar control that builds a ToolBarViewModel from the service locator and binds to it. In
 * stand-alone mode it also sets the application's main window title and icon from ThorlabsProduct.
 * A size-change handler shows the template's OverflowGrid part only while the toolbar has overflow
 * items.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Imaging;
using Thorlabs.WPF.S5FC.ViewModel;
using Microsoft.Practices.Unity;
using Thorlabs.WPF.SharedLibrary;

namespace Thorlabs.WPF.S5FC.View
{
    /// <summary>
    /// Interaction logic for ToolBar.xaml
    /// </summary>
    public partial class ToolBar : UserControl
    {

        public ToolBar(bool isStandAlone,UnityServiceLocator LocalServiceLocator)
        {
            InitializeComponent();
            ToolBarViewModel toolBarViewModel = new ToolBarViewModel(LocalServiceLocator);
            
            this.DataContext = toolBarViewModel;
            toolBarViewModel.IsStandAlone = isStandAlone;
            // Application.Current.MainWindow is touched only in stand-alone mode, and it must
            // already exist when this constructor runs.
            if (isStandAlone)
            {
                // The title is "Thorlabs " followed by the product's short display name.
                Application.Current.MainWindow.Title = "Thorlabs "+ ThorlabsProduct.ProductShortDisplayName;
                Application.Current.MainWindow.Icon = new System.Windows.Media.Imaging.BitmapImage(new Uri(ThorlabsProduct.ProductIcoUri));

            }
        }

        private void toolbar_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            // The template may lack an OverflowGrid part, hence the null check. Its visibility is
            // recomputed on every resize because items move into and out of overflow as the width
            // changes.
            FrameworkElement overflowGrid = toolbar.Template.FindName("OverflowGrid", toolbar) as FrameworkElement;
            if (overflowGrid != null)
            {
                if (toolbar.HasOverflowItems)
                {
                    overflowGrid.Visibility = Visibility.Visible;
                }
                else
                {
                    overflowGrid.Visibility = Visibility.Collapsed;
                }
            }
        }
    }
}
