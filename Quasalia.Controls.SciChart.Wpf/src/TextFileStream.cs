/*
 * Presents lists of float, DateTime or other comparable types as lists of double. The abstract
 * base holds the wrapped list and forwards the members that need no value conversion. Each
 * subclass converts incoming doubles to the stored type on writes and searches, and converts
 * stored values back to double on reads. The float wrapper uses plain casts, the DateTime wrapper
 * uses PageEditor, and the two generic wrappers write through PageEditor but read through either a
 * converter object or PageEditor.bwo.
 */
using System;
using System.Collections;
using System.Collections.Generic;

namespace Quasalia.Controls.SciChart.Wpf
{
    /// <summary>
    /// Provides an abstract base class for a <see cref="IList{T}"/> of primitive types that are stored in a list
    /// in memory. This class allows a consumer to access that data using an indexer as-if they were a <see cref="double"/>
    /// </summary>
    /// <typeparam name="T">The type used to store primitive data elements e.g. double, float, int</typeparam>
    internal abstract class TextFileStream<T> : IList<double> where T : IComparable
    {
        /// <summary>
        /// Kept by reference, so edits through the wrapper change the caller's list and edits to
        /// that list show through the wrapper.
        /// </summary>
        private readonly IList<T> _vectorList;

        /// <summary>
        /// Constructs an instance of <see cref="TextFileStream{T}"/>, wrapping a list of type <typeparamref name="T"/> in memory
        /// </summary>
        protected TextFileStream(IList<T> vectorList)
        {
            _vectorList = vectorList;
        }

        /// <summary>
        /// Gives subclasses the wrapped list so they can apply their own conversions.
        /// </summary>
        protected IList<T> JoinControl
        {
            get { return _vectorList; }
        }

        /// <summary>
        /// Clear, Count, IsReadOnly and RemoveAt pass straight through because they involve no
        /// element values.
        /// </summary>
        public void Clear()
        {
            _vectorList.Clear();            
        }

        public int Count
        {
            get { return _vectorList.Count; }
        }

        public bool IsReadOnly
        {
            get { return _vectorList.IsReadOnly; }
        }

        public abstract void Add(double item);

        public abstract bool Contains(double item);

        public abstract void CopyTo(double[] array, int arrayIndex);

        public abstract bool Remove(double item);

        public abstract IEnumerator<double> GetEnumerator();

        public abstract int IndexOf(double item);

        public abstract void Insert(int index, double item);

        public abstract double this[int index] { get; set; }

        /// <summary>
        /// The non-generic enumerator delegates to the subclass's converting one, so both yield
        /// doubles.
        /// </summary>
        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

        public void RemoveAt(int index)
        {
            _vectorList.RemoveAt(index);
        }
    }

    /// <summary>
    /// Implements an <see cref="IList{T}"/> of <see cref="double"/>. Used to wrap an <see cref="IList{T}"/> of <see cref="float"/>
    /// </summary>
    internal class WindowFactory : TextFileStream<float>
    {
        /// <summary>
        /// Constructs an instance of <see cref="WindowFactory"/>, wrapping a list of type <see cref="Single"/> in memory
        /// </summary>
        internal WindowFactory(IList<float> vectorList) : base(vectorList)
        {
        }

        public override void Add(double item)
        {
            // Narrowing to float loses precision: 0.1 is stored as a float and later reads back as
            // about 0.100000001490116.
            VectorList.Add(FromDouble(item));
        }

        public override bool Contains(double item)
        {
            // The item is narrowed before comparison, so matching uses float equality; for
            // example, 0.1 finds a stored 0.1f even though the two differ as doubles.
            return VectorList.Contains(FromDouble(item));
        }

        public override void CopyTo(double[] array, int arrayIndex)
        {
            var vectorList = VectorList;
            var count = vectorList.Count;
            // Writes Count values starting at arrayIndex. If the array is too short for that, the
            // write throws partway through, after earlier elements have already been copied.
            for (int i = 0; i < count; i++)
            {
                array[i + arrayIndex] = ToDouble(vectorList[i]);
            }
        }

        public override bool Remove(double item)
        {
            return VectorList.Remove(FromDouble(item));
        }

        public override IEnumerator<double> GetEnumerator()
        {
            // Conversion happens lazily, one element per step, as the caller enumerates.
            foreach (var value in VectorList)
            {
                yield return ToDouble(value);
            }
        }

        public override int IndexOf(double item)
        {
            return VectorList.IndexOf(FromDouble(item));
        }

        public override void Insert(int index, double item)
        {
            VectorList.Insert(index, FromDouble(item));
        }

        public override double this[int index]
        {
            get { return ToDouble(VectorList[index]); }
            set { VectorList[index] = FromDouble(value); }
        }

        private IList<float> VectorList
        {
            get { return JoinControl; }
        }

        /// <summary>
        /// Widening float to double is exact, so reads never add error beyond what was lost when
        /// the value was stored.
        /// </summary>
        private static double ToDouble(float value)
        {
            return value;
        }

        private static float FromDouble(double value)
        {
            // Values beyond float's range become infinity, and values keep only about 7
            // significant digits.
            return (float)value;
        }
    }    

    /// <summary>
    /// Wraps a DateTime list as doubles, with PageEditor doing the conversion in both directions.
    /// </summary>
    internal class BitmapScope : TextFileStream<DateTime>
    {
        internal BitmapScope(IList<DateTime> vectorList) : base(vectorList)
        {
        }

        public override void Add(double item)
        {
            VectorList.Add(FromDouble(item));
        }

        public override bool Contains(double item)
        {
            // The double is converted to a DateTime before searching, so matching follows DateTime
            // equality of the converted value.
            return VectorList.Contains(FromDouble(item));
        }

        public override void CopyTo(double[] array, int arrayIndex)
        {
            var vectorList = VectorList;
            var count = vectorList.Count;
            for (int i = 0; i < count; i++)
            {
                array[i + arrayIndex] = ToDouble(vectorList[i]);
            }
        }

        public override bool Remove(double item)
        {
            return VectorList.Remove(FromDouble(item));
        }

        public override IEnumerator<double> GetEnumerator()
        {
            foreach (var value in VectorList)
            {
                yield return PageEditor.CopyBuilder(value);
            }
        }

        public override int IndexOf(double item)
        {
            return VectorList.IndexOf(FromDouble(item));
        }

        public override void Insert(int index, double item)
        {
            VectorList.Insert(index, FromDouble(item));
        }

        public override double this[int index]
        {
            get { return ToDouble(VectorList[index]); }
            set { VectorList[index] = FromDouble(value); }
        }

        private IList<DateTime> VectorList
        {
            get { return JoinControl; }
        }

        private static double ToDouble(DateTime value)
        {
            return PageEditor.CopyBuilder(value);
        }

        private static DateTime FromDouble(double value)
        {
            return PageEditor.bwq(value);
        }
    }

    /// <summary>
    /// Implements an <see cref="IList{T}"/> of <see cref="double"/>. Used to wrap an <see cref="IList{T}"/> whose values are converted by a converter
    /// </summary>
    internal class DirectoryDictionary<T> : TextFileStream<T> where T : IComparable
    {
        /// <summary>
        /// Used only for reading values out as doubles. Writes and searches convert through
        /// PageEditor instead.
        /// </summary>
        private ComponentEventArgs<T> _converter;

        internal DirectoryDictionary(IList<T> vectorList, ComponentEventArgs<T> converter) : base(vectorList)
        {
            _converter = converter;
        }

        public override void Add(double item)
        {
            JoinControl.Add(FromDouble(item));
        }

        public override bool Contains(double item)
        {
            return JoinControl.Contains(FromDouble(item));
        }

        public override void CopyTo(double[] array, int arrayIndex)
        {
            var vectorList = JoinControl;
            var count = vectorList.Count;
            for (int i = 0; i < count; i++)
            {
                array[i + arrayIndex] = ToDouble(vectorList[i]);
            }
        }

        public override bool Remove(double item)
        {
            return JoinControl.Remove(FromDouble(item));
        }

        public override IEnumerator<double> GetEnumerator()
        {
            foreach (var value in JoinControl)
            {
                yield return ToDouble(value);
            }
        }

        public override int IndexOf(double item)
        {
            return JoinControl.IndexOf(FromDouble(item));
        }

        public override void Insert(int index, double item)
        {
            JoinControl.Insert(index, FromDouble(item));
        }

        public override double this[int index]
        {
            get { return ToDouble(JoinControl[index]); }
            set { JoinControl[index] = FromDouble(value); }
        }

        /// <summary>
        /// Instance method because it needs the converter; FromDouble is static because PageEditor
        /// needs only the target type.
        /// </summary>
        private double ToDouble(T value)
        {
            return _converter.AttachXmlFile(value);
        }

        private static T FromDouble(double value)
        {
            // PageEditor returns an object, which is unboxed or cast to T. The cast throws if the
            // object is not a T.
            return (T)PageEditor.CopyBuilder(value, typeof(T));                        
        }
    }

    /// <summary>
    /// Same conversion scheme as DirectoryDictionary, except reads use PageEditor.bwo rather than a
    /// supplied converter.
    /// </summary>
    internal class ActivatorFactory<T> : TextFileStream<T> where T : IComparable
    {
        internal ActivatorFactory(IList<T> vectorList) : base(vectorList)
        {
        }

        public override void Add(double item)
        {
            JoinControl.Add(FromDouble(item));
        }

        public override bool Contains(double item)
        {
            return JoinControl.Contains(FromDouble(item));
        }

        public override void CopyTo(double[] array, int arrayIndex)
        {
            var vectorList = JoinControl;
            var count = vectorList.Count;
            for (int i = 0; i < count; i++)
            {
                array[i + arrayIndex] = ToDouble(vectorList[i]);
            }
        }

        public override bool Remove(double item)
        {
            return JoinControl.Remove(FromDouble(item));
        }

        public override IEnumerator<double> GetEnumerator()
        {
            foreach (var value in JoinControl)
            {
                yield return ToDouble(value);
            }
        }

        public override int IndexOf(double item)
        {
            return JoinControl.IndexOf(FromDouble(item));
        }

        public override void Insert(int index, double item)
        {
            JoinControl.Insert(index, FromDouble(item));
        }

        public override double this[int index]
        {
            get { return ToDouble(JoinControl[index]); }
            set { JoinControl[index] = FromDouble(value); }
        }

        private double ToDouble(T value)
        {
            return PageEditor.bwo(value);
        }

        private static T FromDouble(double value)
        {
            // Writes and searches go through the same type-directed PageEditor call as
            // DirectoryDictionary, so both wrappers store values the same way.
            return (T) PageEditor.CopyBuilder(value, typeof(T));
        }
    }
}
