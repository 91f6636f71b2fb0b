/*
 * Holds four axis settings as plain fields behind get and set properties to satisfy IAxisParams;
 * each setter stores the value as given, with no validation, copying or change notification.
 */
using System;
using Quasalia.Controls.SciChart.Visuals.Axes;

namespace Quasalia.Controls.SciChart.Visuals.Axes
{
    public partial class PolarAxisParams : IAxisParams
    {
        private IRange _visibleRange;
        private IRange<double> _growBy;
        /// <summary>
        /// The deltas are typed only as IComparable, so the tick spacing is not tied to one numeric
        /// type.
        /// </summary>
        private IComparable _minorDelta;
        private IComparable _majorDelta;

        public IRange VisibleRange
        {
            get { return _visibleRange; }
            set { _visibleRange = value; }
        }

        public IRange<double> GrowBy
        {
            get { return _growBy; }
            set { _growBy = value; }
        }

        public IComparable MinorDelta
        {
            get { return _minorDelta; }
            set { _minorDelta = value; }
        }

        public IComparable MajorDelta
        {
            get { return _majorDelta; }
            set { _majorDelta = value; }
        }
    }
}
