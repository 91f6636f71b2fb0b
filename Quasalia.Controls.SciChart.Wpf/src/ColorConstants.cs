/*
 * Supplies named WPF colours as static read-only properties, each built from alpha, red, green and
 * blue bytes through Color.FromArgb whenever it is read. Nothing is cached or shared: every read
 * runs the expression body again and returns a new Color value, so a caller that changes the
 * channels of what it received leaves the table untouched. Every entry is fully opaque (alpha
 * byte.MaxValue, 255) except Transparent. Some names resolve to identical channel values, so
 * equality checks cannot tell them apart.
 */
using System.Windows.Media;

namespace Quasalia.Controls.SciChart.Wpf
{
    /// <summary>
    /// All members are static and internal, so the table is reachable only inside this assembly and
    /// an instance carries no state. Apart from Transparent at the top, entries run alphabetically
    /// by name, which makes an entry easy to find by eye and a new one easy to place.
    /// </summary>
    internal class ColorConstants
    {
        /// <summary>
        /// Alpha 0 hides the colour, but red, green and blue are all 255. A channel-by-channel
        /// interpolation toward it therefore moves those channels toward 255 while opacity falls.
        /// Halfway from Black, for example, gives roughly alpha 127 with red, green and blue near
        /// 127: a half-transparent grey rather than a fading black.
        /// </summary>
        internal static Color Transparent => Color.FromArgb(0, byte.MaxValue, byte.MaxValue, byte.MaxValue);

        /// <summary>
        /// Arguments go alpha, red, green, blue: here alpha 255, red 240, green 248 and blue 255.
        /// So byte.MaxValue in the last slot is full blue, not a second alpha.
        /// </summary>
        internal static Color AliceBlue => Color.FromArgb(byte.MaxValue, 240, 248, byte.MaxValue);

        internal static Color AntiqueWhite => Color.FromArgb(byte.MaxValue, 250, 235, 215);

        /// <summary>
        /// Red 0 with green and blue at 255; Cyan uses exactly the same bytes, so the two compare
        /// equal as Color values and either name can stand for the other.
        /// </summary>
        internal static Color Aqua => Color.FromArgb(byte.MaxValue, 0, byte.MaxValue, byte.MaxValue);

        internal static Color Aquamarine => Color.FromArgb(byte.MaxValue, 127, byte.MaxValue, 212);

        internal static Color Azure => Color.FromArgb(byte.MaxValue, 240, byte.MaxValue, byte.MaxValue);

        internal static Color Beige => Color.FromArgb(byte.MaxValue, 245, 245, 220);

        internal static Color Bisque => Color.FromArgb(byte.MaxValue, byte.MaxValue, 228, 196);

        /// <summary>
        /// The only entry with red, green and blue all 0; with alpha 255 it is fully opaque, and it
        /// differs from Transparent in every byte.
        /// </summary>
        internal static Color Black => Color.FromArgb(byte.MaxValue, 0, 0, 0);

        internal static Color BlanchedAlmond => Color.FromArgb(byte.MaxValue, byte.MaxValue, 235, 205);

        internal static Color Blue => Color.FromArgb(byte.MaxValue, 0, 0, byte.MaxValue);

        internal static Color BlueViolet => Color.FromArgb(byte.MaxValue, 138, 43, 226);

        internal static Color Brown => Color.FromArgb(byte.MaxValue, 165, 42, 42);

        internal static Color BurlyWood => Color.FromArgb(byte.MaxValue, 222, 184, 135);

        internal static Color CadetBlue => Color.FromArgb(byte.MaxValue, 95, 158, 160);

        internal static Color Chartreuse => Color.FromArgb(byte.MaxValue, 127, byte.MaxValue, 0);

        internal static Color Chocolate => Color.FromArgb(byte.MaxValue, 210, 105, 30);

        internal static Color Coral => Color.FromArgb(byte.MaxValue, byte.MaxValue, 127, 80);

        internal static Color CornflowerBlue => Color.FromArgb(byte.MaxValue, 100, 149, 237);

        internal static Color Cornsilk => Color.FromArgb(byte.MaxValue, byte.MaxValue, 248, 220);

        internal static Color Crimson => Color.FromArgb(byte.MaxValue, 220, 20, 60);

        /// <summary>
        /// Same bytes as Aqua (0, 255, 255), so this is a second name for one colour.
        /// </summary>
        internal static Color Cyan => Color.FromArgb(byte.MaxValue, 0, byte.MaxValue, byte.MaxValue);

        internal static Color DarkBlue => Color.FromArgb(byte.MaxValue, 0, 0, 139);

        internal static Color DarkCyan => Color.FromArgb(byte.MaxValue, 0, 139, 139);

        internal static Color DarkGoldenrod => Color.FromArgb(byte.MaxValue, 184, 134, 11);

        /// <summary>
        /// Channels of 169 make this lighter than Gray, whose channels are 128, despite the name.
        /// Code that picks a shade by brightness has to go by the numbers: DimGray 105 &lt; Gray
        /// 128 &lt; DarkGray 169 &lt; Silver 192 &lt; LightGray 211.
        /// </summary>
        internal static Color DarkGray => Color.FromArgb(byte.MaxValue, 169, 169, 169);

        internal static Color DarkGreen => Color.FromArgb(byte.MaxValue, 0, 100, 0);

        internal static Color DarkKhaki => Color.FromArgb(byte.MaxValue, 189, 183, 107);

        internal static Color DarkMagenta => Color.FromArgb(byte.MaxValue, 139, 0, 139);

        internal static Color DarkOliveGreen => Color.FromArgb(byte.MaxValue, 85, 107, 47);

        /// <summary>
        /// Green channel 140 against Orange's 165, with red 255 and blue 0 in both, so the only
        /// difference is a darker, redder tint.
        /// </summary>
        internal static Color DarkOrange => Color.FromArgb(byte.MaxValue, byte.MaxValue, 140, 0);

        internal static Color DarkOrchid => Color.FromArgb(byte.MaxValue, 153, 50, 204);

        internal static Color DarkRed => Color.FromArgb(byte.MaxValue, 139, 0, 0);

        internal static Color DarkSalmon => Color.FromArgb(byte.MaxValue, 233, 150, 122);

        internal static Color DarkSeaGreen => Color.FromArgb(byte.MaxValue, 143, 188, 139);

        internal static Color DarkSlateBlue => Color.FromArgb(byte.MaxValue, 72, 61, 139);

        internal static Color DarkSlateGray => Color.FromArgb(byte.MaxValue, 47, 79, 79);

        internal static Color DarkTurquoise => Color.FromArgb(byte.MaxValue, 0, 206, 209);

        internal static Color DarkViolet => Color.FromArgb(byte.MaxValue, 148, 0, 211);

        internal static Color DeepPink => Color.FromArgb(byte.MaxValue, byte.MaxValue, 20, 147);

        internal static Color DeepSkyBlue => Color.FromArgb(byte.MaxValue, 0, 191, byte.MaxValue);

        internal static Color DimGray => Color.FromArgb(byte.MaxValue, 105, 105, 105);

        internal static Color DodgerBlue => Color.FromArgb(byte.MaxValue, 30, 144, byte.MaxValue);

        internal static Color Firebrick => Color.FromArgb(byte.MaxValue, 178, 34, 34);

        internal static Color FloralWhite => Color.FromArgb(byte.MaxValue, byte.MaxValue, 250, 240);

        internal static Color ForestGreen => Color.FromArgb(byte.MaxValue, 34, 139, 34);

        /// <summary>
        /// Red and blue at 255 with green 0; Magenta has the same bytes, so the two are one colour
        /// under two names.
        /// </summary>
        internal static Color Fuchsia => Color.FromArgb(byte.MaxValue, byte.MaxValue, 0, byte.MaxValue);

        internal static Color Gainsboro => Color.FromArgb(byte.MaxValue, 220, 220, 220);

        internal static Color GhostWhite => Color.FromArgb(byte.MaxValue, 248, 248, byte.MaxValue);

        internal static Color Gold => Color.FromArgb(byte.MaxValue, byte.MaxValue, 215, 0);

        internal static Color Goldenrod => Color.FromArgb(byte.MaxValue, 218, 165, 32);

        /// <summary>
        /// Each channel is 128, about the midpoint of the 0-255 byte range, which places it between
        /// DimGray and DarkGray.
        /// </summary>
        internal static Color Gray => Color.FromArgb(byte.MaxValue, 128, 128, 128);

        /// <summary>
        /// The green channel is only 128, about half of full scale; the colour with green at 255
        /// and the other channels at 0 is Lime, not Green.
        /// </summary>
        internal static Color Green => Color.FromArgb(byte.MaxValue, 0, 128, 0);

        internal static Color GreenYellow => Color.FromArgb(byte.MaxValue, 173, byte.MaxValue, 47);

        internal static Color Honeydew => Color.FromArgb(byte.MaxValue, 240, byte.MaxValue, 240);

        internal static Color HotPink => Color.FromArgb(byte.MaxValue, byte.MaxValue, 105, 180);

        internal static Color IndianRed => Color.FromArgb(byte.MaxValue, 205, 92, 92);

        internal static Color Indigo => Color.FromArgb(byte.MaxValue, 75, 0, 130);

        /// <summary>
        /// Blue 240 with red and green at 255; LightYellow follows the same pattern with blue 224,
        /// so it is the more saturated of the two.
        /// </summary>
        internal static Color Ivory => Color.FromArgb(byte.MaxValue, byte.MaxValue, byte.MaxValue, 240);

        internal static Color Khaki => Color.FromArgb(byte.MaxValue, 240, 230, 140);

        internal static Color Lavender => Color.FromArgb(byte.MaxValue, 230, 230, 250);

        /// <summary>
        /// Alpha and red are written as the literal 255 instead of byte.MaxValue; both are the same
        /// byte, so the result matches the other opaque entries.
        /// </summary>
        internal static Color LavenderBlush => Color.FromArgb(byte.MaxValue, 255, 240, 245);

        internal static Color LawnGreen => Color.FromArgb(byte.MaxValue, 124, 252, 0);

        internal static Color LemonChiffon => Color.FromArgb(byte.MaxValue, byte.MaxValue, 250, 205);

        internal static Color LightBlue => Color.FromArgb(byte.MaxValue, 173, 216, 230);

        internal static Color LightCoral => Color.FromArgb(byte.MaxValue, 240, 128, 128);

        internal static Color LightCyan => Color.FromArgb(byte.MaxValue, 224, byte.MaxValue, byte.MaxValue);

        internal static Color LightGoldenrodYellow => Color.FromArgb(byte.MaxValue, 250, 250, 210);

        internal static Color LightGreen => Color.FromArgb(byte.MaxValue, 144, 238, 144);

        internal static Color LightGray => Color.FromArgb(byte.MaxValue, 211, 211, 211);

        internal static Color LightPink => Color.FromArgb(byte.MaxValue, byte.MaxValue, 182, 193);

        internal static Color LightSalmon => Color.FromArgb(byte.MaxValue, byte.MaxValue, 160, 122);

        internal static Color LightSeaGreen => Color.FromArgb(byte.MaxValue, 32, 178, 170);

        internal static Color LightSkyBlue => Color.FromArgb(byte.MaxValue, 135, 206, 250);

        internal static Color LightSlateGray => Color.FromArgb(byte.MaxValue, 119, 136, 153);

        internal static Color LightSteelBlue => Color.FromArgb(byte.MaxValue, 176, 196, 222);

        internal static Color LightYellow => Color.FromArgb(byte.MaxValue, byte.MaxValue, byte.MaxValue, 224);

        /// <summary>
        /// Full-intensity green (0, 255, 0); with Red (255, 0, 0) and Blue (0, 0, 255) it is one of
        /// the three single-channel primaries in the table.
        /// </summary>
        internal static Color Lime => Color.FromArgb(byte.MaxValue, 0, byte.MaxValue, 0);

        internal static Color LimeGreen => Color.FromArgb(byte.MaxValue, 50, 205, 50);

        internal static Color Linen => Color.FromArgb(byte.MaxValue, 250, 240, 230);

        /// <summary>
        /// Same bytes as Fuchsia (255, 0, 255).
        /// </summary>
        internal static Color Magenta => Color.FromArgb(byte.MaxValue, byte.MaxValue, 0, byte.MaxValue);

        internal static Color Maroon => Color.FromArgb(byte.MaxValue, 128, 0, 0);

        internal static Color MediumAquamarine => Color.FromArgb(byte.MaxValue, 102, 205, 170);

        internal static Color MediumBlue => Color.FromArgb(byte.MaxValue, 0, 0, 205);

        internal static Color MediumOrchid => Color.FromArgb(byte.MaxValue, 186, 85, 211);

        internal static Color MediumPurple => Color.FromArgb(byte.MaxValue, 147, 112, 219);

        internal static Color MediumSeaGreen => Color.FromArgb(byte.MaxValue, 60, 179, 113);

        internal static Color MediumSlateBlue => Color.FromArgb(byte.MaxValue, 123, 104, 238);

        internal static Color MediumSpringGreen => Color.FromArgb(byte.MaxValue, 0, 250, 154);

        internal static Color MediumTurquoise => Color.FromArgb(byte.MaxValue, 72, 209, 204);

        internal static Color MediumVioletRed => Color.FromArgb(byte.MaxValue, 199, 21, 133);

        internal static Color MidnightBlue => Color.FromArgb(byte.MaxValue, 25, 25, 112);

        internal static Color MintCream => Color.FromArgb(byte.MaxValue, 245, byte.MaxValue, 250);

        internal static Color MistyRose => Color.FromArgb(byte.MaxValue, byte.MaxValue, 228, 225);

        internal static Color Moccasin => Color.FromArgb(byte.MaxValue, byte.MaxValue, 228, 181);

        internal static Color NavajoWhite => Color.FromArgb(byte.MaxValue, byte.MaxValue, 222, 173);

        internal static Color Navy => Color.FromArgb(byte.MaxValue, 0, 0, 128);

        internal static Color OldLace => Color.FromArgb(byte.MaxValue, 253, 245, 230);

        internal static Color Olive => Color.FromArgb(byte.MaxValue, 128, 128, 0);

        internal static Color OliveDrab => Color.FromArgb(byte.MaxValue, 107, 142, 35);

        internal static Color Orange => Color.FromArgb(byte.MaxValue, byte.MaxValue, 165, 0);

        internal static Color OrangeRed => Color.FromArgb(byte.MaxValue, byte.MaxValue, 69, 0);

        internal static Color Orchid => Color.FromArgb(byte.MaxValue, 218, 112, 214);

        internal static Color PaleGoldenrod => Color.FromArgb(byte.MaxValue, 238, 232, 170);

        internal static Color PaleGreen => Color.FromArgb(byte.MaxValue, 152, 251, 152);

        internal static Color PaleTurquoise => Color.FromArgb(byte.MaxValue, 175, 238, 238);

        internal static Color PaleVioletRed => Color.FromArgb(byte.MaxValue, 219, 112, 147);

        internal static Color PapayaWhip => Color.FromArgb(byte.MaxValue, byte.MaxValue, 239, 213);

        internal static Color PeachPuff => Color.FromArgb(byte.MaxValue, byte.MaxValue, 218, 185);

        internal static Color Peru => Color.FromArgb(byte.MaxValue, 205, 133, 63);

        internal static Color Pink => Color.FromArgb(byte.MaxValue, byte.MaxValue, 192, 203);

        internal static Color Plum => Color.FromArgb(byte.MaxValue, 221, 160, 221);

        internal static Color PowderBlue => Color.FromArgb(byte.MaxValue, 176, 224, 230);

        internal static Color Purple => Color.FromArgb(byte.MaxValue, 128, 0, 128);

        /// <summary>
        /// Red 255 with green and blue at 0; adding Lime's channel gives Yellow (255, 255, 0), and
        /// adding Blue's gives Magenta (255, 0, 255).
        /// </summary>
        internal static Color Red => Color.FromArgb(byte.MaxValue, byte.MaxValue, 0, 0);

        internal static Color RosyBrown => Color.FromArgb(byte.MaxValue, 188, 143, 143);

        internal static Color RoyalBlue => Color.FromArgb(byte.MaxValue, 65, 105, 225);

        internal static Color SaddleBrown => Color.FromArgb(byte.MaxValue, 139, 69, 19);

        internal static Color Salmon => Color.FromArgb(byte.MaxValue, 250, 128, 114);

        internal static Color SandyBrown => Color.FromArgb(byte.MaxValue, 244, 164, 96);

        internal static Color SeaGreen => Color.FromArgb(byte.MaxValue, 46, 139, 87);

        internal static Color SeaShell => Color.FromArgb(byte.MaxValue, byte.MaxValue, 245, 238);

        internal static Color Sienna => Color.FromArgb(byte.MaxValue, 160, 82, 45);

        internal static Color Silver => Color.FromArgb(byte.MaxValue, 192, 192, 192);

        internal static Color SkyBlue => Color.FromArgb(byte.MaxValue, 135, 206, 235);

        internal static Color SlateBlue => Color.FromArgb(byte.MaxValue, 106, 90, 205);

        internal static Color SlateGray => Color.FromArgb(byte.MaxValue, 112, 128, 144);

        internal static Color Snow => Color.FromArgb(byte.MaxValue, byte.MaxValue, 250, 250);

        internal static Color SpringGreen => Color.FromArgb(byte.MaxValue, 0, byte.MaxValue, 127);

        internal static Color SteelBlue => Color.FromArgb(byte.MaxValue, 70, 130, 180);

        internal static Color Tan => Color.FromArgb(byte.MaxValue, 210, 180, 140);

        internal static Color Teal => Color.FromArgb(byte.MaxValue, 0, 128, 128);

        internal static Color Thistle => Color.FromArgb(byte.MaxValue, 216, 191, 216);

        internal static Color Tomato => Color.FromArgb(byte.MaxValue, byte.MaxValue, 99, 71);

        internal static Color Turquoise => Color.FromArgb(byte.MaxValue, 64, 224, 208);

        internal static Color Violet => Color.FromArgb(byte.MaxValue, 238, 130, 238);

        internal static Color Wheat => Color.FromArgb(byte.MaxValue, 245, 222, 179);

        /// <summary>
        /// All four bytes are 255; it differs from Transparent only in alpha, so the two share red,
        /// green and blue exactly.
        /// </summary>
        internal static Color White => Color.FromArgb(byte.MaxValue, byte.MaxValue, byte.MaxValue, byte.MaxValue);

        internal static Color WhiteSmoke => Color.FromArgb(byte.MaxValue, 245, 245, 245);

        /// <summary>
        /// Red and green at 255 with blue 0, the channel sum of Red and Lime.
        /// </summary>
        internal static Color Yellow => Color.FromArgb(byte.MaxValue, byte.MaxValue, byte.MaxValue, 0);

        /// <summary>
        /// Last entry. A new colour goes in alphabetical order among the rest, with alpha
        /// byte.MaxValue unless it is meant to be see-through.
        /// </summary>
        internal static Color YellowGreen => Color.FromArgb(byte.MaxValue, 154, 205, 50);
    }
}
