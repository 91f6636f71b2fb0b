/*
 * Builds the coordinate calculator for an axis from an AxisParams bundle. It makes a StubSettings
 * when arg.bcn is set and arg.bcp is not null, otherwise a Window (logarithmic) when arg.bco is
 * set, otherwise a ClientTree. Every result gets arg.windowCache as its CoordinatesOffset before
 * it is returned.
 */
using Quasalia.Controls.SciChart.Helpers;
using Quasalia.Controls.SciChart.Numerics;
using Quasalia.Controls.SciChart.Numerics.CoordinateCalculators;
using Quasalia.Controls.SciChart.Visuals.Axes;

namespace Quasalia.Controls.SciChart.Wpf
{
    /// <summary>
    /// Holds no fields, so one instance can serve any number of calls.
    /// </summary>
    internal sealed class PartitionLoader : ICoordinateCalculatorFactory
    {
        public PartitionLoader()
        {

        }

        /// <summary>
        /// This class is used to create a tick-coordinate calculator instance that is used to convert data point to UI coordinate points and vice versa.
        /// </summary>
        public ICoordinateCalculator<double> New(AxisParams arg)
        {
            ICoordinateCalculator<double> cal;

            // Both conditions must hold; arg.bcn set with a null bcp falls through to the other
            // branches.
            if (arg.bcn && arg.bcp != null)
            {
                // categoryDisposed and fontSet are cast to int here to form an index range, while
                // the other branches pass them on unchanged.
                cal = new StubSettings(arg.filterCache, arg.addressHandle, arg.bcp,
                                                new IndexRange((int)arg.categoryDisposed, (int)arg.fontSet), arg.bcr,
                                                arg.bct, arg.bcu);
            }
            else if (arg.bco)
            {
                // Same arguments in the same order as the ClientTree branch; only the constructed
                // type differs.
                cal = new Window(arg.lastKeywords, arg.categoryDisposed, arg.fontSet, arg.bcm,
                                 arg.bcu, arg.bcq, arg.bcr, arg.bct);
            }
            else
            {
                cal = new ClientTree(arg.lastKeywords, arg.categoryDisposed, arg.fontSet, arg.bcm,
                                      arg.bcu, arg.bcq, arg.bcr, arg.bct);
            }

            if (cal == null)
            {
                throw new System.InvalidOperationException(string.Format("Unable to create a tick calculator instance.", new object[0]));
            }

            ((XmlFileHelper)cal).CoordinatesOffset = arg.windowCache;

            return cal;
        }
    }
}
