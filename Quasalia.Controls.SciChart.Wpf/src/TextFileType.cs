/*
 * Supplies WPF brushes to code in the same assembly by wrapping Color values held on
 * BitmapSerializer, one property per named entry. Every getter follows one pattern: it reads a
 * single BitmapSerializer member when called and passes it to a new SolidColorBrush, so nothing is
 * cached and no state is shared between calls. Each caller owns the unfrozen brush it receives and
 * may change or freeze it without affecting any other caller. BitmapSerializer is the only
 * dependency and the only place where the colors themselves are set, and the properties may be
 * read in any order.
 */
namespace Quasalia.Controls.SciChart.Wpf
{
    using System.Windows;
    using System.Windows.Media;

    /// <summary>
    /// Static holder with no fields and no constructor of its own, so it keeps no state between
    /// reads. Being internal, it is visible only inside its own assembly. Adding an entry means
    /// adding a getter of the same shape, and that compiles only if BitmapSerializer exposes a
    /// member of the same name that converts to a Color.
    /// </summary>
    internal static class TextFileType
    {
        #region Properties

        /// <summary>
        /// Wraps whatever Color BitmapSerializer.Transparent holds, and the getter neither checks
        /// nor adjusts its alpha, so how see-through the brush is depends entirely on that value.
        /// The result is always a real brush object and never null, so assigning it is not the same
        /// as clearing a brush property to null for any code that tests for a missing brush.
        /// </summary>
        internal static Brush Transparent
        {
            get
            {
                // SolidColorBrush offers only a parameterless constructor and one that takes a
                // Color, so the BitmapSerializer member is consumed as a Color. Color is a struct,
                // so the value is copied into the brush at this point, and a later change to the
                // source member does not reach brushes already handed out.
                return new SolidColorBrush(BitmapSerializer.Transparent);
            }
        }

        /// <summary>
        /// Every read runs the constructor again, so two reads of AliceBlue return two distinct
        /// objects and ReferenceEquals on them returns false. Code that needs one shared instance,
        /// for example to compare brushes by identity later, should read the property once and keep
        /// that reference.
        /// </summary>
        internal static Brush AliceBlue
        {
            get
            {
                return new SolidColorBrush(BitmapSerializer.AliceBlue);
            }
        }

        internal static Brush AntiqueWhite
        {
            get
            {
                return new SolidColorBrush(BitmapSerializer.AntiqueWhite);
            }
        }

        /// <summary>
        /// Reading the property allocates a new object each time. A render loop that reads Aqua
        /// once per point for 10,000 points creates 10,000 brushes where one would do, so hot paths
        /// should read once outside the loop and reuse the local.
        /// </summary>
        internal static Brush Aqua
        {
            get
            {
                return new SolidColorBrush(BitmapSerializer.Aqua);
            }
        }

        internal static Brush Aquamarine
        {
            get
            {
                return new SolidColorBrush(BitmapSerializer.Aquamarine);
            }
        }

        internal static Brush Azure
        {
            get
            {
                return new SolidColorBrush(BitmapSerializer.Azure);
            }
        }

        internal static Brush Beige
        {
            get
            {
                return new SolidColorBrush(BitmapSerializer.Beige);
            }
        }

        internal static Brush Bisque
        {
            get
            {
                return new SolidColorBrush(BitmapSerializer.Bisque);
            }
        }

        /// <summary>
        /// A brush built with only a Color keeps the default Opacity of 1.0, so any transparency
        /// comes from the Color's alpha alone. For example, an alpha of 255 with the default
        /// opacity draws fully opaque, and nothing in this getter lowers either value.
        /// </summary>
        internal static Brush Black
        {
            get
            {
                return new SolidColorBrush(BitmapSerializer.Black);
            }
        }

        internal static Brush BlanchedAlmond
        {
            get
            {
                return new SolidColorBrush(BitmapSerializer.BlanchedAlmond);
            }
        }
        /// <summary>
        /// The returned brush is unfrozen and belongs only to the caller. Setting its Color or
        /// Opacity changes that one object and leaves the brushes that other callers received from
        /// Blue untouched, because each of them got a separate instance.
        /// </summary>
        internal static Brush Blue
        {
            get
            {
                return new SolidColorBrush(BitmapSerializer.Blue);
            }
        }

        internal static Brush BlueViolet
        {
            get
            {
                return new SolidColorBrush(BitmapSerializer.BlueViolet);
            }
        }

        internal static Brush Brown
        {
            get
            {
                return new SolidColorBrush(BitmapSerializer.Brown);
            }
        }

        internal static Brush BurlyWood
        {
            get
            {
                return new SolidColorBrush(BitmapSerializer.BurlyWood);
            }
        }

        /// <summary>
        /// SolidColorBrush is a Freezable. A caller that never intends to modify the brush can call
        /// Freeze on it, after which IsFrozen is true and WPF can share it more cheaply. The getter
        /// never freezes anything itself, so that choice stays with the caller.
        /// </summary>
        internal static Brush CadetBlue
        {
            get
            {
                return new SolidColorBrush(BitmapSerializer.CadetBlue);
            }
        }

        internal static Brush Chartreuse
        {
            get
            {
                return new SolidColorBrush(BitmapSerializer.Chartreuse);
            }
        }

        internal static Brush Chocolate
        {
            get
            {
                return new SolidColorBrush(BitmapSerializer.Chocolate);
            }
        }

        internal static Brush Coral
        {
            get
            {
                return new SolidColorBrush(BitmapSerializer.Coral);
            }
        }

        internal static Brush CornflowerBlue
        {
            get
            {
                return new SolidColorBrush(BitmapSerializer.CornflowerBlue);
            }
        }

        internal static Brush Cornsilk
        {
            get
            {
                return new SolidColorBrush(BitmapSerializer.Cornsilk);
            }
        }

        internal static Brush Crimson
        {
            get
            {
                return new SolidColorBrush(BitmapSerializer.Crimson);
            }
        }

        /// <summary>
        /// Once a caller has frozen the brush it got from Cyan, any attempt to set its Color or
        /// Opacity throws InvalidOperationException. A caller that needs an editable variant must
        /// read the property again or clone the frozen brush, since freezing cannot be undone.
        /// </summary>
        internal static Brush Cyan
        {
            get
            {
                return new SolidColorBrush(BitmapSerializer.Cyan);
            }
        }

        internal static Brush DarkBlue
        {
            get
            {
                return new SolidColorBrush(BitmapSerializer.DarkBlue);
            }
        }

        internal static Brush DarkCyan
        {
            get
            {
                return new SolidColorBrush(BitmapSerializer.DarkCyan);
            }
        }
        internal static Brush DarkGoldenrod
        {
            get
            {
                return new SolidColorBrush(BitmapSerializer.DarkGoldenrod);
            }
        }

        /// <summary>
        /// An unfrozen brush is tied to the thread that created it. If DarkGray is read on a worker
        /// thread and the brush is then used by a UI element on the dispatcher thread, WPF throws
        /// InvalidOperationException. The brush must be created on the thread that uses it, or
        /// frozen before it is handed across.
        /// </summary>
        internal static Brush DarkGray
        {
            get
            {
                return new SolidColorBrush(BitmapSerializer.DarkGray);
            }
        }

        internal static Brush DarkGreen
        {
            get
            {
                return new SolidColorBrush(BitmapSerializer.DarkGreen);
            }
        }

        internal static Brush DarkKhaki
        {
            get
            {
                return new SolidColorBrush(BitmapSerializer.DarkKhaki);
            }
        }

        internal static Brush DarkMagenta
        {
            get
            {
                return new SolidColorBrush(BitmapSerializer.DarkMagenta);
            }
        }

        internal static Brush DarkOliveGreen
        {
            get
            {
                return new SolidColorBrush(BitmapSerializer.DarkOliveGreen);
            }
        }

        internal static Brush DarkOrange
        {
            get
            {
                return new SolidColorBrush(BitmapSerializer.DarkOrange);
            }
        }

        internal static Brush DarkOrchid
        {
            get
            {
                return new SolidColorBrush(BitmapSerializer.DarkOrchid);
            }
        }

        /// <summary>
        /// SolidColorBrush is not IDisposable, so brushes returned here need no cleanup. The
        /// garbage collector reclaims each one once no element or local still references it, and
        /// callers that drop the result right away leave nothing behind.
        /// </summary>
        internal static Brush DarkRed
        {
            get
            {
                return new SolidColorBrush(BitmapSerializer.DarkRed);
            }
        }

        internal static Brush DarkSalmon
        {
            get
            {
                return new SolidColorBrush(BitmapSerializer.DarkSalmon);
            }
        }

        internal static Brush DarkSeaGreen
        {
            get
            {
                return new SolidColorBrush(BitmapSerializer.DarkSeaGreen);
            }
        }

        internal static Brush DarkSlateBlue
        {
            get
            {
                return new SolidColorBrush(BitmapSerializer.DarkSlateBlue);
            }
        }

        internal static Brush DarkSlateGray
        {
            get
            {
                return new SolidColorBrush(BitmapSerializer.DarkSlateGray);
            }
        }

        internal static Brush DarkTurquoise
        {
            get
            {
                return new SolidColorBrush(BitmapSerializer.DarkTurquoise);
            }
        }

        internal static Brush DarkViolet
        {
            get
            {
                return new SolidColorBrush(BitmapSerializer.DarkViolet);
            }
        }

        /// <summary>
        /// Because each read yields a new object, assigning DeepPink to the same dependency
        /// property twice installs two different brushes. The second assignment replaces the first
        /// instead of being a no-op on an identical instance, and anything listening for that
        /// property's changes sees the replacement.
        /// </summary>
        internal static Brush DeepPink
        {
            get
            {
                return new SolidColorBrush(BitmapSerializer.DeepPink);
            }
        }

        internal static Brush DeepSkyBlue
        {
            get
            {
                return new SolidColorBrush(BitmapSerializer.DeepSkyBlue);
            }
        }

        internal static Brush DimGray
        {
            get
            {
                return new SolidColorBrush(BitmapSerializer.DimGray);
            }
        }

        internal static Brush DodgerBlue
        {
            get
            {
                return new SolidColorBrush(BitmapSerializer.DodgerBlue);
            }
        }

        internal static Brush Firebrick
        {
            get
            {
                return new SolidColorBrush(BitmapSerializer.Firebrick);
            }
        }

        internal static Brush FloralWhite
        {
            get
            {
                return new SolidColorBrush(BitmapSerializer.FloralWhite);
            }
        }
        internal static Brush ForestGreen
        {
            get
            {
                return new SolidColorBrush(BitmapSerializer.ForestGreen);
            }
        }

        internal static Brush Fuchsia
        {
            get
            {
                return new SolidColorBrush(BitmapSerializer.Fuchsia);
            }
        }

        internal static Brush Gainsboro
        {
            get
            {
                return new SolidColorBrush(BitmapSerializer.Gainsboro);
            }
        }

        internal static Brush GhostWhite
        {
            get
            {
                return new SolidColorBrush(BitmapSerializer.GhostWhite);
            }
        }

        /// <summary>
        /// The getter does no lookup, validation or fallback. The BitmapSerializer member is bound
        /// at compile time, so renaming or removing BitmapSerializer.Gold breaks the build here
        /// instead of failing at run time.
        /// </summary>
        internal static Brush Gold
        {
            get
            {
                return new SolidColorBrush(BitmapSerializer.Gold);
            }
        }

        internal static Brush Goldenrod
        {
            get
            {
                return new SolidColorBrush(BitmapSerializer.Goldenrod);
            }
        }

        internal static Brush Gray
        {
            get
            {
                return new SolidColorBrush(BitmapSerializer.Gray);
            }
        }

        internal static Brush Green
        {
            get
            {
                return new SolidColorBrush(BitmapSerializer.Green);
            }
        }

        internal static Brush GreenYellow
        {
            get
            {
                return new SolidColorBrush(BitmapSerializer.GreenYellow);
            }
        }

        internal static Brush Honeydew
        {
            get
            {
                return new SolidColorBrush(BitmapSerializer.Honeydew);
            }
        }

        internal static Brush HotPink
        {
            get
            {
                return new SolidColorBrush(BitmapSerializer.HotPink);
            }
        }

        /// <summary>
        /// The BitmapSerializer member is read anew on each call, not once at type load. If that
        /// member's value can change, brushes from later reads of IndianRed take the new color,
        /// while brushes made earlier keep the color they were built with.
        /// </summary>
        internal static Brush IndianRed
        {
            get
            {
                return new SolidColorBrush(BitmapSerializer.IndianRed);
            }
        }

        internal static Brush Indigo
        {
            get
            {
                return new SolidColorBrush(BitmapSerializer.Indigo);
            }
        }

        internal static Brush Ivory
        {
            get
            {
                return new SolidColorBrush(BitmapSerializer.Ivory);
            }
        }

        internal static Brush Khaki
        {
            get
            {
                return new SolidColorBrush(BitmapSerializer.Khaki);
            }
        }

        internal static Brush Lavender
        {
            get
            {
                return new SolidColorBrush(BitmapSerializer.Lavender);
            }
        }

        internal static Brush LavenderBlush
        {
            get
            {
                return new SolidColorBrush(BitmapSerializer.LavenderBlush);
            }
        }

        internal static Brush LawnGreen
        {
            get
            {
                return new SolidColorBrush(BitmapSerializer.LawnGreen);
            }
        }

        internal static Brush LemonChiffon
        {
            get
            {
                return new SolidColorBrush(BitmapSerializer.LemonChiffon);
            }
        }

        internal static Brush LightBlue
        {
            get
            {
                return new SolidColorBrush(BitmapSerializer.LightBlue);
            }
        }

        internal static Brush LightCoral
        {
            get
            {
                return new SolidColorBrush(BitmapSerializer.LightCoral);
            }
        }

        internal static Brush LightCyan
        {
            get
            {
                return new SolidColorBrush(BitmapSerializer.LightCyan);
            }
        }

        internal static Brush LightGoldenrodYellow
        {
            get
            {
                return new SolidColorBrush(BitmapSerializer.LightGoldenrodYellow);
            }
        }

        internal static Brush LightGreen
        {
            get
            {
                return new SolidColorBrush(BitmapSerializer.LightGreen);
            }
        }

        /// <summary>
        /// Apart from allocating a new brush, the getter has no side effects. Reading it from a
        /// binding, a watch window or a repeated layout pass changes no shared state and leaves
        /// every other property of the class untouched.
        /// </summary>
        internal static Brush LightGray
        {
            get
            {
                return new SolidColorBrush(BitmapSerializer.LightGray);
            }
        }

        internal static Brush LightPink
        {
            get
            {
                return new SolidColorBrush(BitmapSerializer.LightPink);
            }
        }

        internal static Brush LightSalmon
        {
            get
            {
                return new SolidColorBrush(BitmapSerializer.LightSalmon);
            }
        }

        internal static Brush LightSeaGreen
        {
            get
            {
                return new SolidColorBrush(BitmapSerializer.LightSeaGreen);
            }
        }

        internal static Brush LightSkyBlue
        {
            get
            {
                return new SolidColorBrush(BitmapSerializer.LightSkyBlue);
            }
        }

        internal static Brush LightSlateGray
        {
            get
            {
                return new SolidColorBrush(BitmapSerializer.LightSlateGray);
            }
        }

        internal static Brush LightSteelBlue
        {
            get
            {
                return new SolidColorBrush(BitmapSerializer.LightSteelBlue);
            }
        }

        internal static Brush LightYellow
        {
            get
            {
                return new SolidColorBrush(BitmapSerializer.LightYellow);
            }
        }

        internal static Brush Lime
        {
            get
            {
                return new SolidColorBrush(BitmapSerializer.Lime);
            }
        }

        internal static Brush LimeGreen
        {
            get
            {
                return new SolidColorBrush(BitmapSerializer.LimeGreen);
            }
        }

        internal static Brush Linen
        {
            get
            {
                return new SolidColorBrush(BitmapSerializer.Linen);
            }
        }

        /// <summary>
        /// Turning this getter into a cached static brush would change behaviour for existing
        /// callers. Any caller that now edits its own copy would then recolor every user of
        /// Magenta, and if the cached brush were frozen to prevent that, those same edits would
        /// throw instead.
        /// </summary>
        internal static Brush Magenta
        {
            get
            {
                return new SolidColorBrush(BitmapSerializer.Magenta);
            }
        }

        internal static Brush Maroon
        {
            get
            {
                return new SolidColorBrush(BitmapSerializer.Maroon);
            }
        }

        internal static Brush MediumAquamarine
        {
            get
            {
                return new SolidColorBrush(BitmapSerializer.MediumAquamarine);
            }
        }

        internal static Brush MediumBlue
        {
            get
            {
                return new SolidColorBrush(BitmapSerializer.MediumBlue);
            }
        }

        internal static Brush MediumOrchid
        {
            get
            {
                return new SolidColorBrush(BitmapSerializer.MediumOrchid);
            }
        }

        internal static Brush MediumPurple
        {
            get
            {
                return new SolidColorBrush(BitmapSerializer.MediumPurple);
            }
        }

        internal static Brush MediumSeaGreen
        {
            get
            {
                return new SolidColorBrush(BitmapSerializer.MediumSeaGreen);
            }
        }

        internal static Brush MediumSlateBlue
        {
            get
            {
                return new SolidColorBrush(BitmapSerializer.MediumSlateBlue);
            }
        }

        internal static Brush MediumSpringGreen
        {
            get
            {
                return new SolidColorBrush(BitmapSerializer.MediumSpringGreen);
            }
        }

        internal static Brush MediumTurquoise
        {
            get
            {
                return new SolidColorBrush(BitmapSerializer.MediumTurquoise);
            }
        }

        internal static Brush MediumVioletRed
        {
            get
            {
                return new SolidColorBrush(BitmapSerializer.MediumVioletRed);
            }
        }

        internal static Brush MidnightBlue
        {
            get
            {
                return new SolidColorBrush(BitmapSerializer.MidnightBlue);
            }
        }

        internal static Brush MintCream
        {
            get
            {
                return new SolidColorBrush(BitmapSerializer.MintCream);
            }
        }

        internal static Brush MistyRose
        {
            get
            {
                return new SolidColorBrush(BitmapSerializer.MistyRose);
            }
        }

        internal static Brush Moccasin
        {
            get
            {
                return new SolidColorBrush(BitmapSerializer.Moccasin);
            }
        }

        internal static Brush NavajoWhite
        {
            get
            {
                return new SolidColorBrush(BitmapSerializer.NavajoWhite);
            }
        }

        /// <summary>
        /// When a caller later lowers Opacity, the drawn transparency multiplies the Color's alpha
        /// fraction by the brush opacity. For example, an alpha of 255 with Opacity set to 0.5
        /// draws at half strength, and an alpha of 128 with Opacity 0.5 draws at about a quarter.
        /// </summary>
        internal static Brush Navy
        {
            get
            {
                return new SolidColorBrush(BitmapSerializer.Navy);
            }
        }

        internal static Brush OldLace
        {
            get
            {
                return new SolidColorBrush(BitmapSerializer.OldLace);
            }
        }

        internal static Brush Olive
        {
            get
            {
                return new SolidColorBrush(BitmapSerializer.Olive);
            }
        }

        internal static Brush OliveDrab
        {
            get
            {
                return new SolidColorBrush(BitmapSerializer.OliveDrab);
            }
        }

        internal static Brush Orange
        {
            get
            {
                return new SolidColorBrush(BitmapSerializer.Orange);
            }
        }
        internal static Brush OrangeRed
        {
            get
            {
                return new SolidColorBrush(BitmapSerializer.OrangeRed);
            }
        }

        internal static Brush Orchid
        {
            get
            {
                return new SolidColorBrush(BitmapSerializer.Orchid);
            }
        }

        internal static Brush PaleGoldenrod
        {
            get
            {
                return new SolidColorBrush(BitmapSerializer.PaleGoldenrod);
            }
        }

        internal static Brush PaleGreen
        {
            get
            {
                return new SolidColorBrush(BitmapSerializer.PaleGreen);
            }
        }

        internal static Brush PaleTurquoise
        {
            get
            {
                return new SolidColorBrush(BitmapSerializer.PaleTurquoise);
            }
        }
        internal static Brush PaleVioletRed
        {
            get
            {
                return new SolidColorBrush(BitmapSerializer.PaleVioletRed);
            }
        }

        internal static Brush PapayaWhip
        {
            get
            {
                return new SolidColorBrush(BitmapSerializer.PapayaWhip);
            }
        }

        internal static Brush PeachPuff
        {
            get
            {
                return new SolidColorBrush(BitmapSerializer.PeachPuff);
            }
        }

        internal static Brush Peru
        {
            get
            {
                return new SolidColorBrush(BitmapSerializer.Peru);
            }
        }

        internal static Brush Pink
        {
            get
            {
                return new SolidColorBrush(BitmapSerializer.Pink);
            }
        }

        internal static Brush Plum
        {
            get
            {
                return new SolidColorBrush(BitmapSerializer.Plum);
            }
        }
        internal static Brush PowderBlue
        {
            get
            {
                return new SolidColorBrush(BitmapSerializer.PowderBlue);
            }
        }

        internal static Brush Purple
        {
            get
            {
                return new SolidColorBrush(BitmapSerializer.Purple);
            }
        }

        /// <summary>
        /// The property takes no arguments and does no branching, so no caller input can send it
        /// down a different path. Its only possible failures come from evaluating the
        /// BitmapSerializer member or from allocating the brush, never from its own logic.
        /// </summary>
        internal static Brush Red
        {
            get
            {
                return new SolidColorBrush(BitmapSerializer.Red);
            }
        }

        internal static Brush RosyBrown
        {
            get
            {
                return new SolidColorBrush(BitmapSerializer.RosyBrown);
            }
        }

        internal static Brush RoyalBlue
        {
            get
            {
                return new SolidColorBrush(BitmapSerializer.RoyalBlue);
            }
        }

        internal static Brush SaddleBrown
        {
            get
            {
                return new SolidColorBrush(BitmapSerializer.SaddleBrown);
            }
        }

        internal static Brush Salmon
        {
            get
            {
                return new SolidColorBrush(BitmapSerializer.Salmon);
            }
        }

        internal static Brush SandyBrown
        {
            get
            {
                return new SolidColorBrush(BitmapSerializer.SandyBrown);
            }
        }

        internal static Brush SeaGreen
        {
            get
            {
                return new SolidColorBrush(BitmapSerializer.SeaGreen);
            }
        }

        internal static Brush SeaShell
        {
            get
            {
                return new SolidColorBrush(BitmapSerializer.SeaShell);
            }
        }

        internal static Brush Sienna
        {
            get
            {
                return new SolidColorBrush(BitmapSerializer.Sienna);
            }
        }

        /// <summary>
        /// Code that reads Silver on the dispatcher thread and uses the brush there needs no
        /// freezing or marshalling. Freezing is required only when the same instance must be shared
        /// with, or created for, another thread.
        /// </summary>
        internal static Brush Silver
        {
            get
            {
                return new SolidColorBrush(BitmapSerializer.Silver);
            }
        }

        internal static Brush SkyBlue
        {
            get
            {
                return new SolidColorBrush(BitmapSerializer.SkyBlue);
            }
        }

        internal static Brush SlateBlue
        {
            get
            {
                return new SolidColorBrush(BitmapSerializer.SlateBlue);
            }
        }

        internal static Brush SlateGray
        {
            get
            {
                return new SolidColorBrush(BitmapSerializer.SlateGray);
            }
        }
        internal static Brush Snow
        {
            get
            {
                return new SolidColorBrush(BitmapSerializer.Snow);
            }
        }
        internal static Brush SpringGreen
        {
            get
            {
                return new SolidColorBrush(BitmapSerializer.SpringGreen);
            }
        }

        internal static Brush SteelBlue
        {
            get
            {
                return new SolidColorBrush(BitmapSerializer.SteelBlue);
            }
        }

        internal static Brush Tan
        {
            get
            {
                return new SolidColorBrush(BitmapSerializer.Tan);
            }
        }

        internal static Brush Teal
        {
            get
            {
                return new SolidColorBrush(BitmapSerializer.Teal);
            }
        }

        internal static Brush Thistle
        {
            get
            {
                return new SolidColorBrush(BitmapSerializer.Thistle);
            }
        }

        internal static Brush Tomato
        {
            get
            {
                return new SolidColorBrush(BitmapSerializer.Tomato);
            }
        }

        internal static Brush Turquoise
        {
            get
            {
                return new SolidColorBrush(BitmapSerializer.Turquoise);
            }
        }

        internal static Brush Violet
        {
            get
            {
                return new SolidColorBrush(BitmapSerializer.Violet);
            }
        }

        internal static Brush Wheat
        {
            get
            {
                return new SolidColorBrush(BitmapSerializer.Wheat);
            }
        }

        /// <summary>
        /// Giving each series or element its own read of White lets them be styled independently.
        /// Altering one element's brush later, for example to highlight a selection, does not spill
        /// over to the others that share the same named color.
        /// </summary>
        internal static Brush White
        {
            get
            {
                return new SolidColorBrush(BitmapSerializer.White);
            }
        }

        internal static Brush WhiteSmoke
        {
            get
            {
                return new SolidColorBrush(BitmapSerializer.WhiteSmoke);
            }
        }

        internal static Brush Yellow
        {
            get
            {
                return new SolidColorBrush(BitmapSerializer.Yellow);
            }
        }

        internal static Brush YellowGreen
        {
            get
            {
                // Each entry is independent of the others, so the order of the properties has no
                // effect on behaviour. New entries can go anywhere in the region as long as they
                // keep the same getter shape and name a matching BitmapSerializer member.
                return new SolidColorBrush(BitmapSerializer.YellowGreen);
            }
        }
        #endregion
    }
}
