/*
 * Code-behind for the main window; it sets the window's DataContext to a MainViewModel resolved
 * from the application container.
 */
using System.CodeDom.Compiler;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Markup;
using Quasalia.Framework.Core;
using Quasalia.Framework.Presentation.Controls;
using log4net;
using Microsoft.Practices.Unity;

namespace Quasalia.Controls.SciChart.LicensingWizard
{
    /// <summary>
    /// Interaction logic for MainWindow.xaml
    /// </summary>
    public partial class MainWindow
    {
        public MainWindow()
        {
            InitializeComponent();
            // Container stays null when startup did not reach its assignment; then the window
            // shows with no DataContext instead of throwing.
            if (App.Container != null)
                DataContext = App.Container.Resolve<MainViewModel>();
        }
    }
}
