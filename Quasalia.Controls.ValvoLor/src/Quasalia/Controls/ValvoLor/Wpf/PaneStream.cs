namespace Quasalia.Controls.ValvoLor.Wpf
{
    using System;
    using Quasalia.Controls.ValvoLor.Context.D3D10;
    using SharpDX;
    using SharpDX.Direct3D10;

    /// <summary>
    /// Direct3D10 implementation of <see cref="IFont3D"/> for WPF.
    /// </summary>
    internal class PaneStream : IFont3D
    {
        private Font font;
        private string faceName;
        private int size;
        private Sprite sprite;

        /// <summary>
        /// Initializes a new instance of the <see cref="PaneStream"/> class.
        /// </summary>
        /// <param name="faceName">The font face name.</param>
        /// <param name="size">The font size.</param>
        public PaneStream(string faceName, int size)
        {
            this.size = size;
            this.faceName = faceName;
            ViewReference();
        }

        /// <summary>
        /// Gets the font size.
        /// </summary>
        public int Size
        {
            get { return size; }
        }

        #region RenderText Methods

        /// <summary>
        /// Creates a font object.
        /// </summary>
        public void ViewReference()
        {
            // Releases any earlier font and sprite first, so calling this again rebuilds both
            // rather than holding two sets.
            Dispose();
            // If creation throws, font and sprite are left null and the exception is passed on.
            try
            {
                FontDescription fontDescription = new FontDescription();
                fontDescription.CharacterSet = FontCharacterSet.Default;
                fontDescription.FaceName = faceName;
                fontDescription.Quality = FontQuality.Antialiased;
                // Glyphs are half as wide as they are high, e.g. size 14 gives a height of 14 and
                // a width of 7.
                fontDescription.Width = size / 2;
                fontDescription.Height = size;
                fontDescription.Weight = FontWeight.Normal;
                fontDescription.MipLevels = 7;
                fontDescription.PitchAndFamily = FontPitchAndFamily.Default;
                // The font and the sprite are created on the same device so they can be drawn
                // together.
                Device device = StubDictionary.dy.cv;
                font = new Font(device, fontDescription);
                sprite = new Sprite(device, SpriteFlags.None);
            }
            catch (Exception)
            {
                Dispose();
                throw;
            }
        }

        /// <summary>
        /// Gets a value indicating whether the font is disposed.
        /// </summary>
        public bool Disposed
        {
            get { return font == null || font.IsDisposed; }
        }

        /// <summary>
        /// Releases unmanaged resources that are held for this font.
        /// </summary>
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

        /// <summary>
        /// Renders text at the given screen position.
        /// </summary>
        /// <param name="iScreenX">The screen X coordinate.</param>
        /// <param name="iScreenY">The screen Y coordinate.</param>
        /// <param name="text">The text to render.</param>
        /// <param name="color">The text color.</param>
        public void RenderText(int iScreenX, int iScreenY, string text, Color4 color)
        {
            // SaveState restores the device state after End, and SortTexture groups the draws by
            // texture.
            sprite.Begin(SpriteFlags.SortTexture | SpriteFlags.SaveState);
            int height = font.DrawText(sprite, text, iScreenX, iScreenY, color);
            sprite.End();
        }

        /// <summary>
        /// Renders text using the given view and projection transforms.
        /// </summary>
        /// <param name="viewTransform">The view transform.</param>
        /// <param name="projTransform">The projection transform.</param>
        /// <param name="text">The text to render.</param>
        /// <param name="color">The text color.</param>
        public void RenderText(Matrix viewTransform, Matrix projTransform, string text, Color4 color)
        {
            // Text placed by view and projection transforms is depth-sorted back to front; the
            // transforms are set after Begin.
            sprite.Begin(SpriteFlags.SortDepthBackToFront);
            sprite.ViewTransform = viewTransform;
            sprite.ProjectionTransform = projTransform;

            Rectangle rct = new Rectangle();
            
            // Measuring the empty rectangle gives one sized to the text, which DrawText then
            // centres the text within.
            rct = font.MeasureText(sprite, text, rct, FontDrawFlags.Center);
            int height = font.DrawText(sprite, text, rct, FontDrawFlags.Center, color);
            sprite.End();
        }

        #endregion
    }
}
