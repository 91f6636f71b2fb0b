/*
 * Batches sprite draws as point-list primitives: each point or destination rectangle becomes a
 * single vertex in the inherited vertex buffer, and the sprite's texture and a size reach the
 * shader through DrawingConstantsForShaders. Both methods stream their input. Once a vertex fills
 * the buffer, they record the vertices written so far as one primitive and call End and Begin to
 * start a new batch. Only Sprite2D instances are accepted, and the vertex stream must be
 * available.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using Quasalia.Controls.SciChart.Rendering.Common;
using Quasalia.Controls.ValvoLor.Engine2D.Data;
using Quasalia.Controls.ValvoLor.Engine2D.Drawables;
using Quasalia.Controls.ValvoLor.Rendering;
using SharpDX.Direct3D;
using SharpDX.Direct3D10;

namespace Quasalia.Controls.ValvoLor.Context.D3D10.RenderBuffers
{
    internal class Direct3D10SpritesRenderBuffer : Direct3D10RenderContextBuffer
    {
        public Direct3D10SpritesRenderBuffer(int iMemoryREquired, Device device, Effect effect) : base(iMemoryREquired, device, effect)
        {
        }

        /// <summary>
        /// Draws the sprite once per point, every instance sized by the sprite's own Width and
        /// Height; the texture is fetched once and shared by all batches.
        /// </summary>
        public void DrawSprites(IEnumerable<Point> points, ISprite2D sprite2D, Rect srcRect)
        {
            Sprite2D sprite = sprite2D as Sprite2D;
            if (sprite == null)
            {
                throw new ArgumentException();
            }
            if (_vertexBufferStream == null)
            {
                throw new InvalidOperationException();
            }
            ShaderResourceView shaderResourceView = sprite.GetTexture();
            DrawingConstantsForShaders drawingConstants = new DrawingConstantsForShaders
            {
                ViewportHeight = (float)ViewportSize.Height,
                ViewportWidth = (float)ViewportSize.Width,
                SpriteOrPrimitiveWidth = (float)sprite.Width,
                SpriteOrPrimitiveHeight = (float)sprite.Height
            };

            IEnumerator<Point> enumerator = points.GetEnumerator();
            while (true)
            {
                bool flush = false;
                // Each pass of the outer loop is one batch that starts at the current vertex
                // index.
                int vertextBufferOffset = _currentVertexIndex;
                int vertexCount = 0;
                while (enumerator.MoveNext())
                {
                    Point point = enumerator.Current;
                    AddVertex(point);
                    vertexCount++;
                    // Tested after the vertex is added, so the vertex that fills the buffer
                    // belongs to the batch being closed and nothing needs holding back. If that
                    // was the last point, the next pass reads nothing, adds no primitive and
                    // stops.
                    if (VertexCountRemainingInBuffer <= 0)
                    {
                        flush = true;
                        break;
                    }

                }

                if (vertexCount != 0)
                {
                    _primitives.Add(new PrimitiveInfo
                    {
                        RenderingTechniqueIndex = RenderingTechniqueIndex2D.Render_Sprites,
                        PrimitiveType = PrimitiveTopology.PointList,
                        StartVertex = vertextBufferOffset,
                        VertexCount = vertexCount,
                        DrawingConstantsForShaders = drawingConstants,
                        ShaderResourceView = shaderResourceView
                    });
                }
                if (!flush)
                {
                    break;
                }
                End();
                Begin();
            }
        }

        /// <summary>
        /// Draws the sprite once per destination rectangle: the rectangle's top-left corner is the
        /// vertex, and its width and height overwrite the sprite size in the constants.
        /// </summary>
        public void DrawSprites(IEnumerable<Rect> dstRects, ISprite2D sprite2D)
        {
            Sprite2D sprite = sprite2D as Sprite2D;
            if (sprite == null)
            {
                throw new ArgumentException();
            }
            if (_vertexBufferStream == null)
            {
                throw new InvalidOperationException();
            }
            DrawingConstantsForShaders drawingConstants = new DrawingConstantsForShaders
            {
                ViewportHeight = (float)ViewportSize.Height,
                ViewportWidth = (float)ViewportSize.Width,
                SpriteOrPrimitiveWidth = (float)sprite.Width,
                SpriteOrPrimitiveHeight = (float)sprite.Height
            };
            IEnumerator<Rect> enumerator = dstRects.GetEnumerator();
            int vertextBufferOffset = _currentVertexIndex;
            int vertexCount = 0;
            while (enumerator.MoveNext())
            {
                Rect dstRect = enumerator.Current;
                AddVertex((float)dstRect.X, (float)dstRect.Y);
                // The size is rewritten for every rectangle, so when a primitive is recorded the
                // constants hold the size of the latest rectangle added.
                drawingConstants.SpriteOrPrimitiveWidth = (float)dstRect.Width;
                drawingConstants.SpriteOrPrimitiveHeight = (float)dstRect.Height;

                vertexCount++;
                // Flushes the batch when this vertex fills the buffer.
                if (VertexCountRemainingInBuffer <= 0)
                {
                    _primitives.Add(new PrimitiveInfo
                    {
                        RenderingTechniqueIndex = RenderingTechniqueIndex2D.Render_Sprites,
                        PrimitiveType = PrimitiveTopology.PointList,
                        StartVertex = vertextBufferOffset,
                        VertexCount = vertexCount,
                        DrawingConstantsForShaders = drawingConstants,
                        ShaderResourceView = sprite.GetTexture()
                    });
                    End();
                    Begin();
                    // The new batch counts from the vertex index left after End and Begin.
                    vertextBufferOffset = _currentVertexIndex;
                    vertexCount = 0;
                }
            }

            // Rectangles left after the last flush form the final primitive; none is added when
            // the input was empty or ended exactly on a flush.
            if (vertexCount != 0)
            {
                _primitives.Add(new PrimitiveInfo
                {
                    RenderingTechniqueIndex = RenderingTechniqueIndex2D.Render_Sprites,
                    PrimitiveType = PrimitiveTopology.PointList,
                    StartVertex = vertextBufferOffset,
                    VertexCount = vertexCount,
                    DrawingConstantsForShaders = drawingConstants,
                    ShaderResourceView = sprite.GetTexture()
                });
            }
        }
    }
}
