/*
 * A Windows Forms placeholder control that paints a fixed two-line label and owns one layout
 * object, created with the control and exposed read-only.
 */
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Quasalia.Controls.SciChart.Wpf
{
    [EditorBrowsable(EditorBrowsableState.Never)]
    internal class StubStream : Control
    {
        // Fields
        private DockingPaneLayout layout = new DockingPaneLayout();

        // Methods
        public StubStream()
        {
        }

        /// <summary>
        /// The base painting runs first, and then the label is drawn at the top-left corner in the
        /// control's own font.
        /// </summary>
        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            e.Graphics.DrawString("CryptoLicense\nControl", this.Font, SystemBrushes.WindowText, new PointF(0f, 0f));
        }


        // Properties
        [Browsable(false)]
        public DockingPaneLayout Layout
        {
            get
            {
                return this.layout;
            }
        }
    }
}
