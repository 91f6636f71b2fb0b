/*
 * Holds an axis-aligned box as a pair of OutlineResolver limits and treats firstFont,
 * currentValues and currentId as its three axes. The constructor rejects any limit pair where a
 * component of max lies below the same component of min, and every method that builds a new box
 * goes back through that check. Sizes, center, volume and surface area are all read from the two
 * stored limits, and volume and area are cached on first use. Transform, the + operator, Union,
 * Intersect and Include each make a new box by taking per-component minimums and maximums.
 */
using System;
using System.Linq;
using Quasalia.Controls.SciChart.Wpf;

namespace Quasalia.Controls.SciChart.Wpf
{
    /// <summary>
    /// Axis-aligned box given by its minimum and maximum limits
    /// </summary>
    internal class FunctionSite
    {
        private OutlineResolver max;
        private OutlineResolver min;

        private double _volume;
        private double _surfaceArea;

        /// <summary>
        /// Constructor of a Box object with maximum and minimum values of limits
        /// </summary>
        /// <param name="min">limits minimum</param>
        /// <param name="max">limits maximum</param>
        public FunctionSite(OutlineResolver min, OutlineResolver max)
        {
            // Equal components pass this check, so a box of zero width on any axis is allowed. A
            // comparison with NaN is always false in C#, so NaN components are not rejected here.
            if (max.firstFont < min.firstFont || max.currentValues < min.currentValues || max.currentId < min.currentId)
                throw new ArgumentException("Lesser limit haven't to greater limit");
            this.min = min;
            this.max = max;
        }

        /// <summary>
        /// Return limits built from max and min limits
        /// </summary>
        public OutlineResolver Limits
        {
            get
            {
                // The result comes from OutlineResolver.InsertDeployment, with max passed before
                // min.
                return OutlineResolver.InsertDeployment(this.max, this.min);
            }
        }

        /// <summary>
        /// Return value of shift along X axis
        /// </summary>
        public double XSize
        {
            get
            {
                // The constructor check keeps this at zero or above for the limits it was given.
                // For example, min 1 and max 4 give 3.
                return this.max.firstFont - this.min.firstFont;
            }
        }

        /// <summary>
        /// Return value of shift along Y axis
        /// </summary>
        public double YSize
        {
            get
            {
                return this.max.currentValues - this.min.currentValues;
            }
        }

        /// <summary>
        /// Return value of shift along Z axis
        /// </summary>
        public double ZSize
        {
            get
            {
                return this.max.currentId - this.min.currentId;
            }
        }

        /// <summary>
        /// Box enclosing the eight corners of this box once processed with the given set
        /// </summary>
        /// <param name="boundary">set applied to the corners</param>
        public FunctionSite Transform(PartitionSet boundary)
        {
            // The eight rows pick each index from either the min limit (this[0]) or the max limit
            // (this[1]), and they cover every 0/1 combination in binary order, which gives all
            // corners of the box.
            OutlineResolver[] points = new OutlineResolver[]
            {
                new OutlineResolver(this[0][0], this[0][1], this[0][2]),
                new OutlineResolver(this[0][0], this[0][1], this[1][2]),
                new OutlineResolver(this[0][0], this[1][1], this[0][2]),
                new OutlineResolver(this[0][0], this[1][1], this[1][2]),
                new OutlineResolver(this[1][0], this[0][1], this[0][2]),
                new OutlineResolver(this[1][0], this[0][1], this[1][2]),
                new OutlineResolver(this[1][0], this[1][1], this[0][2]),
                new OutlineResolver(this[1][0], this[1][1], this[1][2])
            };
            // The bounds below are read from the points array after this call, so the returned box
            // reflects whatever CopyBuilder writes into those elements.
            OutlineResolver.CopyBuilder(points, boundary);
            OutlineResolver min = new OutlineResolver(double.MaxValue, double.MaxValue, double.MaxValue);
            OutlineResolver max = new OutlineResolver(double.MinValue, double.MinValue, double.MinValue);
            // Min starts at double.MaxValue and max starts at double.MinValue, so the first corner
            // replaces both seeds. Because each min component ends no higher than the matching max
            // component, the constructor check on the returned box passes for finite corner
            // values.
            for (int i = 0; i < 8; i++)
            {
                min.firstFont = Math.Min(min.firstFont, points[i].firstFont);
                min.currentValues = Math.Min(min.currentValues, points[i].currentValues);
                min.currentId = Math.Min(min.currentId, points[i].currentId);
                max.firstFont = Math.Max(max.firstFont, points[i].firstFont);
                max.currentValues = Math.Max(max.currentValues, points[i].currentValues);
                max.currentId = Math.Max(max.currentId, points[i].currentId);
            }
            return new FunctionSite(min, max);
        }

        /// <summary>
        /// Minimum value of space limits
        /// </summary>
        public OutlineResolver MinLimit
        {
            get { return this.min; }
        }

        /// <summary>
        /// Maximum value of space limits
        /// </summary>
        public OutlineResolver MaxLimit
        {
            get { return this.max; }
        }

        public OutlineResolver Center
        {
            get { return OutlineResolver.AllocateToolbox(OutlineResolver.AllocateToolbox(MinLimit, MaxLimit), 2); }
        }

        public static double GetFixedSize()
        {
            return 132;
        }

        public OutlineResolver GetCenter()
        {
            return OutlineResolver.ResolveImage(OutlineResolver.AllocateToolbox(MinLimit, MaxLimit), 0.5);
        }

        /// <summary>
        /// Middle of the box along X axis
        /// </summary>
        public double GetCenterX()
        {
            double delta = this.min.firstFont + this.max.firstFont;
            // For example, min 2 and max 6 give a delta of 8, so the center is 4.
            return delta * 0.5;
        }

        /// <summary>
        /// Volume of the box, computed once
        /// </summary>
        public double GetVolume()
        {
            // Zero marks the value as not yet computed. A box that is flat on any axis has volume
            // 0, so it recomputes on each call and still returns 0. For example, sizes 2, 3 and 4
            // give 24.
            if (_volume == 0)
                _volume = (this.max.firstFont - this.min.firstFont) * (this.max.currentValues - this.min.currentValues) * (this.max.currentId - this.min.currentId);
            return _volume;
        }

        /// <summary>
        /// Surface area of the box, computed once
        /// </summary>
        public double GetSurfaceArea()
        {
            // This is 2 × (XZ + YZ + XY), with zero marking the value as not yet computed, just as
            // in GetVolume. For example, sizes 2, 3 and 4 give 2 × (8 + 12 + 6) = 52.
            if (_surfaceArea == 0)
                _surfaceArea = (this.max.firstFont - this.min.firstFont) * (this.max.currentId - this.min.currentId) * 2 + (this.max.currentValues - this.min.currentValues) * (this.max.currentId - this.min.currentId) * 2 + (this.max.firstFont - this.min.firstFont) * (this.max.currentValues - this.min.currentValues) * 2;
            return _surfaceArea;
        }

        /// <summary>
        /// Minimum limits at index 0, maximum limits at index 1
        /// </summary>
        public OutlineResolver this[int index]
        {
            get
            {
                if (index == 0)
                    return this.MinLimit;
                else if (index == 1)
                    return this.MaxLimit;
                // Only 0 and 1 are valid, and every other index throws.
                throw new IndexOutOfRangeException();
            }
        }

        /// <summary>
        /// Join of 2 boxes
        /// </summary>
        /// <param name="lop">first box</param>
        /// <param name="rop">second box</param>
        /// <returns>box with limits from both boxes</returns>
        public static FunctionSite operator +(FunctionSite lop, FunctionSite rop)
        {
            // The result encloses both boxes: X ranges [0,2] and [1,5] become [0,5]. A min of mins
            // can never exceed a max of maxes, so the constructor check always holds.
            OutlineResolver min = new OutlineResolver();
            min.firstFont = Math.Min(lop.MinLimit.firstFont, rop.MinLimit.firstFont);
            min.currentValues = Math.Min(lop.MinLimit.currentValues, rop.MinLimit.currentValues);
            min.currentId = Math.Min(lop.MinLimit.currentId, rop.MinLimit.currentId);
            OutlineResolver max = new OutlineResolver();
            max.firstFont = Math.Max(lop.MaxLimit.firstFont, rop.MaxLimit.firstFont);
            max.currentValues = Math.Max(lop.MaxLimit.currentValues, rop.MaxLimit.currentValues);
            max.currentId = Math.Max(lop.MaxLimit.currentId, rop.MaxLimit.currentId);
            FunctionSite b = new FunctionSite(min, max);
            return b;
        }

        public static FunctionSite Union(FunctionSite lop, FunctionSite rop)
        {
            // This applies the same per-component min and max rule as the + operator, but writes
            // the values into OutlineResolver.containerInstance instead of new instances.
            OutlineResolver min = OutlineResolver.containerInstance;
            min.firstFont = Math.Min(lop.MinLimit.firstFont, rop.MinLimit.firstFont);
            min.currentValues = Math.Min(lop.MinLimit.currentValues, rop.MinLimit.currentValues);
            min.currentId = Math.Min(lop.MinLimit.currentId, rop.MinLimit.currentId);
            OutlineResolver max = OutlineResolver.containerInstance;
            max.firstFont = Math.Max(lop.MaxLimit.firstFont, rop.MaxLimit.firstFont);
            max.currentValues = Math.Max(lop.MaxLimit.currentValues, rop.MaxLimit.currentValues);
            max.currentId = Math.Max(lop.MaxLimit.currentId, rop.MaxLimit.currentId);
            return new FunctionSite(min, max);
        }

        public static FunctionSite Intersect(FunctionSite lop, FunctionSite rop)
        {
            // This keeps the overlap: the larger of the two mins and the smaller of the two maxes
            // on each axis. Disjoint X ranges [0,2] and [3,5] give min 3 and max 2, so the
            // constructor throws ArgumentException. Touching ranges [0,2] and [2,5] give a
            // zero-width [2,2], which is accepted.
            OutlineResolver min = OutlineResolver.containerInstance;
            min.firstFont = Math.Max(lop.MinLimit.firstFont, rop.MinLimit.firstFont);
            min.currentValues = Math.Max(lop.MinLimit.currentValues, rop.MinLimit.currentValues);
            min.currentId = Math.Max(lop.MinLimit.currentId, rop.MinLimit.currentId);
            OutlineResolver max = OutlineResolver.containerInstance;
            max.firstFont = Math.Min(lop.MaxLimit.firstFont, rop.MaxLimit.firstFont);
            max.currentValues = Math.Min(lop.MaxLimit.currentValues, rop.MaxLimit.currentValues);
            max.currentId = Math.Min(lop.MaxLimit.currentId, rop.MaxLimit.currentId);
            return new FunctionSite(min, max);
        }

        public static FunctionSite Include(FunctionSite lop, OutlineResolver rop)
        {
            // This widens the box just enough to contain the point rop. A point already inside the
            // box gives back the same limits.
            OutlineResolver min = OutlineResolver.containerInstance;
            min.firstFont = Math.Min(lop.MinLimit.firstFont, rop.firstFont);
            min.currentValues = Math.Min(lop.MinLimit.currentValues, rop.currentValues);
            min.currentId = Math.Min(lop.MinLimit.currentId, rop.currentId);
            OutlineResolver max = OutlineResolver.containerInstance;
            max.firstFont = Math.Max(lop.MaxLimit.firstFont, rop.firstFont);
            max.currentValues = Math.Max(lop.MaxLimit.currentValues, rop.currentValues);
            max.currentId = Math.Max(lop.MaxLimit.currentId, rop.currentId);
            return new FunctionSite(min, max);
        }
    }
}
