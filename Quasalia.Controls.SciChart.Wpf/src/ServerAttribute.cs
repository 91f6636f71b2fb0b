/*
 * Fits a least-squares line through a list of y values, using each value's index as x: the
 * constructor stores slope and intercept once, and ViewReference evaluates the line at any x.
 */
using System;
using System.Collections;
using System.Collections.Generic;

using Quasalia.Controls.SciChart.Common.Extensions;

namespace Quasalia.Controls.SciChart.Wpf
{
    internal class ServerAttribute
    {
        private readonly double slope;
        private readonly double intercept;

        public ServerAttribute(IList yValues)
        {
            double x = 0;
            double y = 0;
            int n = yValues.Count;

            int i;
            for (i = 0; i < n; i++)
            {
                x += i;
                y += BuilderSettings.ToDouble((IComparable)yValues[i]);
            }

            x /= yValues.Count;
            y /= yValues.Count;

            double SSxy = 0;
            double SSxx = 0;

            for (int j = 0; j < n; j++)
            {
                SSxy += ((j - x) * (BuilderSettings.ToDouble((IComparable)yValues[j]) - y));
                SSxx += Math.Pow(j - x, 2);
            }

            // calculate regression
            this.slope = SSxy / SSxx;
            // Reads the slope through SelectClient, so it must follow the slope assignment; e.g. y
            // = 1, 3, 5 gives slope 4/2 = 2 and intercept 3 - 2*1 = 1.
            intercept = y - SelectClient * x;
        }

        public double ViewReference(double xForY)
        {
            return this.slope * xForY + intercept;
        }

        // y-intercept
        public double r_ => intercept;

        // slope 
        public double SelectClient => slope;
    }
}
