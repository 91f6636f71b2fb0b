using System;
using System.Collections.Generic;

using System.Windows;
using SharpDX.Direct3D;
using SharpDX.Direct3D10;
using Quasalia.Controls.SciChart.Rendering.Common;
using Point = System.Windows.Point;

namespace Quasalia.Controls.ValvoLor.Wpf
{
  
    /// <summary>
    /// Ellipse renderer. Each ellipse is a single point vertex at its centre, and the effect
    /// expands it using the size, colours and viewport held in the constants.
    /// </summary>
    internal class PluginDictionary : SolutionEditor
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="PluginDictionary"/> class.
        /// </summary>
        /// <param name="maxVertices">The max vertices.</param>
        /// <param name="device">The device.</param>
        /// <param name="effect">The effect.</param>
        public PluginDictionary(int maxVertices, Device device, Effect effect)
            : base(maxVertices, device, effect)
        {
        }

      /// <summary>
        /// Fills a number of ellipses
        /// </summary>
        /// <param name="width">The width.</param>
        /// <param name="height">The height.</param>
        /// <param name="centres">The centres.</param>
        /// <param name="brush">The brush.</param>
        /// <param name="pen">The pen.</param>
        /// <exception cref="System.ArgumentException">
        /// </exception>
        /// <exception cref="System.InvalidOperationException"></exception>
        public void SearchOptions(float width, float height, IEnumerable<Point> centres, IBrush2D brush, IPen2D pen)
        {
            // Only this library's own pen and brush types are accepted. Any other type throws
            // ArgumentException.
            var pen2d = pen as AssemblyStream;
            if (pen2d == null)
                throw new ArgumentException();

            var brush2d = brush as OptionsOptions;
            if (brush2d == null)
                throw new ArgumentException();

            if (_stream == null)
                throw new InvalidOperationException();

            var colorPen = pen2d.ViewReference();
            var colorBrush = brush2d.ViewReference();

            var constants = new PluginScope
                                {
                                    ViewportHeight = (float)RedrawSize.Height,
                                    ViewportWidth = (float)RedrawSize.Width,
                                    EllipseWidth = width,
                                    EllipseHeight = height,
                                    PenColor = colorPen,
                                    HalfStrokeThickness = pen.StrokeThickness / 2f,
                                    BrushColor = colorBrush,
                                };

            // Ellipses no larger than 1x1 use the point effect.
            var effectPass = (width <= 1f && height <= 1f ? DatabaseDesigner.PointEllipses : DatabaseDesigner.Ellipses) ;
            var currentOp = new NodeStack { Effect = effectPass, Topology = PrimitiveTopology.PointList, Start = _numVertices, Count = 0, Constants = constants , Pen = pen2d };
            _operations.Add(currentOp);

            foreach (var point in centres)
            {
                // copy coordinates while updating batch counters
                // Loop as many times as the buffer fills, since the last time might not fit an entire batch
                if (SpaceLeft < 1)
                {
                    GenerateAssembly();
                    DeployToolbar();
                    currentOp = new NodeStack { Effect = effectPass, Topology = PrimitiveTopology.PointList, Start = _numVertices, Count = 0, Constants = constants, Pen = pen2d };
                    _operations.Add(currentOp);
                }
               
                SearchOptions(point);
                currentOp.Count++;
            }
        }

        /// <summary>
        /// Fills a number of ellipses
        /// </summary>
        /// <param name="width">The width.</param>
        /// <param name="height">The height.</param>
        /// <param name="centre">The centre.</param>
        /// <param name="brush">The brush.</param>
        /// <param name="pen">The pen.</param>
        /// <exception cref="System.ArgumentException">
        /// </exception>
        /// <exception cref="System.InvalidOperationException">
        /// </exception>
        public void SearchOptions(double width, double height, Point centre, IBrush2D brush, IPen2D pen)
        {
            var pen2d = pen as AssemblyStream;
            if (pen2d == null)
                throw new ArgumentException();

            var brush2d = brush as OptionsOptions;
            if (brush2d == null)
                throw new ArgumentException();

            if (_stream == null)
                throw new InvalidOperationException();


            bool antialias = pen.Antialiased;
            var colorPen = pen2d.ViewReference();
            var colorBrush = brush2d.ViewReference();

            var constants = new PluginScope
            {
                ViewportHeight = (float)RedrawSize.Height,
                ViewportWidth = (float)RedrawSize.Width,
                EllipseWidth = (float)width,
                EllipseHeight = (float)height,
                PenColor = colorPen,
                HalfStrokeThickness = pen.StrokeThickness / 2f,
                BrushColor = colorBrush
            };

          
            // Records the start index before writing, since a flush resets _numVertices to 0.
            var activeSpace = _numVertices;
            
            if (SpaceLeft < 1)
            {
                GenerateAssembly();
                DeployToolbar();
                activeSpace = _numVertices;
            }
 
            SearchOptions(centre);

            DatabaseDesigner effect = DatabaseDesigner.Ellipses;
            if (width <= 1d && height <= 1d)
            {
                effect = DatabaseDesigner.PointEllipses;
            }

            NodeStack renderOp = this.SearchOptions();
            if (renderOp != null)
            {
                // The ellipse is merged into the previous operation when the pen is the same
                // object and the size, brush and effect match.
                if (ReferenceEquals(renderOp.Pen, pen)
                    && renderOp.Effect == effect
                    && renderOp.Constants.EllipseWidth == constants.EllipseWidth
                    && renderOp.Constants.EllipseHeight == constants.EllipseHeight
                    && renderOp.Constants.BrushColor.Equals(constants.BrushColor))
                {
                    renderOp.Count++;
                    return;
                }
            }
            _operations.Add(new NodeStack { Effect = effect, Topology = PrimitiveTopology.PointList, Start = activeSpace, Count = 1, Constants = constants ,Pen = pen2d});
        }
       
    }
}
