/*
 * Holds a colour map of gradient stops, two numeric settings and an int array, with value equality
 * over part of that data.
 */
namespace Quasalia.Controls.SciChart.Wpf
{
    using System;
    using System.Windows.Media;

    internal class PathList
    {
        public GradientStop[] uriInstance;
        public double ps;
        public double windowCache;
        public int[] pu;

        public PathList() {
        }

        /// <summary>
        /// Two maps are equal when ps and windowCache match and both refer to the same GradientStop
        /// array, because array Equals compares references; pu is not compared.
        /// </summary>
        public override bool Equals(object obj)
        {
            bool d = false;
            PathList e = obj as PathList;
            if (e != null)
            {
                d =
                    (e.ps.Equals(this.ps) && e.windowCache.Equals(this.windowCache) &&
                     e.uriInstance.Length.Equals(this.uriInstance.Length))
                        ? e.uriInstance.Equals(this.uriInstance)
                        : false;
            }
            return d;
        }
    }
}
