/*
 * Supplies a fixed palette of named WPF colours, with one static property per name. Each getter
 * builds a new Color with Color.FromArgb, whose arguments come in alpha, red, green, blue order.
 * No field or cache is kept, so reads share no state and no caller can change the palette. Every
 * entry is fully opaque except Transparent, whose alpha is 0. Color equality goes by channel
 * values, so entries with identical numbers are interchangeable to any code that compares them.
 */
using System.Windows.Media;

namespace Quasalia.Controls.SciChart.Wpf
{
    /// <summary>
    /// The class is not declared static, but it has only static members and no state, so an
    /// instance adds nothing.
    /// </summary>
    internal class BitmapSerializer
    {
        #region Transparent

        /// <summary>
        /// This is the only entry with alpha below 255. When it is blended over another colour, the
        /// result is the background, because its RGB channels are weighted by an alpha of 0.
        /// </summary>
        internal static Color Transparent
        {
            get
            {
                // The first argument is alpha. Changing it from 0 to 255 would turn this from
                // transparent into opaque white, the same value that White returns.
                return Color.FromArgb(0, 255, 255, 255);
            }
        }

        /// <summary>
        /// Blue is full at 255 while red (240) and green (248) stay close behind, giving an almost
        /// white blue tint. Azure (240,255,255) differs only in green.
        /// </summary>
        internal static Color AliceBlue
        {
            get
            {
                return Color.FromArgb(255, 240, 248, 255);
            }
        }

        /// <summary>
        /// The channels fall from red 250 to blue 215, giving a warm off-white. Linen (250,240,230)
        /// has the same red but more green and blue.
        /// </summary>
        internal static Color AntiqueWhite
        {
            get
            {
                return Color.FromArgb(255, 250, 235, 215);
            }
        }

        /// <summary>
        /// This entry returns the same ARGB value as Cyan (255, 0, 255, 255). The two
        /// compare equal with ==, so code cannot tell them apart by value. If one of them is
        /// edited, the other will no longer match it.
        /// </summary>
        internal static Color Aqua
        {
            get
            {
                return Color.FromArgb(255, 0, 255, 255);
            }
        }

        /// <summary>
        /// Compared with Aqua (0,255,255), this entry keeps green at 255, adds 127 red and lowers
        /// blue to 212.
        /// </summary>
        internal static Color Aquamarine
        {
            get
            {
                return Color.FromArgb(255, 127, 255, 212);
            }
        }

        /// <summary>
        /// LightCyan (224,255,255) has the same green and blue but 16 less red, so it is the more
        /// saturated of the two.
        /// </summary>
        internal static Color Azure
        {
            get
            {
                return Color.FromArgb(255, 240, 255, 255);
            }
        }

        /// <summary>
        /// Red and green are equal at 245 and blue is 25 lower, which leans the tint toward yellow.
        /// LightGoldenrodYellow (250,250,210) has the same shape with a 40 gap.
        /// </summary>
        internal static Color Beige
        {
            get
            {
                return Color.FromArgb(255, 245, 245, 220);
            }
        }

        /// <summary>
        /// Moccasin (255,228,181) matches this entry in red and green and differs by only 15 in
        /// blue.
        /// </summary>
        internal static Color Bisque
        {
            get
            {
                return Color.FromArgb(255, 255, 228, 196);
            }
        }

        internal static Color Black
        {
            get
            {
                // Red, green and blue are all zero here. The other entries whose three channels
                // are equal (DarkGray, Gray, DimGray, Gainsboro, LightGray,
                // Silver, WhiteSmoke, White) are greys of different lightness along
                // the same scale.
                return Color.FromArgb(255, 0, 0, 0);
            }
        }

        /// <summary>
        /// Red is 255 here, as in Bisque (255,228,196) and PapayaWhip (255,239,213), and this entry
        /// sits between those two in both green and blue.
        /// </summary>
        internal static Color BlanchedAlmond
        {
            get
            {
                return Color.FromArgb(255, 255, 235, 205);
            }
        }

        /// <summary>
        /// Only the blue channel is set. Lower blue levels with red and green at 0 give MediumBlue
        /// (205), DarkBlue (139) and Navy (128).
        /// </summary>
        internal static Color Blue
        {
            get
            {
                return Color.FromArgb(255, 0, 0, 255);
            }
        }

        /// <summary>
        /// Blue leads at 226 with red at 138 and little green. DarkViolet (148,0,211) has more red
        /// and no green at all.
        /// </summary>
        internal static Color BlueViolet
        {
            get
            {
                return Color.FromArgb(255, 138, 43, 226);
            }
        }

        /// <summary>
        /// Green and blue are equal at 42, so the hue is pure red, darkened. Firebrick (178,34,34)
        /// has the same shape with more red and less of the other two.
        /// </summary>
        internal static Color Brown
        {
            get
            {
                return Color.FromArgb(255, 165, 42, 42);
            }
        }

        /// <summary>
        /// Tan (210,180,140) is close on every channel, with the largest gap being 12 in red.
        /// </summary>
        internal static Color BurlyWood
        {
            get
            {
                return Color.FromArgb(255, 222, 184, 135);
            }
        }

        internal static Color CadetBlue
        {
            get
            {
                return Color.FromArgb(255, 95, 158, 160);
            }
        }

        /// <summary>
        /// LawnGreen (124,252,0) differs by only 3 in red and green, and neither entry has any
        /// blue.
        /// </summary>
        internal static Color Chartreuse
        {
            get
            {
                return Color.FromArgb(255, 127, 255, 0);
            }
        }

        /// <summary>
        /// Green is exactly half of red (105 of 210) and blue is low at 30.
        /// </summary>
        internal static Color Chocolate
        {
            get
            {
                return Color.FromArgb(255, 210, 105, 30);
            }
        }

        /// <summary>
        /// Tomato (255,99,71) keeps red at 255 and has 28 less green and 9 less blue.
        /// </summary>
        internal static Color Coral
        {
            get
            {
                return Color.FromArgb(255, 255, 127, 80);
            }
        }

        /// <summary>
        /// RoyalBlue (65,105,225) keeps the same channel order, blue then green then red, with
        /// every channel lower.
        /// </summary>
        internal static Color CornflowerBlue
        {
            get
            {
                return Color.FromArgb(255, 100, 149, 237);
            }
        }

        /// <summary>
        /// LemonChiffon (255,250,205) is close to this entry, with 2 more green and 15 less blue.
        /// </summary>
        internal static Color Cornsilk
        {
            get
            {
                return Color.FromArgb(255, 255, 248, 220);
            }
        }

        /// <summary>
        /// Blue is three times green (60 against 20), which tilts this red toward pink compared
        /// with Brown, where the two are equal.
        /// </summary>
        internal static Color Crimson
        {
            get
            {
                return Color.FromArgb(255, 220, 20, 60);
            }
        }

        /// <summary>
        /// This entry is a duplicate of Aqua, with the same channel values (255, 0, 255,
        /// 255). If the colour is used as a key in a dictionary or a set, both entries fall into
        /// the same slot.
        /// </summary>
        internal static Color Cyan
        {
            get
            {
                return Color.FromArgb(255, 0, 255, 255);
            }
        }

        /// <summary>
        /// The level 139 also appears in DarkRed (139,0,0), DarkCyan (0,139,139) and DarkMagenta
        /// (139,0,139). DarkGreen uses 100 instead.
        /// </summary>
        internal static Color DarkBlue
        {
            get
            {
                return Color.FromArgb(255, 0, 0, 139);
            }
        }

        internal static Color DarkCyan
        {
            get
            {
                // Teal (0,128,128) has the same shape at 128, so it is slightly darker.
                return Color.FromArgb(255, 0, 139, 139);
            }
        }

        /// <summary>
        /// Goldenrod (218,165,32) is higher on every channel, so this entry is the darker of the
        /// two.
        /// </summary>
        internal static Color DarkGoldenrod
        {
            get
            {
                return Color.FromArgb(255, 184, 134, 11);
            }
        }

        /// <summary>
        /// The three channels are equal at 169, so this is a neutral grey. Gray uses 128 on
        /// every channel and is therefore darker than this entry.
        /// </summary>
        internal static Color DarkGray
        {
            get
            {
                return Color.FromArgb(255, 169, 169, 169);
            }
        }

        /// <summary>
        /// Green (0,128,0) and Lime (0,255,0) are brighter entries with this same pure-green shape.
        /// </summary>
        internal static Color DarkGreen
        {
            get
            {
                return Color.FromArgb(255, 0, 100, 0);
            }
        }

        /// <summary>
        /// Khaki (240,230,140) is higher on every channel.
        /// </summary>
        internal static Color DarkKhaki
        {
            get
            {
                return Color.FromArgb(255, 189, 183, 107);
            }
        }

        internal static Color DarkMagenta
        {
            get
            {
                // Purple (128,0,128) has the same shape at the lower level of 128.
                return Color.FromArgb(255, 139, 0, 139);
            }
        }

        /// <summary>
        /// OliveDrab (107,142,35) has more red and green but less blue, so the two are not a simple
        /// lighter and darker pair.
        /// </summary>
        internal static Color DarkOliveGreen
        {
            get
            {
                return Color.FromArgb(255, 85, 107, 47);
            }
        }

        /// <summary>
        /// Among entries with red 255 and blue 0, green alone sets the hue: Red 0, OrangeRed 69,
        /// DarkOrange 140, Orange 165, Gold 215 and Yellow 255.
        /// </summary>
        internal static Color DarkOrange
        {
            get
            {
                return Color.FromArgb(255, 255, 140, 0);
            }
        }

        /// <summary>
        /// MediumOrchid (186,85,211) keeps blue highest and green lowest while raising red and
        /// green. Orchid (218,112,214) goes further, and its red passes its blue.
        /// </summary>
        internal static Color DarkOrchid
        {
            get
            {
                return Color.FromArgb(255, 153, 50, 204);
            }
        }

        internal static Color DarkRed
        {
            get
            {
                // Maroon (128,0,0) has the same shape at 128, so it is slightly darker.
                return Color.FromArgb(255, 139, 0, 0);
            }
        }

        /// <summary>
        /// LightSalmon (255,160,122) shares this blue of 122 and has more red and green. Salmon
        /// (250,128,114) has more red but less green and blue, so the three entries do not line up
        /// by lightness.
        /// </summary>
        internal static Color DarkSalmon
        {
            get
            {
                return Color.FromArgb(255, 233, 150, 122);
            }
        }

        /// <summary>
        /// Red and blue are within 4 of each other, which gives a soft green. SeaGreen (46,139,87)
        /// and MediumSeaGreen (60,179,113) are far more saturated.
        /// </summary>
        internal static Color DarkSeaGreen
        {
            get
            {
                return Color.FromArgb(255, 143, 188, 139);
            }
        }

        /// <summary>
        /// SlateBlue (106,90,205) and then MediumSlateBlue (123,104,238) rise on all three channels
        /// in that order.
        /// </summary>
        internal static Color DarkSlateBlue
        {
            get
            {
                return Color.FromArgb(255, 72, 61, 139);
            }
        }

        /// <summary>
        /// Green and blue are equal here, so this is a dark cyan and not a neutral grey. SlateGray
        /// (112,128,144) and LightSlateGray (119,136,153) also have unequal channels.
        /// </summary>
        internal static Color DarkSlateGray
        {
            get
            {
                return Color.FromArgb(255, 47, 79, 79);
            }
        }

        /// <summary>
        /// Turquoise (64,224,208) and MediumTurquoise (72,209,204) both add red, and unlike this
        /// entry they have green above blue.
        /// </summary>
        internal static Color DarkTurquoise
        {
            get
            {
                return Color.FromArgb(255, 0, 206, 209);
            }
        }

        internal static Color DarkViolet
        {
            get
            {
                return Color.FromArgb(255, 148, 0, 211);
            }
        }

        /// <summary>
        /// HotPink (255,105,180) keeps red at 255 and raises green and blue. Pink (255,192,203) and
        /// LightPink (255,182,193) go further toward white.
        /// </summary>
        internal static Color DeepPink
        {
            get
            {
                return Color.FromArgb(255, 255, 20, 147);
            }
        }

        /// <summary>
        /// SkyBlue (135,206,235) and LightSkyBlue (135,206,250) share red 135 and green 206 and
        /// differ only by 15 in blue.
        /// </summary>
        internal static Color DeepSkyBlue
        {
            get
            {
                return Color.FromArgb(255, 0, 191, 255);
            }
        }

        /// <summary>
        /// All channels are 105, which makes this grey darker than Gray (128) and DarkGray
        /// (169).
        /// </summary>
        internal static Color DimGray
        {
            get
            {
                return Color.FromArgb(255, 105, 105, 105);
            }
        }

        /// <summary>
        /// This entry, DeepSkyBlue and Blue all have blue at 255, and of the three only this one
        /// has any red (30).
        /// </summary>
        internal static Color DodgerBlue
        {
            get
            {
                return Color.FromArgb(255, 30, 144, 255);
            }
        }

        internal static Color Firebrick
        {
            get
            {
                return Color.FromArgb(255, 178, 34, 34);
            }
        }

        /// <summary>
        /// Snow (255,250,250) has the same red and green and 10 more blue.
        /// </summary>
        internal static Color FloralWhite
        {
            get
            {
                return Color.FromArgb(255, 255, 250, 240);
            }
        }

        /// <summary>
        /// Red equals blue at 34, so the hue is pure green. LimeGreen (50,205,50) follows the same
        /// rule at a higher level.
        /// </summary>
        internal static Color ForestGreen
        {
            get
            {
                return Color.FromArgb(255, 34, 139, 34);
            }
        }

        /// <summary>
        /// This entry returns the same ARGB value as Magenta (255, 255, 0, 255). A
        /// comparison by value treats the two as one colour.
        /// </summary>
        internal static Color Fuchsia
        {
            get
            {
                return Color.FromArgb(255, 255, 0, 255);
            }
        }

        /// <summary>
        /// All channels are 220. Only WhiteSmoke (245) and White (255) are lighter among
        /// the neutral greys.
        /// </summary>
        internal static Color Gainsboro
        {
            get
            {
                return Color.FromArgb(255, 220, 220, 220);
            }
        }

        /// <summary>
        /// Red and green are equal and blue is 7 higher, a faint blue tint. Lavender (230,230,250)
        /// has the same shape with a 20 gap.
        /// </summary>
        internal static Color GhostWhite
        {
            get
            {
                return Color.FromArgb(255, 248, 248, 255);
            }
        }

        internal static Color Gold
        {
            get
            {
                return Color.FromArgb(255, 255, 215, 0);
            }
        }

        internal static Color Goldenrod
        {
            get
            {
                return Color.FromArgb(255, 218, 165, 32);
            }
        }

        /// <summary>
        /// The level 128 is also used by Green, Maroon, Navy, Olive, Purple and Teal, which set one
        /// or two channels to 128 and the rest to 0.
        /// </summary>
        internal static Color Gray
        {
            get
            {
                return Color.FromArgb(255, 128, 128, 128);
            }
        }

        /// <summary>
        /// Green is only 128 here. The full-intensity green is Lime (0,255,0), so code that expects
        /// Green to be the brightest pure green gets a darker colour.
        /// </summary>
        internal static Color Green
        {
            get
            {
                return Color.FromArgb(255, 0, 128, 0);
            }
        }

        /// <summary>
        /// Chartreuse (127,255,0) and LawnGreen (124,252,0) have less red and no blue.
        /// </summary>
        internal static Color GreenYellow
        {
            get
            {
                return Color.FromArgb(255, 173, 255, 47);
            }
        }

        /// <summary>
        /// Red equals blue at 240 with green full, a faint green tint. MintCream (245,255,250) is
        /// close but tilts toward blue.
        /// </summary>
        internal static Color Honeydew
        {
            get
            {
                return Color.FromArgb(255, 240, 255, 240);
            }
        }

        internal static Color HotPink
        {
            get
            {
                return Color.FromArgb(255, 255, 105, 180);
            }
        }

        /// <summary>
        /// LightCoral (240,128,128) keeps green equal to blue, at a lighter level.
        /// </summary>
        internal static Color IndianRed
        {
            get
            {
                return Color.FromArgb(255, 205, 92, 92);
            }
        }

        /// <summary>
        /// Green is 0 as in Purple (128,0,128), but here blue is higher than red, which moves the
        /// hue toward blue.
        /// </summary>
        internal static Color Indigo
        {
            get
            {
                return Color.FromArgb(255, 75, 0, 130);
            }
        }

        /// <summary>
        /// LightYellow (255,255,224) has the same red and green with 16 less blue, so it is the
        /// more saturated of the two.
        /// </summary>
        internal static Color Ivory
        {
            get
            {
                return Color.FromArgb(255, 255, 255, 240);
            }
        }

        /// <summary>
        /// PaleGoldenrod (238,232,170) differs by 2 in red and green and by 30 in blue.
        /// </summary>
        internal static Color Khaki
        {
            get
            {
                return Color.FromArgb(255, 240, 230, 140);
            }
        }

        internal static Color Lavender
        {
            get
            {
                return Color.FromArgb(255, 230, 230, 250);
            }
        }

        /// <summary>
        /// Blue is 5 above green, a faint pink tint. MistyRose (255,228,225) has green above blue
        /// instead.
        /// </summary>
        internal static Color LavenderBlush
        {
            get
            {
                return Color.FromArgb(255, 255, 240, 245);
            }
        }

        internal static Color LawnGreen
        {
            get
            {
                return Color.FromArgb(255, 124, 252, 0);
            }
        }

        internal static Color LemonChiffon
        {
            get
            {
                return Color.FromArgb(255, 255, 250, 205);
            }
        }

        /// <summary>
        /// PowderBlue (176,224,230) has the same blue and differs by 3 in red and 8 in green.
        /// </summary>
        internal static Color LightBlue
        {
            get
            {
                return Color.FromArgb(255, 173, 216, 230);
            }
        }

        internal static Color LightCoral
        {
            get
            {
                return Color.FromArgb(255, 240, 128, 128);
            }
        }

        internal static Color LightCyan
        {
            get
            {
                return Color.FromArgb(255, 224, 255, 255);
            }
        }

        internal static Color LightGoldenrodYellow
        {
            get
            {
                return Color.FromArgb(255, 250, 250, 210);
            }
        }

        /// <summary>
        /// PaleGreen (152,251,152) has the same shape, with red equal to blue, and is a little
        /// lighter.
        /// </summary>
        internal static Color LightGreen
        {
            get
            {
                return Color.FromArgb(255, 144, 238, 144);
            }
        }

        /// <summary>
        /// All channels are 211. This entry sits between DarkGray (169) and Gainsboro (220) in
        /// lightness.
        /// </summary>
        internal static Color LightGray
        {
            get
            {
                return Color.FromArgb(255, 211, 211, 211);
            }
        }

        internal static Color LightPink
        {
            get
            {
                return Color.FromArgb(255, 255, 182, 193);
            }
        }

        internal static Color LightSalmon
        {
            get
            {
                return Color.FromArgb(255, 255, 160, 122);
            }
        }

        /// <summary>
        /// Green and blue are within 8 of each other, which places this nearer to cyan than
        /// SeaGreen (46,139,87).
        /// </summary>
        internal static Color LightSeaGreen
        {
            get
            {
                return Color.FromArgb(255, 32, 178, 170);
            }
        }

        internal static Color LightSkyBlue
        {
            get
            {
                return Color.FromArgb(255, 135, 206, 250);
            }
        }

        internal static Color LightSlateGray
        {
            get
            {
                return Color.FromArgb(255, 119, 136, 153);
            }
        }

        /// <summary>
        /// SteelBlue (70,130,180) keeps the same channel order with every channel lower.
        /// </summary>
        internal static Color LightSteelBlue
        {
            get
            {
                return Color.FromArgb(255, 176, 196, 222);
            }
        }

        internal static Color LightYellow
        {
            get
            {
                return Color.FromArgb(255, 255, 255, 224);
            }
        }

        /// <summary>
        /// This is the full-intensity green, with only the green channel at 255, the same shape as
        /// Red and Blue.
        /// </summary>
        internal static Color Lime
        {
            get
            {
                return Color.FromArgb(255, 0, 255, 0);
            }
        }

        internal static Color LimeGreen
        {
            get
            {
                return Color.FromArgb(255, 50, 205, 50);
            }
        }

        internal static Color Linen
        {
            get
            {
                return Color.FromArgb(255, 250, 240, 230);
            }
        }

        /// <summary>
        /// This is a duplicate of Fuchsia (255, 255, 0, 255). If this entry is changed,
        /// the other is not affected, because each getter builds its own value.
        /// </summary>
        internal static Color Magenta
        {
            get
            {
                return Color.FromArgb(255, 255, 0, 255);
            }
        }

        internal static Color Maroon
        {
            get
            {
                return Color.FromArgb(255, 128, 0, 0);
            }
        }

        /// <summary>
        /// Aquamarine (127,255,212) is higher on every channel.
        /// </summary>
        internal static Color MediumAquamarine
        {
            get
            {
                return Color.FromArgb(255, 102, 205, 170);
            }
        }

        internal static Color MediumBlue
        {
            get
            {
                return Color.FromArgb(255, 0, 0, 205);
            }
        }

        internal static Color MediumOrchid
        {
            get
            {
                return Color.FromArgb(255, 186, 85, 211);
            }
        }

        /// <summary>
        /// Blue leads, as in BlueViolet (138,43,226), but green is far higher here, so the colour
        /// is paler.
        /// </summary>
        internal static Color MediumPurple
        {
            get
            {
                return Color.FromArgb(255, 147, 112, 219);
            }
        }

        internal static Color MediumSeaGreen
        {
            get
            {
                return Color.FromArgb(255, 60, 179, 113);
            }
        }

        internal static Color MediumSlateBlue
        {
            get
            {
                return Color.FromArgb(255, 123, 104, 238);
            }
        }

        /// <summary>
        /// SpringGreen (0,255,127) has 5 more green and 27 less blue.
        /// </summary>
        internal static Color MediumSpringGreen
        {
            get
            {
                return Color.FromArgb(255, 0, 250, 154);
            }
        }

        internal static Color MediumTurquoise
        {
            get
            {
                return Color.FromArgb(255, 72, 209, 204);
            }
        }

        /// <summary>
        /// PaleVioletRed (219,112,147) is higher on every channel, so it is the lighter of the two.
        /// </summary>
        internal static Color MediumVioletRed
        {
            get
            {
                return Color.FromArgb(255, 199, 21, 133);
            }
        }

        /// <summary>
        /// Red equals green at 25, so the hue is pure blue. Unlike Navy (0,0,128), this entry mixes
        /// some red and green into a lower blue.
        /// </summary>
        internal static Color MidnightBlue
        {
            get
            {
                return Color.FromArgb(255, 25, 25, 112);
            }
        }

        internal static Color MintCream
        {
            get
            {
                return Color.FromArgb(255, 245, 255, 250);
            }
        }

        internal static Color MistyRose
        {
            get
            {
                return Color.FromArgb(255, 255, 228, 225);
            }
        }

        internal static Color Moccasin
        {
            get
            {
                return Color.FromArgb(255, 255, 228, 181);
            }
        }

        /// <summary>
        /// Wheat (245,222,179) has the same green, 10 less red and 6 more blue.
        /// </summary>
        internal static Color NavajoWhite
        {
            get
            {
                return Color.FromArgb(255, 255, 222, 173);
            }
        }

        internal static Color Navy
        {
            get
            {
                return Color.FromArgb(255, 0, 0, 128);
            }
        }

        /// <summary>
        /// Linen (250,240,230) has the same blue of 230 and is slightly lower in red and green.
        /// </summary>
        internal static Color OldLace
        {
            get
            {
                return Color.FromArgb(255, 253, 245, 230);
            }
        }

        internal static Color Olive
        {
            get
            {
                return Color.FromArgb(255, 128, 128, 0);
            }
        }

        internal static Color OliveDrab
        {
            get
            {
                return Color.FromArgb(255, 107, 142, 35);
            }
        }

        internal static Color Orange
        {
            get
            {
                return Color.FromArgb(255, 255, 165, 0);
            }
        }

        internal static Color OrangeRed
        {
            get
            {
                return Color.FromArgb(255, 255, 69, 0);
            }
        }

        internal static Color Orchid
        {
            get
            {
                return Color.FromArgb(255, 218, 112, 214);
            }
        }

        internal static Color PaleGoldenrod
        {
            get
            {
                return Color.FromArgb(255, 238, 232, 170);
            }
        }

        internal static Color PaleGreen
        {
            get
            {
                return Color.FromArgb(255, 152, 251, 152);
            }
        }

        /// <summary>
        /// Green equals blue, which is the shape of Aqua (0,255,255), moved toward white by a red
        /// of 175.
        /// </summary>
        internal static Color PaleTurquoise
        {
            get
            {
                return Color.FromArgb(255, 175, 238, 238);
            }
        }

        internal static Color PaleVioletRed
        {
            get
            {
                return Color.FromArgb(255, 219, 112, 147);
            }
        }

        internal static Color PapayaWhip
        {
            get
            {
                return Color.FromArgb(255, 255, 239, 213);
            }
        }

        /// <summary>
        /// NavajoWhite (255,222,173) is close to this entry, with 4 more green and 12 less blue.
        /// </summary>
        internal static Color PeachPuff
        {
            get
            {
                return Color.FromArgb(255, 255, 218, 185);
            }
        }

        /// <summary>
        /// SandyBrown (244,164,96) is higher on every channel. Chocolate (210,105,30) has more red
        /// but less green and blue.
        /// </summary>
        internal static Color Peru
        {
            get
            {
                return Color.FromArgb(255, 205, 133, 63);
            }
        }

        internal static Color Pink
        {
            get
            {
                return Color.FromArgb(255, 255, 192, 203);
            }
        }

        /// <summary>
        /// Red equals blue, so the hue is magenta. Violet (238,130,238) and Thistle (216,191,216)
        /// have the same shape at other levels.
        /// </summary>
        internal static Color Plum
        {
            get
            {
                return Color.FromArgb(255, 221, 160, 221);
            }
        }

        internal static Color PowderBlue
        {
            get
            {
                return Color.FromArgb(255, 176, 224, 230);
            }
        }

        internal static Color Purple
        {
            get
            {
                return Color.FromArgb(255, 128, 0, 128);
            }
        }

        /// <summary>
        /// Red, Lime and Blue are the three entries that have one channel at 255 and the other two
        /// at 0.
        /// </summary>
        internal static Color Red
        {
            get
            {
                return Color.FromArgb(255, 255, 0, 0);
            }
        }

        /// <summary>
        /// Green equals blue, so the hue is red, muted by the high green and blue values.
        /// </summary>
        internal static Color RosyBrown
        {
            get
            {
                return Color.FromArgb(255, 188, 143, 143);
            }
        }

        internal static Color RoyalBlue
        {
            get
            {
                return Color.FromArgb(255, 65, 105, 225);
            }
        }

        internal static Color SaddleBrown
        {
            get
            {
                return Color.FromArgb(255, 139, 69, 19);
            }
        }

        internal static Color Salmon
        {
            get
            {
                return Color.FromArgb(255, 250, 128, 114);
            }
        }

        internal static Color SandyBrown
        {
            get
            {
                return Color.FromArgb(255, 244, 164, 96);
            }
        }

        internal static Color SeaGreen
        {
            get
            {
                return Color.FromArgb(255, 46, 139, 87);
            }
        }

        /// <summary>
        /// Blue is 7 below green, a faint warm tint. Snow (255,250,250) has green and blue equal
        /// instead.
        /// </summary>
        internal static Color SeaShell
        {
            get
            {
                return Color.FromArgb(255, 255, 245, 238);
            }
        }

        /// <summary>
        /// Every channel lies between SaddleBrown (139,69,19) and Peru (205,133,63).
        /// </summary>
        internal static Color Sienna
        {
            get
            {
                return Color.FromArgb(255, 160, 82, 45);
            }
        }

        /// <summary>
        /// All channels are 192. This entry sits between DarkGray (169) and LightGray (211).
        /// </summary>
        internal static Color Silver
        {
            get
            {
                return Color.FromArgb(255, 192, 192, 192);
            }
        }

        internal static Color SkyBlue
        {
            get
            {
                return Color.FromArgb(255, 135, 206, 235);
            }
        }

        internal static Color SlateBlue
        {
            get
            {
                return Color.FromArgb(255, 106, 90, 205);
            }
        }

        internal static Color SlateGray
        {
            get
            {
                return Color.FromArgb(255, 112, 128, 144);
            }
        }

        internal static Color Snow
        {
            get
            {
                return Color.FromArgb(255, 255, 250, 250);
            }
        }

        internal static Color SpringGreen
        {
            get
            {
                return Color.FromArgb(255, 0, 255, 127);
            }
        }

        internal static Color SteelBlue
        {
            get
            {
                return Color.FromArgb(255, 70, 130, 180);
            }
        }

        internal static Color Tan
        {
            get
            {
                return Color.FromArgb(255, 210, 180, 140);
            }
        }

        internal static Color Teal
        {
            get
            {
                return Color.FromArgb(255, 0, 128, 128);
            }
        }

        internal static Color Thistle
        {
            get
            {
                return Color.FromArgb(255, 216, 191, 216);
            }
        }

        internal static Color Tomato
        {
            get
            {
                return Color.FromArgb(255, 255, 99, 71);
            }
        }

        internal static Color Turquoise
        {
            get
            {
                return Color.FromArgb(255, 64, 224, 208);
            }
        }

        internal static Color Violet
        {
            get
            {
                return Color.FromArgb(255, 238, 130, 238);
            }
        }

        internal static Color Wheat
        {
            get
            {
                return Color.FromArgb(255, 245, 222, 179);
            }
        }

        /// <summary>
        /// Every channel, including alpha, is 255, so this is opaque white. It differs from
        /// Transparent only in its alpha channel.
        /// </summary>
        internal static Color White
        {
            get
            {
                return Color.FromArgb(255, 255, 255, 255);
            }
        }

        /// <summary>
        /// All channels are 245. Among the neutral greys, only White at 255 is lighter.
        /// </summary>
        internal static Color WhiteSmoke
        {
            get
            {
                return Color.FromArgb(255, 245, 245, 245);
            }
        }

        /// <summary>
        /// Red and green are both 255 with no blue. Aqua and Fuchsia are the other two entries that
        /// set a pair of channels to 255 and leave the third at 0.
        /// </summary>
        internal static Color Yellow
        {
            get
            {
                return Color.FromArgb(255, 255, 255, 0);
            }
        }

        /// <summary>
        /// OliveDrab (107,142,35) is a darker colour with nearly the same ratios: red is about 0.75
        /// of green in both.
        /// </summary>
        internal static Color YellowGreen
        {
            get
            {
                return Color.FromArgb(255, 154, 205, 50);
            }
        }

        #endregion
    }
}
