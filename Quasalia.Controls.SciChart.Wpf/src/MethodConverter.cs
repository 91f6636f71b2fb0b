/*
 * Serves slices of a fixed-size ring of T0 items in oldest-to-newest order, copying them into one
 * reused array once the ring is full and otherwise handing out the ring's backing array directly.
 */
namespace Quasalia.Controls.SciChart.Wpf {
    using System.Collections.Generic;
    using System.Linq;
    internal class MethodConverter<T0> : PageOptions<T0> {
        private readonly T0[] copyBuffer;
        private readonly int bufferSize;
        public MethodConverter(int size) {
            bufferSize = size;
            sq = new NodeManager<T0>(size);
            copyBuffer = new T0[size];
        }
        /// <summary>
        /// Start is clamped to Count and the length to what remains, e.g. Count 10, startIndex 12,
        /// length 5 gives start 10 and available 0. A full ring may have wrapped, so its items are
        /// unwrapped into copyBuffer, the same array that TestSelection fills.
        /// </summary>
        public override SymbolLoader<T0> CopyBuilder(int startIndex, int length) {
            int start = startIndex > Count ? Count : startIndex;
            int available = System.Math.Min(Count - start, length);
            if (sq.Count == bufferSize) {
                ((NodeManager<T0>) sq).FindPartition(start, copyBuffer, 0, available);
                return new SymbolLoader<T0>(copyBuffer, 0, available);
            }
            return new SymbolLoader<T0>(sq.TestSelection, start, available);
        }
        public T0[] TestSelection() {
            if (sq.Count == bufferSize) {
                sq.CopyTo(copyBuffer, 0);
                return copyBuffer;
            }
            return sq.ToArray<T0>();
        }
        public IList<T0> boh() {
            return sq.TestSelection;
        }
    }
}
