using System.Collections;
using Quasalia.Controls.SciChart.Model.DataSeries;
using System;
using System.Collections.Generic;

namespace Quasalia.Controls.SciChart.Wpf
{
    /// <summary>
    /// Abstract list-like column that forwards every member to the storage in sq and exposes it
    /// through both the generic and the non-generic list members. Derived classes share that
    /// storage through the protected field.
    /// </summary>
    internal abstract class PageOptions<T> : ISeriesColumn<T>
    {
        /// <summary>
        /// All storage lives here. It is created by the field initializer, so every instance has
        /// its own sq before any derived constructor body runs.
        /// </summary>
        protected RegistryStream<T> sq = new ServerFactory<T>(128);

        protected PageOptions() { }

        /// <summary>
        /// Returns a view over a range of the underlying data array, clipped to the bounds of this collection
        /// </summary>
        public virtual SymbolLoader<T> CopyBuilder(int startIndex, int count)
        {
            // A start past the end is pulled back to Count, so the view is empty instead of out of
            // range. For example, with Count 10 and startIndex 12, the start becomes 10 and the
            // length 0.
            var clippedStart = startIndex > Count ? Count : startIndex;
            // The length is cut to what remains after the start. With Count 10, startIndex 8 and
            // count 5, the view covers indices 8 and 9, length 2.
            var length = Math.Min(Count - clippedStart, count);
            // The bounds of the view come from Count, not from the length of the array it wraps.
            return new SymbolLoader<T>(sq.TestSelection, clippedStart, length);
        }

        /// <summary>
        /// Returns the original underlying data array for fast read-only access.
        /// The caller MUST NOT modify the contents of the array returned.
        /// </summary>
        public T[] TestSelection()
        {
            // Callers must not write to this array and should read only up to Count, as
            // CopyBuilder does.
            return sq.TestSelection;
        }

        /// <summary>
        /// Adds an item to the <see cref="T:System.Collections.Generic.ICollection`1"/>.
        /// </summary>
        /// <param name="item">The object to add to the <see cref="T:System.Collections.Generic.ICollection`1"/>.</param>
        /// <exception cref="T:System.NotSupportedException">The <see cref="T:System.Collections.Generic.ICollection`1"/> is read-only. </exception>
        public void Add(T item)
        {
            sq.Add(item);
        }

        /// <summary>
        /// Adds an item to the <see cref="T:System.Collections.IList"/>.
        /// </summary>
        /// <param name="value">The object to add to the <see cref="T:System.Collections.IList"/>.</param>
        /// <returns>
        /// The position into which the new element was inserted.
        /// </returns>
        /// <exception cref="T:System.NotSupportedException">The <see cref="T:System.Collections.IList"/> is read-only.-or- The <see cref="T:System.Collections.IList"/> has a fixed size. </exception>
        public int Add(object value)
        {
            // Goes through the non-generic IList of sq, so the type checks on value are those of
            // sq, not the (T) cast used by Insert and Remove.
            return ((IList)sq).Add(value);
        }

        /// <summary>
        /// Determines whether the <see cref="T:System.Collections.IList"/> contains a specific value.
        /// </summary>
        /// <param name="value">The object to locate in the <see cref="T:System.Collections.IList"/>.</param>
        /// <returns>
        /// true if the <see cref="T:System.Object"/> is found in the <see cref="T:System.Collections.IList"/>; otherwise, false.
        /// </returns>
        public bool Contains(object value)
        {
            // Unlike IndexOf(object), no ChangeType conversion is applied before the call, so the
            // two can treat a value of another type differently.
            return ((IList)sq).Contains(value);
        }

        /// <summary>
        /// Removes all items from the <see cref="T:System.Collections.Generic.ICollection`1"/>.
        /// </summary>
        /// <exception cref="T:System.NotSupportedException">The <see cref="T:System.Collections.Generic.ICollection`1"/> is read-only.</exception>
        public void Clear()
        {
            sq.Clear();
        }

        /// <summary>
        /// Determines the index of a specific item in the <see cref="T:System.Collections.IList"/>.
        /// </summary>
        /// <param name="value">The object to locate in the <see cref="T:System.Collections.IList"/>.</param>
        /// <returns>
        /// The index of <paramref name="value"/> if found in the list; otherwise, -1.
        /// </returns>
        public int IndexOf(object value)
        {
            // The empty check comes first, so on an empty column any value gives -1, even one that
            // cannot be converted. Otherwise the value is converted to T with Convert.ChangeType,
            // so an int 5 is searched as the double 5.0 in a double column. A value that cannot be
            // converted throws from Convert.ChangeType. With a null provider, strings are read
            // using the current culture.
            return Count == 0 ? -1 : IndexOf((T)Convert.ChangeType(value, typeof(T), null));
        }

        /// <summary>
        /// Inserts an item to the <see cref="T:System.Collections.IList"/> at the specified index.
        /// </summary>
        /// <param name="index">The zero-based index at which <paramref name="value"/> should be inserted.</param>
        /// <param name="value">The object to insert into the <see cref="T:System.Collections.IList"/>.</param>
        /// <exception cref="T:System.ArgumentOutOfRangeException"><paramref name="index"/> is not a valid index in the <see cref="T:System.Collections.IList"/>.</exception>
        /// <exception cref="T:System.NotSupportedException">The <see cref="T:System.Collections.IList"/> is read-only.-or- The <see cref="T:System.Collections.IList"/> has a fixed size. </exception>
        public void Insert(int index, object value)
        {
            // Direct cast with no conversion: a value that is not a T throws InvalidCastException.
            sq.Insert(index, (T)value);
        }

        /// <summary>
        /// Removes the first occurrence of a specific object from the <see cref="T:System.Collections.IList"/>.
        /// </summary>
        /// <param name="value">The object to remove from the <see cref="T:System.Collections.IList"/>.</param>
        /// <exception cref="T:System.NotSupportedException">The <see cref="T:System.Collections.IList"/> is read-only.-or- The <see cref="T:System.Collections.IList"/> has a fixed size. </exception>
        public void Remove(object value)
        {
            // Same cast rule as Insert(object). The result of the removal is discarded, so whether
            // anything was removed is not reported.
            sq.Remove((T)value);
        }

        /// <summary>
        /// Determines whether the <see cref="T:System.Collections.Generic.ICollection`1"/> contains a specific value.
        /// </summary>
        /// <returns>
        /// true if <paramref name="item"/> is found in the <see cref="T:System.Collections.Generic.ICollection`1"/>; otherwise, false.
        /// </returns>
        /// <param name="item">The object to locate in the <see cref="T:System.Collections.Generic.ICollection`1"/>.</param>
        public bool Contains(T item)
        {
            return sq.Contains(item);
        }

        /// <summary>
        /// Copies all items in the List to the specified array
        /// </summary>
        public void CopyTo(T[] array, int arrayIndex)
        {
            sq.CopyTo(array, arrayIndex);
        }

        /// <summary>
        /// Removes the first occurrence of a specific object from the <see cref="T:System.Collections.Generic.ICollection`1"/>.
        /// </summary>
        /// <returns>
        /// true if <paramref name="item"/> was successfully removed from the <see cref="T:System.Collections.Generic.ICollection`1"/>; otherwise, false. This method also returns false if <paramref name="item"/> is not found in the original <see cref="T:System.Collections.Generic.ICollection`1"/>.
        /// </returns>
        /// <param name="item">The object to remove from the <see cref="T:System.Collections.Generic.ICollection`1"/>.</param>
        /// <exception cref="T:System.NotSupportedException">The <see cref="T:System.Collections.Generic.ICollection`1"/> is read-only.</exception>
        bool ICollection<T>.Remove(T item)
        {
            // Explicit, so it is reached only through ICollection<T>. It is the only remove here
            // that returns whether an item was found.
            return sq.Remove(item);
        }

        /// <summary>
        /// Returns the minimum element using the default comparer
        /// </summary>
        /// <returns>The minimum element</returns>
        public T GetMinimum()
        {
            return sq.JoinControl();
        }

        /// <summary>
        /// Returns the maximum element using the default comparer
        /// </summary>
        /// <returns>The maximum element</returns>
        public T GetMaximum()
        {
            return sq.CopyBuilder();
        }

        /// <summary>
        /// Adds an array of values to the Collection.
        /// </summary>
        public void AddRange(IEnumerable<T> items)
        {
            sq.BuildMenuItem(items);
        }

        /// <summary>
        /// Adds an array of values to the collection at the specified position.
        /// </summary>
        /// <param name="startIndex">Index to begin insertion</param>
        /// <param name="values">Values to insert</param>
        public void InsertRange(int startIndex, IEnumerable<T> values)
        {
            sq.ShowOptions(startIndex, values);
        }

        /// <summary>
        /// Remove a range of items from the collection.
        /// </summary>
        public void RemoveRange(int startIndex, int count)
        {
            sq.ResolveGroup(startIndex, count);
        }

        /// <summary>
        /// Removes item through sq. Unlike ICollection&lt;T&gt;.Remove, it does not return whether
        /// anything was removed.
        /// </summary>
        public void TestSelection(T item)
        {
            sq.Remove(item);
        }

        /// <summary>
        /// Determines the index of a specific item in the <see cref="T:System.Collections.Generic.IList`1"/>.
        /// </summary>
        /// <returns>
        /// The index of <paramref name="item"/> if found in the list; otherwise, -1.
        /// </returns>
        /// <param name="item">The object to locate in the <see cref="T:System.Collections.Generic.IList`1"/>.</param>
        public int IndexOf(T item)
        {
            return sq.IndexOf(item);
        }

        /// <summary>
        /// Inserts an item to the <see cref="T:System.Collections.Generic.IList`1"/> at the specified index.
        /// </summary>
        /// <param name="index">The zero-based index at which <paramref name="item"/> should be inserted.</param>
        /// <param name="item">The object to insert into the <see cref="T:System.Collections.Generic.IList`1"/>.</param>
        /// <exception cref="T:System.ArgumentOutOfRangeException"><paramref name="index"/> is not a valid index in the <see cref="T:System.Collections.Generic.IList`1"/>.</exception>
        /// <exception cref="T:System.NotSupportedException">The <see cref="T:System.Collections.Generic.IList`1"/> is read-only.</exception>
        public void Insert(int index, T item)
        {
            sq.Insert(index, item);
        }

        /// <summary>
        /// Removes the <see cref="T:System.Collections.Generic.IList`1"/> item at the specified index.
        /// </summary>
        /// <param name="index">The zero-based index of the item to remove.</param>
        /// <exception cref="T:System.ArgumentOutOfRangeException"><paramref name="index"/> is not a valid index in the <see cref="T:System.Collections.Generic.IList`1"/>.</exception>
        /// <exception cref="T:System.NotSupportedException">The <see cref="T:System.Collections.Generic.IList`1"/> is read-only.</exception>
        public void RemoveAt(int index)
        {
            sq.RemoveAt(index);
        }

        /// <summary>
        /// Gets or sets the element at the specified index.
        /// </summary>
        /// <returns>The element at the specified index.</returns>
        /// <exception cref="T:System.ArgumentOutOfRangeException"><paramref name="index"/> is not a valid index in the <see cref="T:System.Collections.Generic.IList`1"/>.</exception>
        /// <exception cref="T:System.NotSupportedException">The property is set and the <see cref="T:System.Collections.Generic.IList`1"/> is read-only.</exception>
        object IList.this[int index]
        {
            get { return sq[index]; }
            // A value of the wrong type throws InvalidCastException from the cast. Reads use the
            // indexer of sq directly, while writes go through its IList<T> indexer.
            set { ((IList<T>)sq)[index] = (T)value; }
        }

        /// <summary>
        /// Gets or sets the element at the specified index.
        /// </summary>
        /// <returns>The element at the specified index.</returns>
        /// <exception cref="T:System.ArgumentOutOfRangeException"><paramref name="index"/> is not a valid index in the <see cref="T:System.Collections.Generic.IList`1"/>.</exception>
        /// <exception cref="T:System.NotSupportedException">The property is set and the <see cref="T:System.Collections.Generic.IList`1"/> is read-only.</exception>
        public T this[int index]
        {
            get { return sq[index]; }
            // As with the object indexer, reads and writes reach different indexers of sq.
            set { ((IList<T>)sq)[index] = value; }
        }

        /// <summary>
        /// Copies all items in the List to the specified array
        /// </summary>
        public void CopyTo(Array array, int index)
        {
            ((IList)sq).CopyTo(array, index);
        }

        /// <summary>
        /// Gets the number of elements contained in the <see cref="T:System.Collections.Generic.ICollection`1"/>.
        /// </summary>
        /// <returns>The number of elements contained in the <see cref="T:System.Collections.Generic.ICollection`1"/>.</returns>
        public int Count { get { return sq.Count; } }

        /// <summary>
        /// Gets an object that can be used to synchronize access to the <see cref="T:System.Collections.ICollection"/>.
        /// </summary>
        /// <returns>
        /// An object that can be used to synchronize access to the collection.
        /// </returns>
        public object SyncRoot { get { return sq; } }

        /// <summary>
        /// Gets a value indicating whether access to the <see cref="T:System.Collections.Generic.ICollection`1"/> is synchronized (thread safe).
        /// For this implementation, this is false always.
        /// </summary>
        /// <returns>
        /// true if access to the <see cref="T:System.Collections.ICollection"/> is synchronized (thread safe); otherwise, false.
        /// </returns>
        public bool IsSynchronized { get { return false; } }

        /// <summary>
        /// Gets a value indicating whether the <see cref="T:System.Collections.Generic.ICollection`1"/> is read-only.
        /// </summary>
        /// <returns>true if the <see cref="T:System.Collections.Generic.ICollection`1"/> is read-only; otherwise, false.</returns>
        public bool IsReadOnly { get { return false; } }

        /// <summary>
        /// Gets a value indicating whether the <see cref="T:System.Collections.IList"/> has a fixed size.
        /// </summary>
        /// <returns>
        /// true if the <see cref="T:System.Collections.IList"/> has a fixed size; otherwise, false.
        /// </returns>
        public bool IsFixedSize { get { return false; } }

        /// <summary>
        /// Gets a bool indicating whether or not this instance contains any values.
        /// </summary>
        public bool HasValues { get { return sq.Count != 0; } }

        /// <summary>
        /// Returns an enumerator that iterates through the collection.
        /// </summary>
        /// <returns>
        /// A <see cref="T:System.Collections.Generic.IEnumerator`1"/> that can be used to iterate through the collection.
        /// </returns>
        public IEnumerator<T> GetEnumerator()
        {
            return sq.GetEnumerator();
        }

        /// <summary>
        /// Returns an enumerator that iterates through a collection.
        /// </summary>
        /// <returns>
        /// An <see cref="T:System.Collections.IEnumerator"/> object that can be used to iterate through the collection.
        /// </returns>
        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            // Returns the generic enumerator so both forms iterate the same sequence.
            return GetEnumerator();
        }
    }
}
