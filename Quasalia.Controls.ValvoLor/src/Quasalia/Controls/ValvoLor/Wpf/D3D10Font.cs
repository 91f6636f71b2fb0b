/*
 * Draws text through a Direct3D 10 font and sprite pair built from a face name and size. The
 * constructor creates both through CopyBuilder, which can be called again to recreate them.
 * Dispose releases both, and Disposed reports whether the font is gone. Text is drawn either at
 * screen pixel coordinates or in object space with caller-supplied view and projection matrices.
 */
using Quasalia.Controls.ValvoLor.Context.D3D10;
using SharpDX;
using SharpDX.Direct3D10;
using System;

namespace Quasalia.Controls.ValvoLor.Wpf
{
    internal class D3D10Font : IFont3D
    {
        Font font;
        private string faceName;
        private int size;
        Sprite sprite;
        public D3D10Font(string faceName, int size)
        {
            this.size = size;
            this.faceName = faceName;

            CopyBuilder();
        }

        public int Size
        {
            get
            {
                return size;
            }
        }

        /// <summary>
        /// Releases any current font and sprite, then recreates them from faceName and size. If
        /// creation throws, both fields are left null and the exception is passed on.
        /// </summary>
        public void CopyBuilder()
        {
            Dispose();
            try
            {
                FontDescription description = new FontDescription();

                description.CharacterSet = FontCharacterSet.Default;

                description.FaceName = faceName;

                description.Quality = FontQuality.Antialiased;

                // Character width is half the requested size, so size 14 gives width 7 and height
                // 14. Integer division drops the remainder for odd sizes.
                description.Width = size / 2;

                description.Height = size;

                description.Weight = FontWeight.Normal;

                description.MipLevels = 7;

                description.PitchAndFamily = FontPitchAndFamily.Default;

                Device device = PathSet.Instance.cx;

                font = new Font(device, description);
                sprite = new Sprite(device, 0);
            }
            catch (Exception)
            {
                // Releasing any partial result means a failed sprite creation leaves no live font
                // behind, and Disposed then reports true.
                Dispose();
                throw;
            }
        }

        /// <summary>
        /// Reports true when no font exists, including after Dispose has nulled it, or when the
        /// font object itself was disposed elsewhere.
        /// </summary>
        public bool Disposed
        {
            get
            {
                if (font != null)
                    return font.IsDisposed;
                else
                    return true;
            }
        }

        public void Dispose()
        {
            if (font != null)
            {
                font.Dispose();
                font = null;
            }
            if (sprite != null)
            {
                sprite.Dispose();
                sprite = null;
            }
        }

        public void RenderText(int iScreenX, int iScreenY, string text, Color4 color)
        {
            // Both RenderText overloads use font and sprite without a null check, so they need a
            // successful CopyBuilder and no Dispose since. Each call wraps one DrawText in its own
            // Begin/End pair. DoNotSaveState skips saving and restoring device state around the
            // batch.
            sprite.Begin(SpriteFlags.AlphaBlend | SpriteFlags.DoNotSaveState);
            {
                int textHeight = font.DrawText(sprite, text, iScreenX, iScreenY, color);
            }
            sprite.End();
        }

        public void RenderText(Matrix viewTransform, Matrix projTransform, string text, Color4 color)
        {
            // ObjectSpace makes the sprite use the view and projection matrices assigned on the
            // next two lines instead of screen coordinates.
            sprite.Begin(SpriteFlags.ObjectSpace);
            sprite.ViewTransform = viewTransform;
            sprite.ProjectionTransform = projTransform;
            SharpDX.Rectangle textRect = new SharpDX.Rectangle();
            // MeasureText starts from an empty rectangle and returns the text's extent. That
            // extent is then the layout box for the centred DrawText.
            textRect = font.MeasureText(sprite, text, textRect, FontDrawFlags.Center);
            int textHeight = font.DrawText(sprite, text, textRect, FontDrawFlags.Center, color);
            sprite.End();
        }
    }
}
