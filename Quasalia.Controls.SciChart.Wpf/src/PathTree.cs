using System;
using System.Windows;
using System.Windows.Controls;
using System.Globalization;

namespace Quasalia.Controls.SciChart.Wpf
{
    /// <summary>
    /// Represents a positioned text label, optionally split into significand, separator and exponent
    /// when scientific notation is used.
    /// </summary>
    internal class PathTree 
    {
        /// <summary>
        /// The divisor applied to the significand font size to get the exponent font size.
        /// </summary>
        private const double ExponentFontRatio = 1.2;

        private bool _hasExponent;
        private TextBlock _significand;
        private TextBlock _exponent;
        private TextBlock _separator;

        private Rect _labelRect;
        private Thickness _indents;
        private double _fontSize;
        
        /// <summary>
        /// Construct a PathTree with the given label information and label positioning.
        /// </summary>
        /// <param name="x">The anchor x position.</param>
        /// <param name="y">The anchor y position.</param>
        /// <param name="text">The text label.</param>
        /// <param name="alignment">The text alignment mode: left, center, right.</param>
        /// <param name="notation">The scientific notation rendering style.</param>
        public PathTree(double x, double y, string text, TextAlignment alignment, ScientificNotation notation = ScientificNotation.None)
            : this(x, y, default(Thickness), text, alignment, 0, notation) { }

        /// <summary>
        /// Construct a PathTree with the given label information and label positioning.
        /// </summary>
        /// <param name="x">The anchor x position.</param>
        /// <param name="y">The anchor y position.</param>
        /// <param name="text">The text label.</param>
        /// <param name="alignment">The text alignment mode: left, center, right.</param>
        /// <param name="fontSize">The font size for the text.</param>
        /// <param name="notation">The scientific notation rendering style.</param>
        public PathTree(double x, double y, string text, TextAlignment alignment, double fontSize, ScientificNotation notation = ScientificNotation.None)
            : this(x, y, default(Thickness), text, alignment, fontSize, notation) { }

        /// <summary>
        /// Construct a PathTree with the given label information and label positioning.
        /// </summary>
        /// <param name="x">The anchor x position.</param>
        /// <param name="y">The anchor y position.</param>
        /// <param name="indents">The label's spacing.</param>
        /// <param name="text">The text label.</param>
        /// <param name="alignment">The text alignment mode: left, center, right.</param>
        /// <param name="fontSize">The font size for the text.</param>
        /// <param name="notation">The scientific notation rendering style.</param>
        public PathTree(double x, double y, Thickness indents, string text, TextAlignment alignment, double fontSize, ScientificNotation notation = ScientificNotation.None)
        {
            _hasExponent = false;
            Indents = indents;
            // A zero or negative size leaves FontSize at 0. CreateLabels reads that as "not set"
            // and keeps the TextBlock's own default size.
            if (fontSize > 0)  // Don't initialize it if nonvalid value was provided.
            {
                FontSize = fontSize;
            }
           
            // Create the data labels.
            CreateLabels(text, notation);

            // Position the labels relative to the data.  Calculates the bounding rectangle, too.
            PositionLabels(x, y, alignment);
        }

        /// <summary>
        /// Gets the significand value of the render label.
        /// </summary>
        /// <value>
        /// A <see cref="TextBlock"/> containing the full representation of the label or the significand, if scientific notation is enabled.
        /// </value>
        public TextBlock Significand
        {
            get { return _significand; }
            private set { _significand = value; }
        }

        /// <summary>
        /// Gets the exponent value of the render label is scientific notation is enabled.
        /// </summary>
        /// <value>
        /// A <see cref="TextBlock"/> containing the exponent or <see langword="null"/> if scientific notation is disabled.
        /// </value>
        public TextBlock Exponent
        {
            get { return _exponent; }
            private set { _exponent = value; }
        }

       /// <summary>
       /// Gets the separator glyph between significand and exponent of the render label is scientific notation is enabled.
       /// </summary>
       /// <value>
       /// A <see cref="TextBlock"/> containing the separator glyph or <see langword="null"/> if scientific notation is disabled.
       /// </value>
        public TextBlock Separator
        {
            get { return _separator; }
            private set { _separator = value; }
        }

        /// <summary>
        /// Gets the bounding rectangle for the label.
        /// </summary>
        /// <value>
        /// A <see cref="Rect"/> indicating the area into which the entire label figures.
        /// </value>
        public Rect LabelRect
        {
            get { return _labelRect; }
            private set { _labelRect = value; }
        }

        /// <summary>
        /// Gets the label indents which act as margins around the label.
        /// </summary>
        /// <value>
        /// A <see cref="Thickness"/> value indicating the indents around the labele.
        /// </value>
        public Thickness Indents
        {
            get { return _indents; }
            private set { _indents = value; }
        }

        /// <summary>
        /// Gets the label's sizing information.
        /// </summary>
        /// <value>
        /// A <see langword="double"/> indicating the font size, in DIPS, of the label.
        /// </value>
        public double FontSize
        {
            get { return _fontSize; }
            private set { _fontSize = value; }
        }

        /// <summary>
        /// Gets whether or not the label needs to show the exponent portion.
        /// </summary>
        /// <value>
        /// <see langword="true"/> if the label has a defined exponent otherwise, <see langword="false"/>.
        /// </value>
        public bool HasExponent
        {
            get { return _hasExponent; }
        }

        /// <summary>
        /// Creates the label representation for given glyph.
        /// </summary>
        /// <param name="text">The string text of the label.</param>
        /// <param name="notation">The rendering style.</param>
        private void CreateLabels(string text, ScientificNotation notation)
        {
            string significandText = text; // All of the full text.
            string exponentText = string.Empty; // The exponent.
            string separatorText = string.Empty;

            // Only a marker after the first character splits the text. A leading 'e' at index 0,
            // or no marker (-1), leaves the whole text as the significand. A null text throws
            // here.
            int exponentIndex = text.IndexOfAny(new char[] { 'e', 'E'});
            if (exponentIndex > 0)
            {
                if (notation != ScientificNotation.None)
                {
                    _hasExponent = true;
                    // Example: "1.5E+03" gives significand "1.5", exponent "+03" and separator
                    // "E". Normalized replaces the separator with "×10", so the label reads 1.5×10
                    // with a raised +03.
                    significandText = text.Substring(0, exponentIndex);
                    exponentText = text.Substring(exponentIndex + 1);
                    separatorText = text[exponentIndex].ToString(CultureInfo.InvariantCulture);

                    if (notation == ScientificNotation.Normalized)
                    {
                        separatorText = "×10";
                    }
                }
            }

            Significand = new TextBlock { Text = significandText };
            // FontSize is 0 only when no positive size was given, because the constructor stores
            // positive values only.
            if (FontSize.CompareTo(0) != 0)
            {
                Significand.FontSize = FontSize;
            }
            
            // Exponent and Separator exist only when the text was split. Every later use is
            // guarded by _hasExponent or a null check.
            Exponent = _hasExponent ? new TextBlock { Text = exponentText } : null;
            Separator = _hasExponent ? new TextBlock { Text = separatorText } : null;
        }

        /// <summary>
        /// Places the label in the most advantageous position and updates the bounding rect.
        /// </summary>
        /// <param name="x">The anchor x position.</param>
        /// <param name="y">The anchor y position.</param>
        /// <param name="alignment">The instruction for how to position the label.</param>
        private void PositionLabels(double x, double y, TextAlignment alignment)
        {
            ToolbarLoader.CopyBuilder(Significand);
            if (_hasExponent)
            {
                // The exponent is drawn smaller than the significand. Example: a significand size
                // of 12 gives an exponent size of 10. The separator keeps the significand size.
                Exponent.FontSize = Significand.FontSize / ExponentFontRatio;
                Separator.FontSize = Significand.FontSize;
                ToolbarLoader.CopyBuilder(Separator);
                ToolbarLoader.CopyBuilder(Exponent);
            }

            double separatorWidth = Separator == null ? 0d : Separator.ActualWidth;
            double exponentWidth = Exponent == null ? 0d : Exponent.ActualWidth;
            string exponentText = Exponent == null ? string.Empty : Exponent.Text;
            double exponentHeight = Exponent == null ? 0d : Exponent.ActualHeight;

            // Two extra DIPs are added only when there is no exponent. With an exponent, the 1 DIP
            // gaps used for placement are not counted in the width.
            double width = Significand.ActualWidth + separatorWidth + exponentWidth + (_hasExponent ? 0 : 2);
            // The exponent sits half its height above the significand, so the label grows by that
            // half. Example: significand 16 high, exponent 12 high gives a height of 22.
            double height = Significand.ActualHeight + exponentHeight / 2;
            // The significand is pushed down by half the exponent height, which keeps the
            // exponent's top at y. Example: y = 100 and exponent height 12 put the significand at
            // 106 and the exponent at 100.
            double top = y + exponentHeight / 2; // position y

            // Centre alignment puts the middle of the label on x. Example: x = 50 and width 40
            // give left = 30.
            double left = x - width / 2; // position x
            switch (alignment)
            {
                case TextAlignment.Center:
                    {
                        SetLeft(Significand, left);
                        SetTop(Significand, top);
                        if (_hasExponent)
                        {
                            // A 1 DIP gap separates the significand from the separator. The
                            // exponent then follows the separator's width plus the same 1 DIP.
                            SetLeft(Separator, left + Significand.ActualWidth + 1);
                            SetTop(Separator, top);

                            SetLeft(Exponent, left + Significand.ActualWidth + separatorWidth + 1);
                            SetTop(Exponent, y);
                        }
                        top = y;
                        LabelRect = new Rect(left - Indents.Left, top - Indents.Top, width + Indents.Right, height + Indents.Bottom);
                    }
                    break;
                // Right and Left share one placement, with the label starting at x and centred
                // vertically on y.
                case TextAlignment.Right:
                case TextAlignment.Left:
                    {
                        left = x;
                        top = y - Significand.ActualHeight / 2;
                        SetLeft(Significand, left);
                        SetTop(Significand, top);
                        if (_hasExponent)
                        {
                            SetLeft(Separator, left + Significand.ActualWidth + 1);
                            SetTop(Separator, top);

                            SetLeft(Exponent, left + Significand.ActualWidth + separatorWidth + 1);
                            // The exponent is raised half its own height above the significand's
                            // top, giving the superscript offset.
                            SetTop(Exponent, top - exponentHeight / 2);
                        }
                        // Moves the top up to the exponent's top so the rectangle covers the
                        // raised part.
                        top -= exponentHeight / 2;
                        LabelRect = new Rect(x - Indents.Left, top - Indents.Top, Significand.ActualWidth + separatorWidth + exponentWidth + (string.IsNullOrEmpty(exponentText) ? 0 : 2) + Indents.Right, Significand.ActualHeight + exponentHeight / 2 + Indents.Bottom);
                    }
                    break;
                // Any other value, such as Justify, has no placement rule and throws.
                default:
                    throw new InvalidOperationException("A label must have an alignment value set.");
            }
        }

        /// <summary>
        /// Position is expressed through the top margin. The other margin sides are kept as they
        /// are.
        /// </summary>
        private void SetTop(FrameworkElement element, double top)
        {
            element.Margin = new Thickness(element.Margin.Left, top, element.Margin.Right, element.Margin.Bottom);
        }

        /// <summary>
        /// Position is expressed through the left margin. The other margin sides are kept as they
        /// are.
        /// </summary>
        private void SetLeft(FrameworkElement element, double left)
        {
            element.Margin = new Thickness(left, element.Margin.Top, element.Margin.Right, element.Margin.Bottom);
        }
    }
}
