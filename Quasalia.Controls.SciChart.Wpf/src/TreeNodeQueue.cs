/*
 * Contract that applies values of T to an ISeriesColumn<T> in four shapes: a single value, a value
 * at an index, a sequence from an index, or a sequence over a start and a count. It also has two
 * flags and two parameterless methods.
 */
using System;
using System.Collections.Generic;
using Quasalia.Controls.SciChart.Model.DataSeries;

namespace Quasalia.Controls.SciChart.Wpf
{
    internal interface TreeNodeQueue<T>
        where T : IComparable
    {
        bool CopyBuilder { get; }
        bool JoinControl { get; }

        void BuildMenuItem(ISeriesColumn<T> column, T value);
        void ShowOptions(ISeriesColumn<T> column, int index, IEnumerable<T> values);

        void ResolveGroup(ISeriesColumn<T> column, int index, T value);
        void TestSelection(ISeriesColumn<T> column, int startIndex, int count, IEnumerable<T> values);

        void PublishStub();

        void ResolveImage();
    }
}
