/*
 * A mutable holder for one price bar. The constructor copies its six arguments into the properties
 * of the same names, and each can be replaced later. Nothing here enforces any relation between
 * High, Low, Open and Close.
 */
using System;

namespace Quasalia.Controls.SciChart.Example.Data
{
    /// <summary>
    /// One bar of price data with its traded volume.
    /// </summary>
    public class PriceBar
    {
        public PriceBar(DateTime dateTime, double open, double high, double low, double close, long volume)
        {
            DateTime = dateTime;
            Open = open;
            High = high;
            Low = low;
            Close = close;
            Volume = volume;
        }

        public DateTime DateTime { get; set; }

        public double Open { get; set; }

        public double High { get; set; }

        public double Low { get; set; }

        public double Close { get; set; }

        public long Volume { get; set; }
    }
}
