/*
 * Builds and starts a two-keyframe double animation through chained calls. Target, Property,
 * FromTo, Duration and OnCompleted each store one setting and return the same instance, and Begin
 * reads them all to run the animation. If a setter is called twice, only the last value is kept.
 */
using System;
using System.Windows;
using System.Windows.Media.Animation;

namespace Quasalia.Controls.SciChart.Wpf
{
    internal class Queue
    {
        private TimeSpan duration;

        private UIElement target;
        private string propertyPath;
        private double from;
        private double to;
        private EventHandler completed;
    
        // Methods
        public Queue()
        {
        }

        public Queue Target(UIElement element)
        {
            this.target = element;
            return this;
        }

        public Queue FromTo(double from, double to)
        {
            this.from = from;
            this.to = to;
            return this;
        }

        public Queue Property(string path)
        {
            this.propertyPath = path;
            return this;
        }

        public Queue Duration(TimeSpan duration)
        {
            this.duration = duration;
            return this;
        }

        public Queue OnCompleted(EventHandler handler)
        {
            this.completed = handler;
            return this;
        }

        /// <summary>
        /// Target and Property must be set before Begin. If Duration was never set it stays zero,
        /// which puts both key frames at time zero.
        /// </summary>
        public void Begin()
        {
            SplineDoubleKeyFrame startFrame = new SplineDoubleKeyFrame
            {
                KeyTime = KeyTime.FromTimeSpan(System.TimeSpan.Zero),
                Value = this.from
            };
            // The second frame moves from the start value to the end value along a cubic spline.
            // Its control points make the motion start slowly, speed up, then settle gently at the
            // end.
            SplineDoubleKeyFrame endFrame = new SplineDoubleKeyFrame
            {
                KeyTime = KeyTime.FromTimeSpan(this.duration),
                KeySpline = new KeySpline { ControlPoint1 = new Point(0.73, 0.14), ControlPoint2 = new Point(0.1, 1.0) },
                Value = this.to
            };
            DoubleAnimationUsingKeyFrames animation = new DoubleAnimationUsingKeyFrames();
            animation.KeyFrames.Add(startFrame);
            animation.KeyFrames.Add(endFrame);
            Storyboard.SetTarget(animation, this.target);
            Storyboard.SetTargetProperty(animation, new PropertyPath(this.propertyPath, new object[0]));
            // The handler is attached to the animation rather than the storyboard, so it fires
            // when this single animation finishes.
            if (this.completed != null)
            {
                animation.Completed += this.completed;
            }
            // A new storyboard is built on each call, so Begin can run again after the settings
            // change.
            Storyboard storyboard = new Storyboard();
            storyboard.Children.Add(animation);
            storyboard.Begin();
        }
    }
}
