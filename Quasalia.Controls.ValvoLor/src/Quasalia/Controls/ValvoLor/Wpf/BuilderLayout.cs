using System;
using System.Collections.Generic;
using SharpDX;
using SharpDX.Direct3D;
using SharpDX.Direct3D10;
using Quasalia.Controls.SciChart.Rendering.Common;
using Color = System.Windows.Media.Color;
using Point = System.Windows.Point;
using Rect = System.Windows.Rect;

namespace Quasalia.Controls.ValvoLor.Wpf
{
    /// <summary>
    /// The current rendering context that allocates painters for point markers, line-series and 3D Geometry on screen.
    /// </summary>
    internal class BuilderLayout : SolutionEditor
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="BuilderLayout" /> class.
        /// </summary>      
        /// <param name="uriInstance">The instance index of the render context.</param>
        /// <param name="windowCache">The <see cref="SharpDX.Direct3D10.Device"/> passed from the parent render context.</param>
        /// <param name="lastKeywords">The <see cref="SharpDX.Direct3D10.Effect"/> passed from the parent render context.</param>
        public BuilderLayout(int uriInstance, Device windowCache, SharpDX.Direct3D10.Effect lastKeywords)
            : base(uriInstance, windowCache, lastKeywords)
        {
        }

        #region Renderable brush methods

        /// <summary>
        /// Draws a list of textured points, using a <see cref="SolutionSerializer"/> provided as second argument
        /// </summary>
        /// <param name="uriInstance">The collection of points to draw</param>
        /// <param name="windowCache">The <see cref="SolutionSerializer"/> is the <see cref="ISprite2D"/> to use as a texture</param>
        /// <param name="lastKeywords">Not used.</param>
        public void SearchOptions(IEnumerable<Point> uriInstance, ISprite2D windowCache, Rect lastKeywords)
        {
            // Only SolutionSerializer sprites can be drawn. Other ISprite2D implementations throw.
            var rl = windowCache as SolutionSerializer;
            if (rl == null)
            {
                throw new ArgumentException();
            }

            if (ec == null)
            {
                throw new InvalidOperationException();
            }

            PluginScope config = new PluginScope();

            config.categoryDisposed = (float)base.SearchOptions.Height;
            config.lastKeywords = (float)base.SearchOptions.Width;
            // The sprite's pixel size is passed to the shader, so each point is expanded to a
            // sprite of that size around its position.
            config.fontSet = (float)rl.Width;
            config.addressHandle = (float)rl.Height;

            // The enumerator is kept across passes, so after a flush drawing continues with the
            // next point.
            var prev = uriInstance.GetEnumerator();

            while (true)
            {
                bool temp = false;
                int baseIndex = ed;
                int verticesLength = 0;
                while (prev.MoveNext())
                {
                    Point temp0 = prev.Current;
                    // The point is written before the space check, so the vertex that fills the
                    // buffer is already in this batch.
                    SearchOptions(temp0);

                    verticesLength++;

                    // Space is checked after each write. When none is left, this batch is closed
                    // so it can be flushed.
                    if (base.SearchOptions > 0)
                    {
                        continue;
                    }
                    temp = true;
                    break;
                }

                // A pass that wrote no points, such as an empty input, queues no draw call.
                if (verticesLength != 0)
                {
                    // Add the draw instruction to the render world
                    ef.Add(new NodeStack
                    {
                        eu = DatabaseDesigner.filterCache,
                        ev = PrimitiveTopology.PointList,
                        uriInstance = baseIndex,
                        windowCache = verticesLength,
                        ew = config,
                        ShaderResourceView = rl.ViewReference()
                    });
                }
                

                if (!temp)
                {
                    break;
                }

                GenerateAssembly();
                DeployToolbar();
            }
        }

        /// <summary>
        /// <para>Draws a list of textured rectangles, using the <see cref="SolutionSerializer"/> provided as second parameter, and a <see cref="Rect"/>
        /// providing the location + width/height on surface. For images with alpha this can be used for pseudo 
        /// 3D surfaces or waterfall charts</para>
        /// </summary>
        /// <param name="uriInstance">The location and size of each rectangle</param>
        /// <param name="windowCache">The <see cref="SolutionSerializer"/> to use as texture, as we need a reference to the D3D device</param>
        public void SearchOptions(IEnumerable<Rect> uriInstance, ISprite2D windowCache)
        {
            // Only SolutionSerializer sprites can be drawn. Other ISprite2D implementations throw.
            var rl = windowCache as SolutionSerializer;
            if (rl == null)
            {
                throw new ArgumentException();
            }

            if (ec == null)
            {
                throw new InvalidOperationException();
            }

            PluginScope config = new PluginScope();
      
            config.categoryDisposed = (float)base.SearchOptions.Height;
            config.lastKeywords = (float)base.SearchOptions.Width;
            // These sprite-size values are overwritten by each rectangle's own size in the loop
            // below.
            config.fontSet = (float)rl.Width;
            config.addressHandle = (float)rl.Height;

            var prev = uriInstance.GetEnumerator();

            // Each rectangle gets its own one-vertex draw call. Its size travels in the constant
            // data, which is copied by value into the instruction, because the vertex holds only a
            // position.
            while (prev.MoveNext())
            {
                int baseIndex = ed;
                Rect temp0 = prev.Current;
                SearchOptions((float)temp0.X, (float)temp0.Y);
                config.fontSet = (float)temp0.Width;
                config.addressHandle = (float)temp0.Height;

                // Add the draw instruction to the render world
                ef.Add(new NodeStack
                {
                    eu = DatabaseDesigner.filterCache,
                    ev = PrimitiveTopology.PointList,
                    uriInstance = baseIndex,
                    windowCache = 1,
                    ew = config,
                    ShaderResourceView = rl.ViewReference()
                });

                // The buffer is flushed right after a rectangle uses the last slot, so the next
                // rectangle always has room.
                if (base.SearchOptions <= 0)
                {
                    GenerateAssembly();
                    DeployToolbar();
                }
            }
        }

        #endregion
    }
}
