// Plain stand-in for the chart engine (a renderer is not rebuilt): visible ranges and the scroll clip mode.
using System;

namespace Quasalia.Controls.SciChart
{
    public class TimeSpanRange
    {
        public TimeSpanRange(TimeSpan min, TimeSpan max)
        {
            Min = min;
            Max = max;
        }

        public TimeSpan Min { get; }

        public TimeSpan Max { get; }
    }

    public enum ClipMode
    {
        None
    }
}
