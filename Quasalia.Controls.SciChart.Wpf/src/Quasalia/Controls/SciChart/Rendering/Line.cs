/*
 * Stores a 2D segment as float tail and head coordinates and reports its straight-line length.
 */
using System;

namespace Quasalia.Controls.SciChart.Rendering
{
    public struct Line
    {
        public float tailX, tailY, headX, headY;
        public Line(float x1, float y1, float x2, float y2)
        {
            tailX = x1;
            tailY = y1;
            headX = x2;
            headY = y2;
        }

        public float Length
        {
            get
            {
                // Euclidean distance is computed in double and narrowed to float; tail (0,0) and
                // head (3,4) give 5.
                return (float)Math.Sqrt((tailX - headX) * (tailX - headX) + (tailY - headY) * (tailY - headY));
            }
        }
    }
}
