/*
 * Holds four values set once in the constructor and exposed as blue, green, red and alpha, in that
 * argument order. It provides value equality, a matching hash and a text form built from
 * PageScope.CopyBuilder strings.
 */
using System.Text;

namespace Quasalia.Controls.SciChart.Wpf
{
    internal sealed class ServerConverter<T1, T2, T3, T4>
    {
        /// <summary>
        /// Hidden from the debugger view; the blue, green, red and alpha properties show the same
        /// values.
        /// </summary>
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private readonly T1 item1;
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private readonly T2 item2;
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private readonly T3 item3;
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private readonly T4 item4;

        /// <summary>
        /// Arguments map in order to blue, green, red and alpha, so a caller passing red first gets
        /// it back as blue.
        /// </summary>
        [System.Diagnostics.DebuggerHidden]
        public ServerConverter(T1 item1, T2 item2, T3 item3, T4 item4)
        {
            this.item1 = item1;
            this.item2 = item2;
            this.item3 = item3;
            this.item4 = item4;
        }

        public T1 blue
        {
            get { return item1; }
        }

        public T2 green
        {
            get { return item2; }
        }

        public T3 red
        {
            get { return item3; }
        }

        public T4 alpha
        {
            get { return item4; }
        }

        [System.Diagnostics.DebuggerHidden]
        public override string ToString()
        {
            var stringBuilder = new StringBuilder();
            // Separator text comes from PageScope.CopyBuilder, and the final piece uses the same
            // key as ConfigContext and ToolboxManager. Items are appended as objects, so null
            // items add nothing.
            stringBuilder.Append(PageScope.CopyBuilder(608111));

            stringBuilder.Append((object)item1);

            stringBuilder.Append(PageScope.CopyBuilder(608130));
            stringBuilder.Append((object)item2);

            stringBuilder.Append(PageScope.CopyBuilder(608151));
            stringBuilder.Append((object)item3);

            stringBuilder.Append(PageScope.CopyBuilder(608168));
            stringBuilder.Append((object)item4);
            stringBuilder.Append(PageScope.CopyBuilder(608106));

            return stringBuilder.ToString();
        }

        [System.Diagnostics.DebuggerHidden]
        public override bool Equals(object value)
        {
            // Returns false on null or another type and at the first unequal item, checked in
            // order blue, green, red, alpha.
            var other = value as ServerConverter<T1, T2, T3, T4>;
            if (other == null || !System.Collections.Generic.EqualityComparer<T1>.Default.Equals(item1, other.item1) || !System.Collections.Generic.EqualityComparer<T2>.Default.Equals(item2, other.item2))
                return false;

            if (!System.Collections.Generic.EqualityComparer<T3>.Default.Equals(item3, other.item3))
                return false;

            return System.Collections.Generic.EqualityComparer<T4>.Default.Equals(item4, other.item4);
        }

        [System.Diagnostics.DebuggerHidden]
        public override int GetHashCode()
        {
            // Same scheme as ConfigContext with a different seed: hash = hash * -1521134295 +
            // itemHash for each item in order, wrapping on overflow. Null items contribute 0
            // through EqualityComparer.
            var hashCode = -1635334894;
            hashCode = -1521134295 * hashCode + System.Collections.Generic.EqualityComparer<T1>.Default.GetHashCode(item1);
            hashCode = -1521134295 * hashCode + System.Collections.Generic.EqualityComparer<T2>.Default.GetHashCode(item2);
            hashCode = -1521134295 * hashCode + System.Collections.Generic.EqualityComparer<T3>.Default.GetHashCode(item3);
            hashCode = -1521134295 * hashCode + System.Collections.Generic.EqualityComparer<T4>.Default.GetHashCode(item4);

            return hashCode;
        }
    }
}
