// Plain stand-in for the chart engine (a renderer is not rebuilt): data series that store what is appended.
using System.Collections;
using System.Collections.Generic;

namespace Quasalia.Controls.SciChart.Model.DataSeries
{
    public interface IDataSeries
    {
        string SeriesName { get; set; }

        int Count { get; }

        IList XValues { get; }

        IList YValues { get; }

        void Clear();
    }

    public interface IDataSeries<TX, TY> : IDataSeries
    {
        new IList<TX> XValues { get; }

        new IList<TY> YValues { get; }
    }

    public interface IXyDataSeries<TX, TY> : IDataSeries<TX, TY>
    {
        void Append(TX x, TY y);

        void Append(IEnumerable<TX> x, IEnumerable<TY> y);
    }

    public interface IOhlcDataSeries : IDataSeries
    {
        IList OpenValues { get; }

        IList HighValues { get; }

        IList LowValues { get; }

        IList CloseValues { get; }
    }

    public interface IOhlcDataSeries<TX, TY> : IDataSeries<TX, TY>, IOhlcDataSeries
    {
        new IList<TY> OpenValues { get; }

        new IList<TY> HighValues { get; }

        new IList<TY> LowValues { get; }

        new IList<TY> CloseValues { get; }

        void Append(TX x, TY open, TY high, TY low, TY close);
    }

    public class XyDataSeries<TX, TY> : IXyDataSeries<TX, TY>
    {
        private readonly List<TX> xValues = new List<TX>();
        private readonly List<TY> yValues = new List<TY>();

        public string SeriesName { get; set; }

        public int Count => xValues.Count;

        public IList<TX> XValues => xValues;

        public IList<TY> YValues => yValues;

        IList IDataSeries.XValues => xValues;

        IList IDataSeries.YValues => yValues;

        public void Append(TX x, TY y)
        {
            xValues.Add(x);
            yValues.Add(y);
        }

        public void Append(IEnumerable<TX> x, IEnumerable<TY> y)
        {
            xValues.AddRange(x);
            yValues.AddRange(y);
        }

        public void Clear()
        {
            xValues.Clear();
            yValues.Clear();
        }
    }

    public class OhlcDataSeries<TX, TY> : IOhlcDataSeries<TX, TY>
    {
        private readonly List<TX> xValues = new List<TX>();
        private readonly List<TY> openValues = new List<TY>();
        private readonly List<TY> highValues = new List<TY>();
        private readonly List<TY> lowValues = new List<TY>();
        private readonly List<TY> closeValues = new List<TY>();

        public string SeriesName { get; set; }

        public int Count => xValues.Count;

        public IList<TX> XValues => xValues;

        /// <summary>
        /// The close values.
        /// </summary>
        public IList<TY> YValues => closeValues;

        public IList<TY> OpenValues => openValues;

        public IList<TY> HighValues => highValues;

        public IList<TY> LowValues => lowValues;

        public IList<TY> CloseValues => closeValues;

        IList IDataSeries.XValues => xValues;

        IList IDataSeries.YValues => closeValues;

        IList IOhlcDataSeries.OpenValues => openValues;

        IList IOhlcDataSeries.HighValues => highValues;

        IList IOhlcDataSeries.LowValues => lowValues;

        IList IOhlcDataSeries.CloseValues => closeValues;

        public void Append(TX x, TY open, TY high, TY low, TY close)
        {
            xValues.Add(x);
            openValues.Add(open);
            highValues.Add(high);
            lowValues.Add(low);
            closeValues.Add(close);
        }

        public void Clear()
        {
            xValues.Clear();
            openValues.Clear();
            highValues.Clear();
            lowValues.Clear();
            closeValues.Clear();
        }
    }
}
