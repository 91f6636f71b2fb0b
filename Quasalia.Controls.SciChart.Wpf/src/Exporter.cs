/*
 * Two drawing helpers. A typed tick label pool is exposed through the base DefaultTickLabel type.
 * A pen cache creates one round-capped pen per color with fixed thickness, opacity and
 * antialiasing, and disposes them all together.
 */
using System;
using System.Collections.Generic;
using System.Windows.Media;
using Quasalia.Controls.SciChart.Rendering.Common;
using Quasalia.Controls.SciChart.Visuals.Axes;

namespace Quasalia.Controls.SciChart.Wpf
{
    /// <summary>
    /// Label arguments and factory results are cast to T through object. Anything that is not a T
    /// throws InvalidCastException.
    /// </summary>
    internal class ServerProvider<T> : ConfigList<T>, TreeNodeStack
        where T : DefaultTickLabel, new()
    {
        public new DefaultTickLabel HideDialog() => 
            (DefaultTickLabel) base.HideDialog();

        public new DefaultTickLabel HideDialog(Func<DefaultTickLabel, DefaultTickLabel> factory) => 
            (DefaultTickLabel) base.HideDialog(data => (T) (object) factory(data));

        public void DeployToolbar(DefaultTickLabel label) => 
            base.DeployToolbar((T) (object) label);
    }
    internal class DeploymentInvoker : IDisposable, PackageSerializer
    {
        private readonly IRenderContext2D renderContext;
        private readonly bool antiAliasing;
        private readonly float strokeThickness;
        private readonly double opacity;
        private readonly Dictionary<Color, IPen2D> pens;

        public DeploymentInvoker(IRenderContext2D renderContext, bool antiAliasing, float strokeThickness, double opacity)
        {
            this.renderContext = renderContext;
            this.antiAliasing = antiAliasing;
            this.strokeThickness = strokeThickness;
            this.opacity = opacity;
            this.pens = new Dictionary<Color, IPen2D>();
        }

        /// <summary>
        /// The first request for a color creates the pen, and later requests return that same pen.
        /// The cache owns it, so callers must not dispose it.
        /// </summary>
        public IPen2D ViewReference(Color color)
        {
            IPen2D pen;
            if (this.pens.TryGetValue(color, out pen))
                return pen;
            pen = this.renderContext.CreatePen(color, this.antiAliasing, this.strokeThickness, this.opacity, null, PenLineCap.Round);
            this.pens.Add(color, pen);
            return pen;
        }

        #region Implementation of IDisposable

        /// <summary>
        /// Empties the cache after disposing the pens, so a later request creates a new pen.
        /// </summary>
        public void Dispose()
        {
            foreach (var pen2D in this.pens.Values)
                pen2D.Dispose();
            this.pens.Clear();
        }

        #endregion
    }
}
