/*
 * Read-only list view over a window of an array. The indexer reads items[index + offset] without
 * copying, so later writes to the array show through. Only Count, IsReadOnly and the indexer
 * getter work; mutators throw NotSupportedException, and searching, copying and enumeration throw
 * NotImplementedException.
 */
using System;
using System.Collections;
using System.Collections.Generic;

namespace Quasalia.Controls.SciChart.Wpf
{
    internal sealed class SymbolLoader<T> : IEnumerable<T>, IList<T>
    {
        private T[] items;
        private int offset;
        private int count;

        /// <summary>
        /// Nothing here checks offset and count against items.Length; the caller keeps offset +
        /// count within the array.
        /// </summary>
        internal SymbolLoader(T[] items, int offset, int count)
        {
            this.items = items;
            this.offset = offset;
            this.count = count;
        }

        internal SymbolLoader(T[] items)
        {
            this.items = items;
            // The offset stays at its default of 0, so the view covers the whole array.
            count = items.Length;
        }

        internal T[] Items
        {
            get { return items; }
        }

        internal int Offset
        {
            get { return offset;}
        }

        public int Count
        {
            get { return count; }
        }

        public int IndexOf(T item)
        {
            throw new NotImplementedException();
        }

        public void Insert(int index, T item)
        {
            throw new NotSupportedException();
        }

        public void RemoveAt(int index)
        {
            throw new NotSupportedException();
        }

        public T this[int index]
        {
            get
            {
                // The index is not checked against count. Example: with offset 3 and count 2,
                // index 5 reads items[8] when the array is long enough, and otherwise throws
                // IndexOutOfRangeException.
                return Items[index + Offset];
            }
            set
            {
                throw new NotImplementedException();
            }
        }

        public void Add(T item)
        {
            throw new NotSupportedException();
        }

        public void Clear()
        {
            throw new NotSupportedException();
        }

        public bool Contains(T item)
        {
            throw new NotImplementedException();
        }

        public void CopyTo(T[] array, int arrayIndex)
        {
            throw new NotImplementedException();
        }

        public bool IsReadOnly
        {
            get { return true; }
        }

        public bool Remove(T item)
        {
            throw new NotSupportedException();
        }

        public IEnumerator<T> GetEnumerator()
        {
            throw new NotImplementedException();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            throw new NotImplementedException();
        }
    }
}
