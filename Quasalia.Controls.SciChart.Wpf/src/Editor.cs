/*
 * Presents lists of floats, DateTimes or other comparable values as lists of doubles without
 * copying them. The abstract base holds the wrapped list and passes through the members that need
 * no conversion. Each subclass converts values on every read and write. Reads go from the stored
 * type to double, and writes and lookups turn the double into the stored type first. Lookups such
 * as Contains, IndexOf and Remove compare the converted value with the stored items.
 */
using System;
using System.Collections.Generic;

namespace Quasalia.Controls.SciChart.Wpf
{
    /// <summary>
    /// Shares the wrapped list with its creator, so changes through either one show in both.
    /// </summary>
    internal abstract class VectorInfo<T0> : IList<double>
        where T0 : IComparable
    {
        private IList<T0> items;

        protected VectorInfo(IList<T0> items) => 
            this.items = items;

        /// <summary>
        /// Gives subclasses the wrapped list itself.
        /// </summary>
        protected IList<T0> SelectClient => items;

        #region Implementation of ICollection

        /// <summary>
        /// Clear, Count, IsReadOnly and RemoveAt go straight to the wrapped list, because they need
        /// no value conversion.
        /// </summary>
        public void Clear() => 
            items.Clear();

        public int Count => items.Count;

        public bool IsReadOnly => items.IsReadOnly;

        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator() => GetEnumerator();
        #endregion

        #region Implementation of IList

        public                              abstract                              void Add(double item);

        public              abstract         bool Contains       (double item);

        public              abstract         void CopyTo       (double[] array, int arrayIndex);

        public                              abstract               bool Remove          (double item);

        public              abstract         IEnumerator<double> GetEnumerator();

        public              abstract         int IndexOf       (double item);

        public              abstract         void Insert       (int index, double item);

        public void RemoveAt(int index) => 
            items.RemoveAt(index);

        public         abstract         double this[int index] { get; set; }

        #endregion
    }
    /// <summary>
    /// Lookups narrow the double to float before comparing. For example, Contains(0.1) becomes 0.1f
    /// and matches a stored 0.1f. Enumeration converts through PathSet.bye, while the indexer and
    /// CopyTo use the plain widening cast.
    /// </summary>
    internal class ConnectionEditor : VectorInfo<float>
    {
        internal ConnectionEditor(IList<float> items) : base(items)
        {
        }

        private IList<float> values => base.SelectClient;

        public override void Add(double item) => 
            values.Add(FromDouble(item));

        public override bool Contains(double item) =>
            values.Contains(FromDouble(item));

        /// <summary>
        /// The array must have room for Count items from arrayIndex. Otherwise the array indexer
        /// throws part-way, after the earlier slots have been written.
        /// </summary>
        public override void CopyTo(double[] array, int arrayIndex)
        {
            var list = values;
            var count = list.Count;
            for (var i = 0; i < count; i++)
                array[i + arrayIndex] = ToDouble(list[i]);
        }

        public override bool Remove(double item) =>
            values.Remove(FromDouble(item));

        public override IEnumerator<double> GetEnumerator()
        {
            foreach (var point in values)
                yield return PathSet.bye(point);
        }

        public override int IndexOf(double item) => 
            values.IndexOf(FromDouble(item));

        public override void Insert(int index, double item) => 
            values.Insert(index, FromDouble(item));

        public override double this[int index]
        {
            get => ToDouble(values[index]);
            set => values[index] = FromDouble(value);
        }

        private static double ToDouble(float value) => 
            (double) value;

        private static float FromDouble(double value) => 
            (float) value;
    }
    /// <summary>
    /// DateTimes are read through PathSet.ViewReference and written through PathSet.byg. A lookup
    /// matches only when PathSet.byg returns exactly the stored DateTime.
    /// </summary>
    internal class MenuItemConverter : VectorInfo<DateTime>
    {
        internal MenuItemConverter(IList<DateTime> items) : base(items)
        {
        }

        private IList<DateTime> values => base.SelectClient;

        public override void Add(double item) =>
            values.Add(FromDouble(item));

        public override bool Contains(double item) =>
            values.Contains(FromDouble(item));

        public override void CopyTo(double[] array, int arrayIndex)
        {
            var list = values;
            var count = list.Count;
            for (var i = 0; i < count; i++)
                array[i + arrayIndex] = ToDouble(list[i]);
        }

        public override bool Remove(double item) =>
            values.Remove(FromDouble(item));

        public override IEnumerator<double> GetEnumerator()
        {
            foreach (var point in values)
                yield return PathSet.ViewReference(point);
        }

        public override int IndexOf(double item) => 
            values.IndexOf(FromDouble(item));

        public override void Insert(int index, double item) => 
            values.Insert(index, FromDouble(item));

        public override double this[int index]
        {
            get => ToDouble(values[index]);
            set => values[index] = FromDouble(value);
        }

        private static double ToDouble(DateTime value) => 
            PathSet.ViewReference(value);

        private static DateTime FromDouble(double value) => 
            PathSet.byg(value);
    }
    /// <summary>
    /// The two directions use different helpers. Reads go through the supplied converter's
    /// OpenResource, and writes go through PathSet.ViewReference with typeof(T).
    /// </summary>
    internal class StoreDesigner<T> : VectorInfo<T>
        where T : IComparable
    {
        private ActivityStack<T> converter;

        internal StoreDesigner(IList<T> items, ActivityStack<T> converter) : base(items) => 
            this.converter = converter;

        public override void Add(double item) =>
            base.SelectClient.Add(FromDouble(item));

        public override bool Contains(double item) =>
            base.SelectClient.Contains(FromDouble(item));

        public override void CopyTo(double[] array, int arrayIndex)
        {
            var list = base.SelectClient;
            var count = list.Count;
            for (var i = 0; i < count; i++)
                array[i + arrayIndex] = ToDouble(list[i]);
        }

        public override bool Remove(double item) =>
            base.SelectClient.Remove(FromDouble(item));

        public override IEnumerator<double> GetEnumerator()
        {
            foreach (var point in base.SelectClient)
                yield return ToDouble(point);
        }

        public override int IndexOf(double item) =>
            base.SelectClient.IndexOf(FromDouble(item));

        public override void Insert(int index, double item) =>
            base.SelectClient.Insert(index, FromDouble(item));

        public override double this[int index]         {
            get => ToDouble(base.SelectClient[index]);
            set => base.SelectClient[index] = FromDouble(value);
        }

        private double ToDouble(T value) => 
            this.converter.OpenResource(value);

        /// <summary>
        /// The cast through object throws InvalidCastException if the returned object is not a T.
        /// </summary>
        private static T FromDouble(double value) => 
            (T) (object) PathSet.ViewReference(value, typeof(T));
    }
    /// <summary>
    /// Both directions go through PathSet, using bye to read and ViewReference with typeof(T) to
    /// write.
    /// </summary>
    internal class DomainConverter<T> : VectorInfo<T>
        where T : IComparable
    {
        internal DomainConverter(IList<T> items) : base(items)
        {
        }

        public override void Add(double item) =>
            base.SelectClient.Add(FromDouble(item));

        public override bool Contains(double item) =>
            base.SelectClient.Contains(FromDouble(item));

        public override void CopyTo(double[] array, int arrayIndex)
        {
            var list = base.SelectClient;
            var count = list.Count;
            for (var i = 0; i < count; i++)
                array[i + arrayIndex] = ToDouble(list[i]);
        }

        public override bool Remove(double item) =>
            base.SelectClient.Remove(FromDouble(item));

        public override IEnumerator<double> GetEnumerator()
        {
            foreach (var point in base.SelectClient)
                yield return ToDouble(point);
        }

        public override int IndexOf(double item) =>
            base.SelectClient.IndexOf(FromDouble(item));

        public override void Insert(int index, double item) =>
            base.SelectClient.Insert(index, FromDouble(item));

        public override double this[int index]         {
            get => ToDouble(base.SelectClient[index]);
            set => base.SelectClient[index] = FromDouble(value);
        }

        private double ToDouble(T value) => 
            PathSet.bye(value);

        private static T FromDouble(double value) => 
            (T) (object) PathSet.ViewReference(value, typeof(T));
    }
}
