using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Security;
using System.Threading;

namespace Quasalia.Controls.SciChart.Wpf
{
    /// <summary>
    /// Represents a strongly typed list of objects that can be accessed by index. Provides methods to search, sort, and manipulate lists.
    /// </summary>
    /// <typeparam name="T">The type of elements in the list.</typeparam>
    /// <filterpriority>1</filterpriority>
    internal partial class ServerFactory<T> : RegistryStream<T>, IList<T>, ICollection<T>, IEnumerable<T>, IList, ICollection,
        IEnumerable
    {
        /// <summary>
        /// Starting capacity for the parameterless constructor, and for the enumerable constructor
        /// when the source's length is not known in advance.
        /// </summary>
        private const int DefaultCapacity = 128;

        /// <summary>
        /// Zero-length backing array used whenever capacity is set to zero. It is shared by every
        /// list of the same T, so no allocation is needed.
        /// </summary>
        private static readonly T[] EmptyArray = new T[0];

        private T[] items;
        private int size;
        private object syncRoot;
        /// <summary>
        /// Every mutation increments this. Enumerators take a snapshot of it and throw once it
        /// differs.
        /// </summary>
        private int version; // Version up when mutated.

        /// <summary>
        /// Initializes a new instance of the List class that is empty and has the default initial capacity.
        /// </summary>
        public ServerFactory() : this(DefaultCapacity)
        {
        }

        /// <summary>
        /// Initializes a new instance of the List class that is empty and has the specified initial capacity.
        /// </summary>
        /// <param name="capacity">The number of elements that the new list can initially store.</param>
        /// <exception cref="T:System.ArgumentOutOfRangeException">capacity is less than 0.</exception>
        public ServerFactory(int capacity)
        {
            // Zero is accepted. The first Add then grows the array to 4 slots.
            if (capacity < 0)
                throw new ArgumentOutOfRangeException(PageScope.CopyBuilder(13564));
            items = new T[capacity];
        }

        /// <summary>
        /// Constructs a List, copying the contents of the given collection. The
        /// size and capacity of the new list will both be equal to the size of the
        /// given collection.
        /// </summary>
        /// <param name="collection"/>
        public ServerFactory(IEnumerable<T> collection)
        {
            if (collection == null)
                throw new ArgumentNullException(PageScope.CopyBuilder(13532));

            // A source with a known count is copied in one block, so size and capacity both equal
            // its count. For example, 5 elements give capacity 5, and the next Add grows it to 10.
            if (collection is ICollection<T> source)
            {
                int count = source.Count;
                items = new T[count];
                source.CopyTo(items, 0);
                size = count;
            }
            else
            {
                size = 0;
                // A sequence of unknown length starts at the default capacity and grows by
                // doubling through Add.
                items = new T[DefaultCapacity];

                using IEnumerator<T> enumerator = collection.GetEnumerator();
                while (enumerator.MoveNext())
                {
                    Add(enumerator.Current);
                }
            }
        }

        /// <summary>
        /// Gets the internal array that stores the elements of the list.
        /// </summary>
        public T[] TestSelection
        {
            // Returns the live backing array, not a copy. Its Length is the capacity, not Count,
            // and slots at or past Count hold default(T). Writes through it do not change version.
            get { return items; }
        }

        /// <summary>
        /// Capacity of the backing array. Setting it below Count throws. Any other new value
        /// reallocates and keeps the first Count elements.
        /// </summary>
        internal int q_
        {
            get { return items.Length; }
            set
            {
                if (value < size)
                    throw new ArgumentOutOfRangeException(PageScope.CopyBuilder(10395));
                // Setting the current capacity again is a no-op, so no reallocation happens.
                if (value != items.Length)
                {
                    if (value > 0)
                    {
                        T[] objArray = new T[value];
                        // Only the live prefix is copied. Trailing slots in the new array stay
                        // default(T).
                        if (size > 0)
                            Array.Copy(items, 0, objArray, 0, size);
                        // Capacity changes do not bump version. An enumerator in progress keeps
                        // working because it reads items afresh on each step.
                        items = objArray;
                    }
                    else
                        items = EmptyArray;
                }
            }
        }

        #region IList interface implementation

        bool IList.IsFixedSize => false;
        bool IList.IsReadOnly => false;
        bool ICollection.IsSynchronized => false;

        object ICollection.SyncRoot
        {
            get
            {
                // Created lazily. CompareExchange makes racing threads agree on one object: a
                // losing thread's new object is dropped, and every thread returns the stored one.
                if (syncRoot == null)
                    Interlocked.CompareExchange<object>(ref syncRoot, new object(), null);
                return syncRoot;
            }
        }

        // Methods implementing the non generic IList interface.
        /// <summary>
        /// Gets or sets the element at the specified index.
        /// </summary>
        /// <param name="index">The zero-based index of the element to get or set.</param>
        /// <returns>The element at the specified index.</returns>
        /// <filterpriority>1</filterpriority>
        object IList.this[int index]
        {
            get { return this[index]; }
            set
            {
                try
                {
                    // A value that is not a T is reported as ArgumentException instead of
                    // InvalidCastException.
                    this[index] = (T)value;
                }
                catch (InvalidCastException)
                {
                    throw new ArgumentException(string.Format(PageScope.CopyBuilder(13272), (object)value.GetType().Name));
                }
            }
        }

        int IList.Add(object item)
        {
            // Null is rejected here even when T is a reference type. The generic Add accepts null.
            if (item == null)
                throw new ArgumentNullException(PageScope.CopyBuilder(13345));
            try
            {
                Add((T)item);
            }
            catch (InvalidCastException)
            {
                throw new ArgumentException(string.Format(PageScope.CopyBuilder(13272), (object)item.GetType().Name));
            }
            // Add always appends, so the new item sits at Count - 1.
            return Count - 1;
        }

        [SecuritySafeCritical]
        bool IList.Contains(object item)
        {
            // The type check runs first, so the cast cannot throw. Values that are not T report
            // false.
            return FindPartition(item) && Contains((T)item);
        }

        void ICollection.CopyTo(Array array, int arrayIndex)
        {
            // A null array passes this check, and Array.Copy then throws ArgumentNullException.
            if (array != null && array.Rank != 1)
                throw new ArgumentException(PageScope.CopyBuilder(13354), PageScope.CopyBuilder(13403));

            try
            {
                // Copies only the first Count elements, never the spare capacity.
                Array.Copy(items, 0, array, arrayIndex, size);
            }
            catch (ArrayTypeMismatchException)
            {
                throw new ArgumentException(PageScope.CopyBuilder(13424));
            }
        }

        int IList.IndexOf(object item)
        {
            // Values that are not T return -1 without attempting the cast.
            return FindPartition(item) ? IndexOf((T)item) : -1;
        }

        void IList.Insert(int index, object item)
        {
            try
            {
                Insert(index, (T)item);
            }
            catch (InvalidCastException)
            {
                throw new ArgumentException(string.Format(PageScope.CopyBuilder(13272), (object)item.GetType().Name));
            }
        }

        [SecuritySafeCritical]
        void IList.Remove(object item)
        {
            // Values that are not T are ignored silently.
            if (!FindPartition(item))
                return;
            Remove((T)item);
        }

        #endregion

        #region ICollection<T> Implementation

        /// <summary>
        /// Gets the number of elements contained in the list.
        /// </summary>
        /// <value>The number of elements contained in the list.</value>
        /// <filterpriority>1</filterpriority>
        public int Count => size;

        bool ICollection<T>.IsReadOnly => false;

        /// <summary>
        /// Gets or sets the element at the specified index.
        /// </summary>
        /// <param name="index">The zero-based index of the element to get or set.</param>
        /// <returns>The element at the specified index.</returns>
        /// <filterpriority>1</filterpriority>
        public T this[int index]
        {
            get
            {
                if (index >= size)
                    return default(T);
                return items[index];
            }
            set
            {
                if (index >= size)
                    throw new ArgumentOutOfRangeException(PageScope.CopyBuilder(13461));
                items[index] = value;
                // Replacing an element counts as a mutation and invalidates open enumerators.
                version++;
            }
        }

        /// <summary>
        /// Adds the specified item to the list
        /// </summary>
        /// <param name="item">The item to add to the list</param>
        /// <filterpriority>1</filterpriority>
        public void Add(T item)
        {
            // Grows only when full. Growth doubles, so an empty array goes 4, 8, 16, and the
            // default goes 128, 256. This keeps Add amortized constant time.
            if (size == items.Length)
                FreeGroup(size + 1);
            T[] array = items;
            int index;
            // The item goes into the slot at the old size, and size has already moved past it.
            size = (index = size) + 1;
            array[index] = item;
            version++;
        }

        /// <summary>
        /// Removes all the items from the List
        /// </summary>
        /// <filterpriority>1</filterpriority>
        public void Clear()
        {
            // Clear the elements so that the gc can reclaim the references.
            if (size > 0)
            {
                // Only the live range needs clearing because slots past size are already
                // default(T). Clearing drops references so the GC can reclaim them. Capacity is
                // kept.
                Array.Clear(items, 0, size);
                size = 0;
            }

            // version bumps even when the list was already empty.
            version++;
        }

        /// <summary>
        /// Indicates whether the specified item is contained in the collection
        /// </summary>
        /// <param name="item">The item to search for in the collection</param>
        /// <returns>Whether the item is in the collection</returns>
        /// <filterpriority>1</filterpriority>
        public bool Contains(T item)
        {
            int i;
            // Null is matched with == so the comparer never has to handle a null argument.
            if (item == null)
            {
                for (i = 0; i < size; i++)
                {
                    if (items[i] == null)
                        return true;
                }

                return false;
            }


            // The default comparer uses IEquatable<T> when T implements it, which avoids boxing.
            EqualityComparer<T> instance = EqualityComparer<T>.Default;
            for (int index = 0; index < size; ++index)
            {
                if (instance.Equals(items[index], item))
                    return true;
            }

            return false;
        }

        /// <summary>
        /// Copies the elements of the <see cref="T:System.Collections.ICollection"/> to an <see cref="T:System.Array"/>, starting at a particular <see cref="T:System.Array"/> index.
        /// </summary>
        /// <param name="array">The one-dimensional <see cref="T:System.Array"/> that is the destination of the elements copied from <see cref="T:System.Collections.ICollection"/>. The <see cref="T:System.Array"/> must have zero-based indexing.</param>
        /// <param name="arrayIndex">The zero-based index in <paramref name="array"/> at which copying begins.</param>
        /// <exception cref="T:System.ArgumentNullException">
        /// <paramref name="array"/> is null.
        /// </exception>
        /// <exception cref="T:System.ArgumentOutOfRangeException">
        /// <paramref name="arrayIndex"/> is less than zero.
        /// </exception>
        /// <exception cref="T:System.ArgumentException">
        /// The number of elements in the source <see cref="T:System.Collections.ICollection"/> is greater than the available space from <paramref name="arrayIndex"/> to the end of the destination <paramref name="array"/>.
        /// </exception>
        /// <filterpriority>1</filterpriority>
        public void CopyTo(T[] array, int arrayIndex)
        {
            // Copies Count elements. Array.Copy throws for a null array, a negative index or too
            // little room.
            Array.Copy(items, 0, array, arrayIndex, size);
        }

        IEnumerator<T> IEnumerable<T>.GetEnumerator()
        {
            return new ConditionOptions(this);
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return new ConditionOptions(this);
        }

        /// <summary>
        /// Searches for the specified object and returns the zero-based index of the first occurrence within the entire <see cref="T:System.Collections.Generic.List`1"/>.
        /// </summary>
        /// <param name="item">The object to locate in the <see cref="T:System.Collections.ObjectModel.Collection`1"/>. The value can be null for reference types.</param>
        /// <returns>
        /// The zero-based index of the first occurrence of <paramref name="item"/> within the entire <see cref="T:System.Collections.ObjectModel.Collection`1"/>, if found; otherwise, –1.
        /// </returns>
        /// <filterpriority>1</filterpriority>
        public int IndexOf(T item)
        {
            // The search is bounded to Count. Otherwise a search for default(T) would match unused
            // slots past the end.
            return Array.IndexOf(items, item, 0, size);
        }

        /// <summary>
        /// Inserts an item into the <see cref="T:System.Collections.Generic.IList`1"/> at the specified index.
        /// </summary>
        /// <param name="index">The zero-based index at which <paramref name="item"/> should be inserted.</param>
        /// <param name="item">The object to insert into the <see cref="T:System.Collections.Generic.IList`1"/>.</param>
        /// <exception cref="T:System.ArgumentOutOfRangeException">
        /// <paramref name="index"/> is not a valid index in the <see cref="T:System.Collections.Generic.IList`1"/>.
        /// </exception>
        /// <exception cref="T:System.NotSupportedException">
        /// The <see cref="T:System.Collections.Generic.IList`1"/> is read-only.
        /// </exception>
        /// <filterpriority>1</filterpriority>
        public void Insert(int index, T item)
        {
            // Note that insertions at the end are legal.
            if (index > size)
                throw new ArgumentOutOfRangeException(PageScope.CopyBuilder(13461));
            // Grows before shifting so that the slot at position size exists for the shift.
            if (size == items.Length)
                FreeGroup(size + 1);
            if (index < size)
            {
                // Shifts the tail right by one. Array.Copy handles the overlapping ranges within
                // one array correctly.
                Array.Copy(items, index, items, index + 1, size - index);
            }

            items[index] = item;
            size++;
            version++;
        }

        /// <summary>
        /// Removes the first occurrence of the specified object from the <see cref="T:System.Collections.Generic.List`1"/>.
        /// </summary>
        /// <param name="item">The object to remove from the <see cref="T:System.Collections.ObjectModel.Collection`1"/>. The value can be null for reference types.</param>
        /// <returns>
        /// true if <paramref name="item"/> is successfully removed; otherwise, false. This method also returns false if <paramref name="item"/> was not found in the original <see cref="T:System.Collections.Generic.List`1"/>.
        /// </returns>
        /// <filterpriority>1</filterpriority>
        public bool Remove(T item)
        {
            // Only the first occurrence is removed.
            int index = IndexOf(item);
            if (index >= 0)
            {
                RemoveAt(index);
                return true;
            }

            return false;
        }

        /// <summary>
        /// Removes the item at the specified index
        /// </summary>
        /// <exception cref="T:System.ArgumentOutOfRangeException">
        /// <paramref name="index"/> is not a valid index in the <see cref="T:System.Collections.Generic.IList`1"/>.
        /// </exception>
        /// <param name="index">The index of the element to remove.</param>
        /// <filterpriority>1</filterpriority>
        public void RemoveAt(int index)
        {
            if (index >= size)
                throw new ArgumentOutOfRangeException(PageScope.CopyBuilder(13461));
            // Decrementing first makes size point at the slot vacated at the end.
            size--;
            if (index < size)
            {
                // Shifts the tail left by one. For example, with size 5 and index 1, size becomes
                // 4 and elements 2..4 move to 1..3.
                Array.Copy(items, index + 1, items, index, size - index);
            }

            // Clears the vacated last slot so no stale reference stays and slots past Count remain
            // default(T).
            items[size] = default(T);
            version++;
        }
        #endregion 

        private static bool FindPartition(object value)
        {
            // True for any T instance, or for null when T can hold null. For T = int, null gives
            // false.
            return value is T || value == null && default(T) == null;
        }

        public T CopyBuilder()
        {
            // Passes only the live range, starting at 0 with length Count.
            return WindowHelper.Maximum<T>(items, 0, Count);
        }

        public T JoinControl()
        {
            return WindowHelper.Minimum<T>(items, 0, Count);
        }

        public void BuildMenuItem(IEnumerable<T> collection)
        {
            ShowOptions(size, collection);
        }

        public ReadOnlyCollection<T> FindPartition()
        {
            // The read-only view wraps this list rather than copying it, so later changes show
            // through.
            return new ReadOnlyCollection<T>(this);
        }

        public void FindPartition(T[] array)
        {
            CopyTo(array, 0);
        }

        public void FindPartition(int index, T[] array, int arrayIndex, int count)
        {
            // Checks that index..index+count lies in the live range. Array.Copy rejects negative
            // values and a destination that is too small.
            if (size - index < count)
                throw new ArgumentException(PageScope.CopyBuilder(13472));
            Array.Copy(items, index, array, arrayIndex, count);
        }

        private void FreeGroup(int min)
        {
            if (items.Length >= min)
                return;
            // Doubling growth: 0 becomes 4, otherwise twice the length. If that is still short,
            // min wins; for example, length 128 with min 129 gives 256.
            int newCapacity = items.Length == 0 ? 4 : items.Length * 2;
            if (newCapacity < min)
            {
                newCapacity = min;
            }

            // Goes through the capacity setter so the copying lives in one place.
            q_ = newCapacity;
        }

        public ConditionOptions boi()
        {
            return new ConditionOptions(this);
        }

        public int FindPartition(T item, int index)
        {
            // index == Count is allowed; it searches zero elements and returns -1.
            if (index > size)
                throw new ArgumentOutOfRangeException(PageScope.CopyBuilder(13461));
            return Array.IndexOf(items, item, index, size - index);
        }

        public int FindPartition(T item, int index, int count)
        {
            if (index > size)
                throw new ArgumentOutOfRangeException(PageScope.CopyBuilder(13461));
            // Written as index > size - count rather than index + count > size, so a large count
            // cannot overflow int.
            if (count < 0 || index > size - count)
                throw new ArgumentOutOfRangeException(PageScope.CopyBuilder(13521));
            return Array.IndexOf(items, item, index, count);
        }

        public int FreeGroup(T item)
        {
            // Searches backwards from the last element over the whole list. An empty list gives -1
            // before any range check.
            return size == 0 ? -1 : ReduceToolbox(item, size - 1, size);
        }

        public int FreeGroup(T item, int index)
        {
            if (index >= size)
                throw new ArgumentOutOfRangeException(PageScope.CopyBuilder(13461));
            // Scans index + 1 elements backwards, which covers positions index down to 0.
            return ReduceToolbox(item, index, index + 1);
        }

        /// <summary>
        /// Backward search: index is the highest position and count elements are scanned toward the
        /// front, so count may be at most index + 1. For example, index 4 with count 3 scans 4, 3,
        /// 2.
        /// </summary>
        public int ReduceToolbox(T item, int index, int count)
        {
            if (Count != 0 && index < 0)
                throw new ArgumentOutOfRangeException(PageScope.CopyBuilder(13461));
            if (Count != 0 && count < 0)
                throw new ArgumentOutOfRangeException(PageScope.CopyBuilder(13553));
            // On an empty list any arguments return -1, because the sign checks above are skipped
            // when Count is zero.
            if (size == 0)
                return -1;
            if (index >= size)
                throw new ArgumentOutOfRangeException(PageScope.CopyBuilder(13461));
            if (count > index + 1)
                throw new ArgumentOutOfRangeException(PageScope.CopyBuilder(13553));
            return Array.LastIndexOf(items, item, index, count);
        }

        public void ResolveGroup(int index, int count)
        {
            if (index < 0)
                throw new ArgumentOutOfRangeException(PageScope.CopyBuilder(13461));
            if (count < 0)
                throw new ArgumentOutOfRangeException(PageScope.CopyBuilder(13521));
            // Written as size - index rather than index + count to avoid int overflow.
            if (size - index < count)
                throw new ArgumentOutOfRangeException(PageScope.CopyBuilder(13521));
            // A zero count leaves the list and version untouched.
            if (count > 0)
            {
                // Shrinking first makes size mark the start of the tail to clear.
                size -= count;
                if (index < size)
                    Array.Copy(items, index + count, items, index, size - index);
                Array.Clear(items, size, count);
                version++;
            }
        }

        public T[] boj()
        {
            // Exact-length copy. An empty list yields a fresh zero-length array, not the shared
            // one.
            T[] destinationArray = new T[size];
            Array.Copy(items, 0, destinationArray, 0, size);
            return destinationArray;
        }

        public void bok()
        {
            // Trims only when under 90% of capacity is in use, to skip reallocations that save
            // little. With capacity 128 the threshold is 115: 115 items keep the array, while 114
            // trims it to 114. An empty list drops to the shared empty array.
            int threshold = (int)(items.Length * 0.9);
            if (size >= threshold)
                return;
            q_ = size;
        }

        internal static IList<T> FindPartition(List<T> list)
        {
            // Wraps a System List<T>, not this type. Every member locks that list's own SyncRoot.
            return new WindowStack(list);
        }

        internal class WindowStack : IList<T>, ICollection<T>, IEnumerable<T>, IEnumerable
        {
            private readonly List<T> list;
            private readonly object syncRoot;

            internal WindowStack(List<T> list)
            {
                this.list = list;
                // Using the list's SyncRoot rather than a private object serializes this wrapper
                // with any other code locking that same object.
                syncRoot = ((ICollection)list).SyncRoot;
            }

            public int Count
            {
                get
                {
                    lock (syncRoot)
                    {
                        return list.Count;
                    }
                }
            }

            public bool IsReadOnly => ((ICollection<T>)list).IsReadOnly;

            public T this[int index]
            {
                get
                {
                    lock (syncRoot)
                    {
                        return list[index];
                    }
                }
                set
                {
                    lock (syncRoot)
                    {
                        list[index] = value;
                    }
                }
            }

            public void Add(T item)
            {
                lock (syncRoot)
                {
                    list.Add(item);
                }
            }

            public void Clear()
            {
                lock (syncRoot)
                {
                    list.Clear();
                }
            }

            public bool Contains(T item)
            {
                lock (syncRoot)
                {
                    return list.Contains(item);
                }
            }

            public void CopyTo(T[] array, int arrayIndex)
            {
                lock (syncRoot)
                {
                    list.CopyTo(array, arrayIndex);
                }
            }

            public bool Remove(T item)
            {
                lock (syncRoot)
                {
                    return list.Remove(item);
                }
            }

            IEnumerator IEnumerable.GetEnumerator()
            {
                lock (syncRoot)
                {
                    // The lock covers only creating the enumerator. Iterating happens outside it,
                    // so callers that enumerate must lock SyncRoot themselves.
                    return list.GetEnumerator();
                }
            }

            IEnumerator<T> IEnumerable<T>.GetEnumerator()
            {
                lock (syncRoot)
                {
                    return ((IEnumerable<T>)list).GetEnumerator();
                }
            }

            public int IndexOf(T item)
            {
                lock (syncRoot)
                {
                    return list.IndexOf(item);
                }
            }

            public void Insert(int index, T item)
            {
                lock (syncRoot)
                {
                    list.Insert(index, item);
                }
            }

            public void RemoveAt(int index)
            {
                lock (syncRoot)
                {
                    list.RemoveAt(index);
                }
            }
        }

        /// <summary>
        /// A struct enumerator: boi() returns it unboxed, so foreach over it allocates nothing. The
        /// interface GetEnumerator methods box it.
        /// </summary>
        public struct ConditionOptions : IEnumerator<T>,
            System.IDisposable,
            IEnumerator
        {
            private readonly ServerFactory<T> list;
            private readonly int version;
            private T current;
            private int index;

            internal ConditionOptions(ServerFactory<T> list)
            {
                this.list = list;
                index = 0;
                // Snapshot of version. Any later mutation of the list makes MoveNext and Reset
                // throw.
                version = list.version;
                current = default(T);
            }
            public T Current => current;

            object IEnumerator.Current
            {
                get
                {
                    // index 0 means before the first MoveNext, and size + 1 means past the end.
                    // The generic Current returns default(T) in those states instead of throwing.
                    if (index == 0 || index == list.size + 1)
                        throw new InvalidOperationException(PageScope.CopyBuilder(13581));
                    return Current;
                }
            }

            public void Dispose()
            {
            }

            public bool MoveNext()
            {
                ServerFactory<T> localList = list;
                // Fast path for an unchanged list with elements left. items is read on every step,
                // so it follows capacity changes.
                if (version == localList.version && index < localList.size)
                {
                    current = localList.items[index];
                    index++;
                    return true;
                }

                // Reached when the list changed, which throws, or when iteration is finished.
                return BuildMenuItem();
            }

            void IEnumerator.Reset()
            {
                if (version != list.version)
                    throw new InvalidOperationException(PageScope.CopyBuilder(13640));
                index = 0;
                current = default(T);
            }

            private bool BuildMenuItem()
            {
                if (version != list.version)
                    throw new InvalidOperationException(PageScope.CopyBuilder(13640));
                // Parks index past the end so the non-generic Current throws.
                index = list.size + 1;
                current = default(T);
                return false;
            }
        }
    }
}
