/*
 * Holds four values set once in the constructor and exposed as x, y, z and w, with value equality,
 * a matching hash and a text form built from PageScope.CopyBuilder strings. It follows the same
 * pattern as ConfigContext and ServerConverter, differing in property names, separator keys and
 * hash seed. Instances of the three types never compare equal to each other.
 */
using System.Text;

namespace Quasalia.Controls.SciChart.Wpf
{
    internal sealed class ToolboxManager<T1, T2, T3, T4>
    {
        /// <summary>
        /// Hidden from the debugger view; the x, y, z and w properties expose the same values.
        /// </summary>
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private readonly T1 item1;
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private readonly T2 item2;
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private readonly T3 item3;
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private readonly T4 item4;

        [System.Diagnostics.DebuggerHidden]
        public ToolboxManager(T1 item1, T2 item2, T3 item3, T4 item4)
        {
            this.item1 = item1;
            this.item2 = item2;
            this.item3 = item3;
            this.item4 = item4;
        }

        public T1 x
        {
            get { return item1; }
        }

        public T2 y
        {
            get { return item2; }
        }

        public T3 z
        {
            get { return item3; }
        }

        public T4 w
        {
            get { return item4; }
        }

        [System.Diagnostics.DebuggerHidden]
        public override string ToString()
        {
            var stringBuilder = new StringBuilder();
            // Each item is preceded by its own separator string, and the text ends with the shared
            // closing key 608106.
            stringBuilder.Append(PageScope.CopyBuilder(608189));

            stringBuilder.Append((object)item1);

            stringBuilder.Append(PageScope.CopyBuilder(608202));
            stringBuilder.Append((object)item2);

            stringBuilder.Append(PageScope.CopyBuilder(608215));
            stringBuilder.Append((object)item3);

            stringBuilder.Append(PageScope.CopyBuilder(608228));
            stringBuilder.Append((object)item4);

            stringBuilder.Append(PageScope.CopyBuilder(608106));

            return stringBuilder.ToString();
        }

        [System.Diagnostics.DebuggerHidden]
        public override bool Equals(object value)
        {
            var other = value as ToolboxManager<T1, T2, T3, T4>;
            // Items are compared with EqualityComparer<T>.Default, so two null items of a
            // reference type count as equal.
            if (other != null && System.Collections.Generic.EqualityComparer<T1>.Default.Equals(item1, other.item1))
            {
                if (System.Collections.Generic.EqualityComparer<T2>.Default.Equals(item2, other.item2))
                {
                    if (System.Collections.Generic.EqualityComparer<T3>.Default.Equals(item3, other.item3))
                        return System.Collections.Generic.EqualityComparer<T4>.Default.Equals(item4, other.item4);
                }
            }

            return false;
        }

        [System.Diagnostics.DebuggerHidden]
        public override int GetHashCode()
        {
            // Starting from the seed, each item folds in as hash * -1521134295 + itemHash. Because
            // Equals uses the same comparers, equal instances always produce equal hashes.
            var hashCode = -1744367525;
            hashCode = -1521134295 * hashCode + System.Collections.Generic.EqualityComparer<T1>.Default.GetHashCode(item1);
            hashCode = -1521134295 * hashCode + System.Collections.Generic.EqualityComparer<T2>.Default.GetHashCode(item2);
            hashCode = -1521134295 * hashCode + System.Collections.Generic.EqualityComparer<T3>.Default.GetHashCode(item3);
            hashCode = -1521134295 * hashCode + System.Collections.Generic.EqualityComparer<T4>.Default.GetHashCode(item4);

            return hashCode;
        }
    }
}
