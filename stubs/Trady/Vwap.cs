// Stand-in for the market-analysis package (not served here): the volume-weighted average price.
using System.Collections.Generic;
using System.Linq;
using Trady.Core.Infrastructure;

namespace Trady.Analysis
{
    /// <summary>
    /// One computed value; null where it cannot be computed.
    /// </summary>
    public class AnalyzableTick<TTick>
    {
        internal AnalyzableTick(TTick tick)
        {
            Tick = tick;
        }

        public TTick Tick { get; }
    }
}

namespace Trady.Analysis.Extension
{
    public static class IndicatorExtension
    {
        /// <summary>
        /// For each candle: sum(typical price × volume) / sum(volume), the typical price being
        /// (high + low + close) / 3, over the last periodCount candles or, when it is null, over
        /// all candles so far. Only the candles from startIndex to endIndex (inclusive) are returned.
        /// </summary>
        public static IReadOnlyList<AnalyzableTick<decimal?>> Vwap(this IEnumerable<IOhlcv> inputs, int? periodCount = null, int? startIndex = null, int? endIndex = null)
        {
            var candles = inputs.ToList();
            int first = startIndex ?? 0;
            int last = endIndex ?? candles.Count - 1;
            var result = new List<AnalyzableTick<decimal?>>();
            for (int i = first; i <= last; i++)
            {
                int from = periodCount.HasValue ? i - periodCount.Value + 1 : 0;
                decimal? vwap = null;
                if (from >= 0)
                {
                    var window = candles.Skip(from).Take(i - from + 1);
                    decimal volume = window.Sum(c => c.Volume);
                    if (volume != 0)
                        vwap = window.Sum(c => (c.High + c.Low + c.Close) / 3 * c.Volume) / volume;
                }
                result.Add(new AnalyzableTick<decimal?>(vwap));
            }
            return result;
        }
    }
}
