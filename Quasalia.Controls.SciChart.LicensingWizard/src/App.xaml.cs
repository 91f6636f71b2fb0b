/*
 * Starts the application: on the WPF Startup event it logs a session banner, creates the Unity
 * container and runs the Bootstrapper over it to fill the container with services. The container
 * is kept in the static Container property, where MainWindow reads it to resolve its view model.
 * Any exception during startup is logged and shown in a message box rather than escaping the
 * handler.
 */
using System;
using System.CodeDom.Compiler;
using System.Windows;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Reactive.Concurrency;
using System.Runtime.CompilerServices;
using Microsoft.Practices.Unity;
using log4net;
using Quasalia.Framework.Core;
using Quasalia.Framework.Core.Async;
using Quasalia.Framework.Core.Bootstrap;
using Quasalia.Controls.SciChart.LicensingWizard.Services;


namespace Quasalia.Controls.SciChart.LicensingWizard
{
    /// <summary>
    /// Interaction logic for App.xaml
    /// </summary>
    public partial class App
    {
        private static readonly ILog Log = LogManager.GetLogger(typeof(App));
        /// <summary>
        /// Held in a static field so the bootstrapper lives as long as the process; it is assigned
        /// only in App_Startup.
        /// </summary>
        private static Bootstrapper _bootStrapper;

        public App()
        {
            Startup += App_Startup;
        }

        private static void App_Startup(object sender, StartupEventArgs e)
        {
            try
            {
                Log.Debug("--------------------------------------------------------------");
                Log.DebugFormat("Quasalia.Controls.SciChart.LicensingWizard: Session Started {0}", DateTime.Now.ToString("dd MMM yyyy HH:mm:ss"));
                Log.Debug("--------------------------------------------------------------");

                string[] excludes = new string[] { "NUnit", ".Tests.", "vshost", "Common.Logging" };
                // Container is assigned before the bootstrapper is built, so if bootstrapping
                // throws, Container is still non-null and MainWindow will still try to resolve
                // from it.
                Container = new UnityContainer();      
                _bootStrapper = new Bootstrapper(Container, new AttributedTypeDiscoveryService(new AssemblyDiscovery(excludes)));	
		        _bootStrapper.Initialize();
            }
            catch(Exception ex)
            {
                Log.Error("Exception:\n\n{0}", ex);
                MessageBox.Show("Exception occurred in LicensingWizard Startup");
            }
        }

        public static UnityContainer Container { get; private set; }
    }
}
