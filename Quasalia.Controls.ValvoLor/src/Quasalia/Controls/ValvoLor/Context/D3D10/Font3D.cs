using System;
using System.Linq;
using SharpDX;
using SharpDX.Direct3D9;

namespace Quasalia.Controls.ValvoLor.Context.D3D10
{
    /// <summary>
    /// Holds a Direct3D9 text font built on the shared dx9 device of Direct3D10Renderer.
    /// </summary>
    internal class Font3D : IFont3D
    {
        private Font _font;
        private string _fontName;
        private int _iSize;
       
        /// <summary>
        /// Gets the size property
        /// </summary>
        public int Size
        {
            get { return _iSize; }
        }

        /// <summary>
        /// Construct a font from given by name and size
        /// </summary>
        /// <param name="strName">Name of font for forexample "Arial" "Times New Roman"</param>
        /// <param name="iSize">Size of font</param>
        public Font3D(string strName, int iSize)
        {
            _iSize = iSize;
            _fontName = strName;
            Load();
        }

        /// <summary>
        /// Loads the font
        /// </summary>
        public void Load()
        {
            // in case this is being called more than once, release the current font
            Dispose();

            // A failed Load leaves _font null, because Dispose above cleared it, and passes the
            // error on to the caller.
            try
            {
                Device dxDevice = Direct3D10Renderer.Instance._dx9Device;
                using (System.Drawing.Font gdiFont = new System.Drawing.Font(_fontName, _iSize))
                {
                    _font = new Font(dxDevice, gdiFont);
                }

            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Returns if this font is disposed of.
        /// </summary>
        public bool Disposed
        {
            get
            {
                // True when no font is held, the state after Dispose or a failed Load.
                return ((_font == null) || _font.IsDisposed);
            }
        }

        /// <summary>
        /// Disposes of this font
        /// </summary>
        public void Dispose()
        {
            if (_font != null)
            {
                _font.Dispose();
                // Clearing the field lets Dispose run twice and lets Load build a fresh font.
                _font = null;
            }
        }

        /// <summary>
        /// Renders the text to a given position
        /// </summary>
        /// <param name="iScreenX">X screen position</param>
        /// <param name="iScreenY">Y screen position</param>
        /// <param name="text">Text to draw</param>
        /// <param name="color">Color to draw with</param>
        public void RenderText(int iScreenX, int iScreenY, string text, Color color)
        {
            // Left only affects measuring; the text is centred on the point either way.
            RenderText(iScreenX, iScreenY, text, color, FontDrawFlags.Left);
        }

        /// <summary>
        /// Renders the text to a given position.
        /// </summary>
        public void RenderText(int iScreenX, int iScreenY, string text, Color color, FontDrawFlags flags)
        {
            // Centres the text on the point: a 40 by 12 box at (100, 50) is drawn from (80, 44),
            // halves rounded down.
            Rectangle rect = _font.MeasureText(null, text, flags);
            SharpDX.ColorBGRA dxColor = new SharpDX.ColorBGRA(color.R, color.G, color.B, color.A);
            _font.DrawText(null, text, iScreenX - rect.Width / 2, iScreenY - rect.Height / 2, dxColor); 
        }

        public void RenderText(Sprite sprite, string text, Color color)
        {
            Rectangle rect = _font.MeasureText(sprite, text, FontDrawFlags.Bottom);
            SharpDX.ColorBGRA dxColor = new SharpDX.ColorBGRA(color.R, color.G, color.B, color.A);

            // Draws into the measured rectangle, with Bottom used for both measuring and drawing.
            _font.DrawText(sprite, text, rect, FontDrawFlags.Bottom, dxColor);
        }
    }
}
