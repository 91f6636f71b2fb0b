using System;
using System.Windows;
using System.Windows.Media;
using System.Windows.Threading;

namespace Quasalia.Controls.SciChart.Wpf
{
    /// <summary>
    /// Provides a timer which, when disposed, will cease firing its callback
    /// </summary>
    internal class ToolboxInvoker : IDisposable
    {
        #region Fields

        private readonly ComponentContext dispatcher;
        private readonly Action callback;
        private DispatcherTimer timer;
        /// <summary>
        /// Set while a callback is in progress so that ticks arriving meanwhile are skipped instead
        /// of overlapping.
        /// </summary>
        private volatile bool isRunning;

        /// <summary>Determines whether the timer has been disposed.</summary>
        private volatile bool isDisposed;

        #endregion

        #region Constructors and Dispose

        /// <summary>
        /// Creates a new StoppableTimer. If an interval is provided it will be called on a schedule
        /// at that elapses at that rate, otherwise the render frame rate is considered
        /// </summary>
        /// <param name="framesPerSecond"></param>
        /// <param name="dispatcher">The dispatcher engine to notify after each timer tick</param>
        /// <param name="callback">A call back for after the timer has been serviced. Will end up on the UI thread</param>
        internal ToolboxInvoker(double? framesPerSecond, ComponentContext dispatcher, Action callback)
        {
            this.dispatcher = dispatcher;
            this.callback = callback;
            // A null rate selects the per-frame rendering event instead of a DispatcherTimer.
            if (framesPerSecond.HasValue)
            {
                this.timer = new DispatcherTimer();
                this.timer.Interval = TimeSpan.FromMilliseconds(1000d / MathUtil.Clamp(framesPerSecond.Value, 0d, 100d));
                this.timer.Tick += this.OnTimerTick;
                timer.Start();
            }
            else
            {
                // A composition target uses the GPU for rendering frame, so is tied to the monitor refresh rate.
                CompositionTarget.Rendering += this.OnRendering;
            }
        }

        /// <summary>Called when the timer has ticked</summary>
        private void OnTimerTick(object sender, EventArgs e)
        {
            // Skipped ticks are dropped, not queued.
            if (this.isRunning)
            {
                return;
            }

            this.isRunning = true;
            // isRunning is cleared only in InvokeCallback, so further ticks are ignored until it
            // has run.
            var unused = new NextRenderInvoker(this.InvokeCallback);
        }

        /// <summary>The callback</summary>
        private void InvokeCallback()
        {
            try
            {
                this.callback();
            }
            finally
            {
                // Cleared in finally so that an exception thrown by the callback does not block
                // every later tick.
                this.isRunning = false;
            }
        }

        /// <summary>Called when a frame is rendered</summary>
        private void OnRendering(object sender, EventArgs e)
        {
            if (this.isRunning)
            {
                return;
            }

            this.isRunning = true;
            // This runs synchronously on the thread raising Rendering, with no extra hop.
            this.InvokeCallback();
        }

        /// <summary>
        /// Disposes a Timer, which will cease firing events
        /// </summary>
        /// <remarks>A StoppableTimer shouldn't be disposed from within its own callback, there is a risk of
        /// deadlock</remarks>
        public void Dispose()
        {
            // Make sure we're not disposed by another thread
            lock (this)
            {
                // A timer is stopped on the calling thread, while the Rendering subscription must
                // be removed through the dispatcher.
                if (this.timer != null)
                {
                    this.timer.Stop();
                    this.timer.Tick -= this.OnTimerTick;
                    this.timer = null;
                }
                else if (!this.isDisposed)
                {
                    // To cope with dispatcher threads from another thread, use the dispatcher to unsubscribe
                    // from the rendering event, otherwise we get a cross threading exception
                    this.dispatcher.JoinControl(this.UnsubscribeRendering, DispatcherPriority.Normal);
                }

                this.isDisposed = true;
            }
        }

        private void UnsubscribeRendering()
        {
            // We are on the UI thread, so can subscribe/unsubscribe to the event handler directly.
            CompositionTarget.Rendering -= this.OnRendering;
        }

        #endregion
    }
}
