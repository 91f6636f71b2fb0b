/*
 * Builds a vertical colour bar as single 2D points, one per colour, each carrying a position and a
 * packed colour with the requested opacity. The layout and the 12-byte stride describe a float2
 * position followed by a 4-byte colour. The bar is added to ef as one PointList batch that carries
 * the base SearchOptions size and the spacing between points.
 */
namespace Quasalia.Controls.ValvoLor.Wpf
{
    using SharpDX;
    using SharpDX.Direct3D;
    using SharpDX.Direct3D10;
    using SharpDX.DXGI;

    using Color = System.Windows.Media.Color;
    using Device = SharpDX.Direct3D10.Device;
    using Point = System.Windows.Point;
    using PrimitiveTopology = SharpDX.Direct3D.PrimitiveTopology;
    using Rect = System.Windows.Rect;

    internal class EmulatorEventArgs : SolutionEditor
    {
        public EmulatorEventArgs(int capacity, Device device, Effect effect)
            : base(capacity, device, effect)
        {
        }

        public override void ViewReference()
        {
            // Layout from pass 0 of technique 12: a float2 at offset 0 and a B8G8R8A8 colour at
            // offset 8, matching SelectClient.
            var technique = ei.GetTechniqueByIndex(12);
            EffectPass pass = technique.GetPassByIndex(0);
            var bytecode = pass.Description.Signature;
            el = new InputLayout(
                ea, 
                (byte[])bytecode, 
                new[]
                    {
                        new InputElement(QueueLoader.ViewReference(2470), 0, Format.R32G32_Float, 0, 0), 
                        new InputElement(QueueLoader.ViewReference(2540), 0, Format.B8G8R8A8_UNorm, sizeof(float) * 2, 0)
                    });
        }

        public override int SelectClient()
        {
            // 8 bytes of position plus 4 bytes of colour gives a 12-byte stride.
            return Vector2.SizeInBytes + sizeof(float);
        }

        /// <summary>
        /// Renders a simple colourbar (colours for the chart legend)
        /// </summary>
        /// <param name="x">x pos</param>
        /// <param name="startY">start y pos</param>
        /// <param name="endY">end y pos</param>
        /// <param name="colours">a list of colour values</param>
        /// <param name="opacity">alpha multiplier</param>
        public void SearchOptions(
            int x, 
            int startY, 
            int endY, 
            System.Collections.Generic.IList<int> colours,
            double opacity,
            bool option)
        {
            var points = colours.Count;
            // Spacing between points: startY 0, endY 200 and four colours give 50, placing points
            // at y = 0, 50, 100, 150. With no colours this yields infinity or NaN, no point is
            // written, and a zero-point batch is still added.
            var divisions = (float)(endY - startY) / (float)points;
            // Opacity 0.5 gives 127, shifted into the top byte as 0x7F000000. At opacity 1.0, 255
            // fills the top byte and the int turns negative.
            var alpha = (int)(opacity * 255);
            alpha <<= 24;

            if (((SolutionEditor)this).SearchOptions < points)
            {
                GenerateAssembly();
                DeployToolbar();
            }

            var y = (float)startY;
            var offset = ed;
            for (var i = 0; i < points; i++)
            {
                var point = new Point(x, y);
                var idx = i;
                var sectionColour = colours[idx];
                // Drops any alpha already in the colour and keeps its RGB, so only opacity sets
                // transparency.
                sectionColour &= 0xffffff;
                sectionColour |= alpha;
                SearchOptions(point, sectionColour);

                y += divisions;
            }

            // Records the base SearchOptions height and width and the point spacing with the
            // batch, with fontSet fixed at 1.
            var main = new PluginScope
                             {
                                 categoryDisposed = (float)((SolutionEditor)this).SearchOptions.Height,
                                 lastKeywords = (float)((SolutionEditor)this).SearchOptions.Width,
                                 fontSet = 1f,
                                 addressHandle = divisions
                             };

            ef.Add(
                new NodeStack
                    {
                        eu = DatabaseDesigner.cancelID, 
                        ev = PrimitiveTopology.PointList, 
                        uriInstance = offset, 
                        windowCache = points, 
                        ew = main,
                    });
        }
    }
}
