/*
 * Draws a vertical run of pixels as one point-list primitive: one vertex per colour at a fixed x,
 * spaced evenly from yStartBottom towards yEndTop, with each colour's alpha scaled by opacity.
 * Each vertex is a 2-float position plus a 4-byte colour, 12 bytes, and the primitive's
 * SpriteOrPrimitiveHeight carries the spacing.
 */
using System.Collections.Generic;
using System.Windows;
using Quasalia.Controls.ValvoLor.Engine2D.Data;
using Quasalia.Controls.ValvoLor.Engine2D.Drawables;
using Quasalia.Controls.ValvoLor.Rendering;
using SharpDX;
using SharpDX.Direct3D;
using SharpDX.Direct3D10;
using SharpDX.DXGI;

namespace Quasalia.Controls.ValvoLor.Context.D3D10.RenderBuffers
{
    internal class Direct3D10PixelsRenderBuffer : Direct3D10RenderContextBuffer
    {
        public Direct3D10PixelsRenderBuffer(int iMemoryREquired, Device device, Effect effect) :
            base(iMemoryREquired, device, effect)
        {
        }

        public override void Initialize()
        {
            var technique = _effect.GetTechniqueByIndex(12);
            var pass = technique.GetPassByIndex(0);
            var shaderSignature = pass.Description.Signature;

            _inputLayout = new InputLayout(_device, shaderSignature, new[]
                {
                    new InputElement("POSITION", 0, Format.R32G32_Float, 0, 0),
                    new InputElement("COLOR", 0, Format.B8G8R8A8_UNorm, Vector2.SizeInBytes, 0),
                });
        }

        public override int GetVertexByteSize()
        {
            return Vector2.SizeInBytes + 4; // position, argb color
        }
 
        public void DrawPixelsVertically(int x, int yStartBottom, int yEndTop, IList<int> pixelColorsArgb, double opacity, bool yAxisIsFlipped)
        {
            int iNumPixels = pixelColorsArgb.Count;

            // Spacing between points: 0 to 100 with 50 colours gives 2. An end below the start
            // gives a negative step, and an empty list adds no vertices but still records a
            // primitive with count 0.
            float sizeY = (yEndTop - yStartBottom) / (float)iNumPixels;

            int alphaComponent = (int)(opacity * 255);
            alphaComponent <<= 24;

            // we need to flush state
            if (VertexCountRemainingInBuffer < iNumPixels)
            {
                // The capacity check comes before startVertex is read, so the recorded start
                // matches where the points are written.
                End();
                Begin();
            }

            float y = yStartBottom;

            var startVertex = _currentVertexIndex;

            for (int i = 0; i < iNumPixels; i++)
            {
                Point p1 = new Point(x, y);

                int rgb = pixelColorsArgb[i];

                rgb = MultiplyAlpha(rgb, opacity);

                AddColoredVertex(p1, rgb);

                y += sizeY;
            }

            

            DrawingConstantsForShaders visualParams = new DrawingConstantsForShaders
                {
                    ViewportHeight = (float) ViewportSize.Height,
                    ViewportWidth = (float) ViewportSize.Width,
                    SpriteOrPrimitiveWidth = 1,
                    SpriteOrPrimitiveHeight = sizeY,
                };

            _primitives.Add(new PrimitiveInfo
                {
                    RenderingTechniqueIndex = RenderingTechniqueIndex2D.Render_Pixels,
                    PrimitiveType = PrimitiveTopology.PointList,
                    StartVertex = startVertex,
                    VertexCount = iNumPixels,
                    DrawingConstantsForShaders = visualParams,
                });
        }

        /// <summary>
        /// Scales only the top (alpha) byte and keeps the low 24 colour bits unchanged: 0x80FF0000
        /// at opacity 0.5 has alpha 128, which becomes 64, and the result is 0x40FF0000. The long
        /// mask keeps the extracted alpha within 0–255 even when the int is negative.
        /// </summary>
        private static int MultiplyAlpha(int pixelColor, double opacity)
        {
            int a = (int) ((pixelColor & 0xFF000000L) >> 24);
            a = (int) (a * opacity);
            pixelColor = (pixelColor & 0xFFFFFF) | (a << 24);
            return pixelColor;
        }
    }
}
