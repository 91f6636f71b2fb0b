// Stand-in for the market-analysis package (not served here): one price bar with its volume.
using System;
using Trady.Core.Infrastructure;

namespace Trady.Core.Infrastructure
{
    public interface IOhlcv
    {
        DateTime DateTime { get; }

        decimal Open { get; }

        decimal High { get; }

        decimal Low { get; }

        decimal Close { get; }

        decimal Volume { get; }
    }
}

namespace Trady.Core
{
    public class Candle : IOhlcv
    {
        public Candle(DateTime dateTime, decimal open, decimal high, decimal low, decimal close, decimal volume)
        {
            DateTime = dateTime;
            Open = open;
            High = high;
            Low = low;
            Close = close;
            Volume = volume;
        }

        public DateTime DateTime { get; }

        public decimal Open { get; }

        public decimal High { get; }

        public decimal Low { get; }

        public decimal Close { get; }

        public decimal Volume { get; }
    }
}
