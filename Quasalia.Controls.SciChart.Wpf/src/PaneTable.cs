/*
 * Describes resampling with a factor and a ResamplingMode. RequiresResampling tests an index range
 * against a count, WithMode yields one for another mode, and Resample works on a whole list or an
 * index range.
 */
using System.Collections;

using Quasalia.Controls.SciChart.Numerics;

namespace Quasalia.Controls.SciChart.Wpf
{
    internal interface PaneTable
    {
        int ResamplingFactor { get; }
        ResamplingMode ResamplingMode { get; }
        bool RequiresResampling(IndexRange range, int count);
        PaneTable WithMode(ResamplingMode mode);
        IList Resample(IList values, int count);
        IList Resample(IList values, IndexRange range, int count);
    }
}
