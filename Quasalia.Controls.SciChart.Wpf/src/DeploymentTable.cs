using System;
using System.Windows.Media;
using Quasalia.Controls.SciChart.Rendering.Common;

namespace Quasalia.Controls.SciChart.Wpf
{
    /// <summary>
    /// A value type, so copies share no state. Dispose has nothing to release.
    /// </summary>
    internal struct DeploymentTable : IBrush2D, IDisposable
    {
        private Color color;
        private bool alphaBlend;
        private bool isTransparent;

        internal DeploymentTable(Color color, bool alphaBlend, double opacity = 1)
            :this()
        {
            // Weird issue with SolidColorBrush, <SolidColorBrush Color="#00FFFFFF"/> renders as black in xaml?? Issue has been happening for years, fixing here until MSFT does
            this.isTransparent = color.A == 0;
            // Alpha is scaled by opacity and truncated. For example, A 255 at opacity 0.5 gives
            // 127.
            this.color = Color.FromArgb((byte)(color.A * opacity), color.R, color.G, color.B);
            this.alphaBlend = alphaBlend;
        }

        public Color Color
        {
            get
            {
                return this.color;
            }
        }

        public int ColorCode
        {
            // IBrush2D need to return something to potentially allow a cache of shaders
            get { return -1; }
        }

        public bool AlphaBlend
        {
            get { return this.alphaBlend; }
        }

        public bool IsTransparent
        {
            get { return this.isTransparent; }
        }

        #region Implementation of IDisposable

        public void Dispose()
        {
        }

        #endregion
    }
}
