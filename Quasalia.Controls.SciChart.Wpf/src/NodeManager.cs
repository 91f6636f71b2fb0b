/*
 * Stores at most capacity items in a circular array, where each add past capacity overwrites the
 * oldest slot. While head is -1 the items sit in order from slot 0; after wrapping, head marks the
 * newest slot and the oldest is at head + 1. ReduceToolbox turns a logical index into a slot and
 * FreeGroup turns a slot back, and the indexers, IndexOf and the copy methods rely on this
 * mapping. Inserting or removing by index is rejected, while Remove(item) shifts the raw array.
 */
namespace Quasalia.Controls.SciChart.Wpf {
    using System;
    using System.Collections;
    using System.Collections.Generic;
    internal class NodeManager<T0> : RegistryStream<T0>, IList<T0>, ICollection<T0>, IEnumerable<T0>, IEnumerable {
        private T0[] buffer;
        private int head;
        private readonly int capacity;
        private int count;
        public NodeManager(int capacity) {
            head = -1;
            this.capacity = capacity;
            buffer = new T0[capacity];
        }
        public int Capacity {
            get {
                return capacity;
            }
        }
        public int Count {
            get {
                return count;
            }
            internal set {
                count = value;
            }
        }
        /// <summary>
        /// Appends an item, overwriting the oldest when full. With capacity 3 holding a, b, c in
        /// slots 0 to 2, adding d writes slot 0, sets head to 0 and leaves count at 3, so the
        /// logical order becomes b, c, d.
        /// </summary>
        public T0 FindPartition(T0 item) {
            int index = NextWriteIndex();
            buffer[index] = item;
            count = Math.Min(count + 1, capacity);
            return item;
        }
        /// <summary>
        /// Scans raw slots 0 to count - 1 without unwrapping; once the array is full this range
        /// holds every stored item whatever head is.
        /// </summary>
        public T0 CopyBuilder() {
            return WindowHelper.Maximum<T0>(buffer, 0, count);
        }
        public T0 JoinControl() {
            return WindowHelper.Minimum<T0>(buffer, 0, count);
        }
        public void ShowOptions(int index, IEnumerable<T0> items) {
            throw new NotSupportedException(PageScope.CopyBuilder(13039));
        }
        public void ResolveGroup(int index, int length) {
            throw new NotSupportedException(PageScope.CopyBuilder(13144));
        }
        /// <summary>
        /// Bulk write where spaceRemaining is the room before the array end. A source longer than
        /// capacity keeps only its last capacity items, laid out from slot 0 with head reset to -1.
        /// Otherwise, e.g. capacity 5, startIndex 3, spaceRemaining 2, length 3: slots 3 and 4 take
        /// source items 0 and 1, slot 0 takes item 2, and head becomes 0.
        /// </summary>
        private void CopyToBuffer(int startIndex, Array source, int length, int spaceRemaining, T0[] target) {
            if (length > Capacity) {
                Array.Copy(source, length - Capacity, buffer, 0, Capacity);
                head = -1;
                count = Capacity;
                return;
            }
            if (length < spaceRemaining) {
                Array.Copy(source, 0, target, startIndex, length);
                count = Math.Min(count + length, capacity);
                head = startIndex + length - 1;
                return;
            }
            int firstPart = spaceRemaining;
            int secondPart = length - spaceRemaining;
            Array.Copy(source, 0, buffer, startIndex, firstPart);
            Array.Copy(source, spaceRemaining, buffer, 0, secondPart);
            count = Math.Min(count + length, capacity);
            head = secondPart - 1;
        }
        public int IndexOf(T0 item) {
            int rawIndex = Array.IndexOf(buffer, item, 0, capacity);
            if (rawIndex == -1) {
                return -1;
            }
            return FreeGroup(rawIndex);
        }
        public void Insert(int index, T0 item) {
            throw new NotSupportedException(PageScope.CopyBuilder(13039));
        }
        public void RemoveAt(int index) {
            throw new NotSupportedException(PageScope.CopyBuilder(13144));
        }
        /// <summary>
        /// The IList setter writes through the index-checked FreeGroup(index, value) overload, so
        /// it is bounded by count just like the getter.
        /// </summary>
        T0 IList<T0>.this[int index] {
            get {
                return bog(index);
            }
            set {
                FreeGroup(index, value);
            }
        }
        public T0 this[int index] {
            get {
                return bog(index);
            }
        }
        /// <summary>
        /// Until the array is first full the next slot is simply count and head stays -1; after
        /// that head advances one slot with wraparound, and the new head is the slot to overwrite.
        /// </summary>
        private int NextWriteIndex() {
            if (head >= 0 || count == Capacity) {
                head = ++head % Capacity;
                if (head > count) {
                    head = count;
                }
                return head;
            }
            return count;
        }
        /// <summary>
        /// Slot to logical index: with count 3 and head 0, slot 0 maps to (0 - 0 + 3 - 1) % 3 = 2,
        /// the newest item.
        /// </summary>
        internal int FreeGroup(int rawIndex) {
            if (head < 0) {
                return rawIndex;
            }
            return (rawIndex - head + count - 1) % count;
        }
        /// <summary>
        /// Logical index to slot: with head 0 and count 3, index 0 maps to slot 1, the oldest item.
        /// </summary>
        internal int ReduceToolbox(int index) {
            if (head < 0) {
                return index;
            }
            return (head + 1 + index) % count;
        }
        private void CheckIndex(int index) {
            if (index < 0 || index >= count) {
                throw new IndexOutOfRangeException();
            }
        }
        void ICollection<T0>.Add(T0 item) {
            FindPartition(item);
        }
        public void Clear() {
            // Replaces the array rather than clearing it, so an array already obtained from
            // TestSelection is no longer the backing store.
            buffer = new T0[capacity];
            head = -1;
            count = 0;
        }
        public bool Contains(T0 item) {
            return !(Array.IndexOf(buffer, item, 0, capacity) == -1);
        }
        public void CopyTo(T0[] array, int arrayIndex) {
            // Copies the oldest part from head + 1 to the end of the array first, then the part
            // from slot 0 through head. Lengths come from Count, so the target needs room for
            // Count items from arrayIndex.
            int start = head + 1;
            int firstLength = count - start;
            Array.Copy(buffer, start, array, arrayIndex, firstLength);
            int secondLength = count - firstLength;
            if (secondLength > 0) {
                Array.Copy(buffer, 0, array, firstLength + arrayIndex, secondLength);
            }
        }
        /// <summary>
        /// Copies logical items from startIndex on, wrapping at the array end. With capacity 5 full
        /// and head 2, startIndex 1 and length 3 give rawStart 4: slot 4 is copied first, then
        /// slots 0 and 1. A rawStart past the end is shifted back by the array length and copied in
        /// one piece.
        /// </summary>
        internal void FindPartition(int startIndex, T0[] destination, int destinationIndex, int length) {
            int rawStart = head + 1 + startIndex;
            if (rawStart < buffer.Length) {
                int firstLength = Math.Min(buffer.Length - rawStart, length);
                Array.Copy(buffer, rawStart, destination, destinationIndex, firstLength);
                int secondLength = length - firstLength;
                if (secondLength > 0) {
                    Array.Copy(buffer, 0, destination, destinationIndex + firstLength, secondLength);
                    return;
                }
            } else {
                rawStart -= buffer.Length;
                Array.Copy(buffer, rawStart, destination, destinationIndex, length);
            }
        }
        public bool IsReadOnly {
            get {
                return false;
            }
        }
        /// <summary>
        /// Shifts every later slot across the whole capacity one place left, clears the slot at the
        /// decremented count, and moves head back when the removed slot was at or before it.
        /// </summary>
        public bool Remove(T0 item) {
            int rawIndex = Array.IndexOf(buffer, item, 0, capacity);
            if (rawIndex >= 0) {
                count--;
                if (rawIndex < Capacity - 1) {
                    Array.Copy(buffer, rawIndex + 1, buffer, rawIndex, Capacity - rawIndex - 1);
                }
                buffer[count] = default(T0);
                if (rawIndex <= head) {
                    head--;
                }
                return true;
            }
            return false;
        }
        public T0 bog(int index) {
            CheckIndex(index);
            int rawIndex = ReduceToolbox(index);
            return buffer[rawIndex];
        }
        public void FreeGroup(int index, T0 value) {
            CheckIndex(index);
            int rawIndex = ReduceToolbox(index);
            buffer[rawIndex] = value;
        }
        /// <summary>
        /// Yields slots from head + 1 to the array end, then 0 through head; with head at -1 the
        /// first loop starts at slot 0 and the second yields nothing.
        /// </summary>
        public IEnumerator<T0> GetEnumerator() {
            for (int i = head + 1; i < buffer.Length; i++) {
                yield return buffer[i];
            }
            for (int i = 0; i <= head; i++) {
                yield return buffer[i];
            }
        }
        IEnumerator IEnumerable.GetEnumerator() {
            return GetEnumerator();
        }
        internal int p_ {
            get {
                return head;
            }
            set {
                head = value;
            }
        }
        /// <summary>
        /// Returns the live backing array in raw slot order, not a copy.
        /// </summary>
        public T0[] TestSelection {
            get {
                return buffer;
            }
        }
    }
}
