using System;
using System.Linq;
using Quasalia.Controls.SciChart.Utility;

namespace Quasalia.Controls.ValvoLor.Model.DataSeries
{
    /// <summary>
    /// A jagged array of ZSize rows by XSize columns, indexed [z, x]. Rows are shared by reference,
    /// not copied.
    /// </summary>
    class GridData<T> where T : IComparable
    {
        private int _xSize, _zSize;
        private T[][] _internalData;
        /// <summary>
        /// SyncRoot is provided for callers to lock on. No member of this class takes the lock
        /// itself.
        /// </summary>
        internal readonly object SyncRoot = new object();

        /// <summary>
        /// Constructor for GridData class.
        /// Creates a new GridData instance with the first element at 0th element.
        /// All internal data set to zeros.
        /// </summary>
        /// <param name="zSize">Z size of the grid (number of rows)</param>
        /// <param name="xSize">X size of the grid (number of columns)</param>
        internal GridData(int zSize, int xSize)
        {
            // Both sizes must be greater than 0, or the Guard checks in Clear reject them.
            Clear(zSize, xSize);
        }

        /// <summary>
        /// Direct access to the internal array
        /// </summary>
        internal T[][] InternalArray
        {
            get
            {
                return _internalData;
            }
        }

        internal int XSize
        {
            get
            {
                return _xSize;
            }
        }

        internal int ZSize
        {
            get
            {
                return _zSize;
            }
        }

        internal T this[int zIndex, int xIndex]
        {
            get
            {
                // No bounds checks are done here beyond the array's own.
                return _internalData[zIndex][xIndex];
            }
            set
            {
                _internalData[zIndex][xIndex] = value;
            }
        }

        /// <summary>
        /// Clears existing data and resizes internal size of the pixel array
        /// </summary>
        /// <param name="zSize">Z size of the grid (number of rows)</param>
        /// <param name="xSize">X size of the grid (number of columns)</param>
        internal void Clear(int zSize, int xSize)
        {
            Guard.Assert(xSize, "xSize").IsGreaterThan(0);
            Guard.Assert(zSize, "zSize").IsGreaterThan(0);

            _xSize = xSize;
            _zSize = zSize;

            // Every element starts as default(T), for example 0 for numeric types.
            _internalData = new T[zSize][];
            for (int zIndex = 0; zIndex < zSize; zIndex++)
            {
                _internalData[zIndex] = new T[xSize];
            }
        }

        /// <summary>
        /// Returns an entire row by zIndex
        /// </summary>
        /// <param name="zIndex">Z-index of the row</param>
        /// <returns></returns>
        internal T[] GetRowAt(int zIndex)
        {
            return _internalData[zIndex];
        }

        /// <summary>
        /// Sets an entire row at the specified zIndex. Throws if zIndex &lt; 0 
        /// or zIndex &gt; ZSize. Throws if array length != XSize
        /// </summary>
        /// <param name="zIndex">The zIndex of the row</param>
        /// <param name="row">An array to set to the array of the specified zIndex</param>
        internal void SetRowAt(int zIndex, T[] row)
        {
            Guard.Assert(zIndex, "zIndex").IsGreaterThanOrEqualTo(0);
            Guard.Assert(zIndex, "zIndex").IsLessThan(_zSize, "zSize");
            Guard.Assert(row.Length, "row.Length").IsEqualTo(_xSize, "xSize");
            // The caller's array is stored, not copied, so later edits to it change the grid.
            _internalData[zIndex] = row;
        }

        /// <summary>
        /// Adds a row to the head of the array, shifting everything down.
        /// The last row gets removed from the array. This is used for
        /// waterfall.
        /// </summary>
        /// <param name="row">The array to insert at 0th index</param>
        internal void PushRow(T[] row)
        {
            Guard.Assert(row.Length, "row.Length").IsEqualTo(_xSize, "xSize");
            // Rows are shifted from the bottom up so no row is overwritten before it moves. The
            // last row is dropped, and row 0 becomes the new array.
            for (int zIndex = _zSize - 1; zIndex > 0; zIndex--)
            {
                _internalData[zIndex] = _internalData[zIndex - 1];
            }
            _internalData[0] = row;
        }
    }
}
