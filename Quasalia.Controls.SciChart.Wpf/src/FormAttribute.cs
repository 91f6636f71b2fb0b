/*
 * Wraps a layout object as a License. The licence key is read from the layout's DeployMemory, and
 * disposing the licence calls the layout's ViewReference.
 */
using System.ComponentModel;
using System.Runtime.InteropServices;

namespace Quasalia.Controls.SciChart.Wpf
{
    [ComVisible(false)]
    internal class FormAttribute : License
    {
        // Fields
        private DockingPaneLayout layout;

        // Methods
        public FormAttribute(DockingPaneLayout layout)
        {
            // The layout is not checked here, so a null layout makes both Dispose and LicenseKey
            // throw.
            this.layout = layout;
        }

        public override void Dispose()
        {
            this.layout.ViewReference();
        }


        // Properties
        public DockingPaneLayout Layout
        {
            get
            {
                return this.layout;
            }
        }

        public override string LicenseKey
        {
            get
            {
                return this.layout.DeployMemory;
            }
        }
    }
}
