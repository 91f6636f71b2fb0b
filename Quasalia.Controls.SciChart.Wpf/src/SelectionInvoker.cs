/*
 * A solid-colour brush value for the 2D renderer. It bakes opacity into the colour's alpha and
 * records whether the source colour was fully transparent.
 */
using System.Windows.Media;
using Quasalia.Controls.SciChart.Rendering.Common;

namespace Quasalia.Controls.SciChart.Wpf
{
    internal struct SelectionInvoker : IBrush2D
    {
        private Color color;
        private bool alphaBlend;
        private bool isTransparent;

        internal SelectionInvoker(Color color, bool alphaBlend, double opacity = 1)
            : this()
        {
            // Read from the original alpha, before opacity is applied, so low opacity alone never
            // marks the brush transparent. Example: alpha 200 with opacity 0.5 stores alpha 100
            // and IsTransparent false.
            this.isTransparent = color.A == 0;
            this.color = Color.FromArgb((byte)(color.A * opacity), color.R, color.G, color.B);
            this.alphaBlend = alphaBlend;
        }

        public Color Color
        {
            get { return color; }
        }

        public int ColorCode
        {
            // Fixed at −1 for every instance.
            get { return -1; }
        }

        public bool AlphaBlend
        {
            get { return alphaBlend; }
        }

        public bool IsTransparent
        {
            get { return isTransparent; }
        }

        /// <summary>
        /// Holds no resources, so there is nothing to release.
        /// </summary>
        public void Dispose()
        {

        }
    }
}
