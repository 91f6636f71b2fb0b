/*
 * Holds four values of independent types, set once in the constructor and exposed as x1, x2, y1
 * and y2. It provides value equality, a matching hash and a text form. Equals and GetHashCode both
 * go through EqualityComparer<T>.Default for each item, so any two instances that compare equal
 * also hash equal.
 */
using System.Text;

namespace Quasalia.Controls.SciChart.Wpf
{
    internal sealed class ConfigContext<T1, T2, T3, T4>
    {
        /// <summary>
        /// The fields are hidden from the debugger view; the read-only properties show the same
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

        [System.Diagnostics.DebuggerHidden]
        public ConfigContext(T1 item1, T2 item2, T3 item3, T4 item4)
        {
            this.item1 = item1;
            this.item2 = item2;
            this.item3 = item3;
            this.item4 = item4;
        }

        public T1 x1
        {
            get { return item1; }
        }

        public T2 x2
        {
            get { return item2; }
        }

        public T3 y1
        {
            get { return item3; }
        }

        public T4 y2
        {
            get { return item4; }
        }

        [System.Diagnostics.DebuggerHidden]
        public override string ToString()
        {
            // Builds text by alternating separator strings from PageScope.CopyBuilder with the
            // four items. The closing key 608106 is the same one that ServerConverter and
            // ToolboxManager end with.
            var stringBuilder = new StringBuilder();

            stringBuilder.Append(PageScope.CopyBuilder(608046));
            // The cast selects Append(object), which appends the item's ToString result, or
            // nothing for a null item.
            stringBuilder.Append((object)item1);
            stringBuilder.Append(PageScope.CopyBuilder(608061));
            stringBuilder.Append((object)item2);
            stringBuilder.Append(PageScope.CopyBuilder(608076));
            stringBuilder.Append((object)item3);
            stringBuilder.Append(PageScope.CopyBuilder(608091));
            stringBuilder.Append((object)item4);
            stringBuilder.Append(PageScope.CopyBuilder(608106));

            return stringBuilder.ToString();
        }

        [System.Diagnostics.DebuggerHidden]
        public override bool Equals(object value)
        {
            // The cast yields null for any other type, including a ConfigContext with different
            // type arguments, so those compare unequal; items are then checked in order and the
            // first mismatch returns false.
            var configContext = value as ConfigContext<T1, T2, T3, T4>;
            if (configContext != null && System.Collections.Generic.EqualityComparer<T1>.Default.Equals(item1, configContext.item1))
            {
                if (System.Collections.Generic.EqualityComparer<T2>.Default.Equals(item2, configContext.item2))
                {
                    if (System.Collections.Generic.EqualityComparer<T3>.Default.Equals(item3, configContext.item3))
                        return System.Collections.Generic.EqualityComparer<T4>.Default.Equals(item4, configContext.item4);
                }
            }

            return false;
        }

        [System.Diagnostics.DebuggerHidden]
        public override int GetHashCode()
        {
            // Each step multiplies the running hash by -1521134295 before adding the next item's
            // hash, so item order affects the result. The products overflow Int32, so this relies
            // on unchecked wrapping, and null items contribute 0.
            var hashCode = -590326610;
            hashCode = -1521134295 * hashCode + System.Collections.Generic.EqualityComparer<T1>.Default.GetHashCode(item1);
            hashCode = -1521134295 * hashCode + System.Collections.Generic.EqualityComparer<T2>.Default.GetHashCode(item2);
            hashCode = -1521134295 * hashCode + System.Collections.Generic.EqualityComparer<T3>.Default.GetHashCode(item3);
            hashCode = -1521134295 * hashCode + System.Collections.Generic.EqualityComparer<T4>.Default.GetHashCode(item4);

            return hashCode;
        }
    }
}
