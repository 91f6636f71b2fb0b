/*
 * Paces redraws. With a maximum frame rate it runs a DispatcherTimer; otherwise it hooks
 * CompositionTarget.Rendering so renderAction runs once per WPF frame. isRendering is set before a
 * render starts and cleared in Render's finally block, so a tick that arrives while a render is
 * still running is skipped, not queued. Dispose stops whichever source was started.
 */
using System;
using System.Windows.Media;
using System.Windows.Threading;
using Quasalia.Controls.SciChart.Model;

namespace Quasalia.Controls.SciChart.Wpf
{
    internal class AssemblyDesigner : IDisposable
    {
        private readonly ComponentContext dispatcherFacade;
        private readonly Action renderAction;
        private DispatcherTimer timer;
        private volatile bool isRendering;
        private volatile bool isDisposed;

        internal AssemblyDesigner(double? maxFrameRate, ComponentContext dispatcherFacade, Action renderAction)
        {
            this.dispatcherFacade = dispatcherFacade;
            this.renderAction = renderAction;

            if (maxFrameRate.HasValue)
            {
                timer = new DispatcherTimer();
                // maxFrameRate passes through MathUtil.Clamp with 0 and 100 before 1000 is
                // divided by it. A result of 50 gives a 20 ms interval.
                timer.Interval = TimeSpan.FromMilliseconds(1000 / MathUtil.Clamp(maxFrameRate.Value, 0d, 100d));
                timer.Tick += OnTimerTick;
                timer.Start();
                // Returning here means the timer and the Rendering event are never both used.
                return;
            }

            CompositionTarget.Rendering += OnCompositionTargetRendering;
        }

        private void OnTimerTick(object sender, EventArgs e)
        {
            if (isRendering)
            {
                return;
            }

            isRendering = true;
            // Render is handed to NextRenderInvoker instead of being called here, and isRendering stays
            // true until Render's finally block runs.
            new NextRenderInvoker(Render);
        }

        private void Render()
        {
            try
            {
                renderAction();
            }
            finally
            {
                // In finally so an exception from renderAction cannot leave every later tick
                // skipped.
                isRendering = false;
            }
        }

        private void OnCompositionTargetRendering(object sender, EventArgs e)
        {
            if (isRendering)
            {
                return;
            }

            isRendering = true;

            // On the Rendering event, Render is called directly on the same thread.
            Render();
        }

        public void Dispose()
        {
            lock (this)
            {
                if (timer != null)
                {
                    timer.Stop();
                    timer.Tick -= OnTimerTick;
                    timer = null;
                }
                else if (!isDisposed)
                {
                    // The event unsubscription is posted through dispatcherFacade at Normal
                    // priority, and isDisposed stops a second Dispose from posting it again.
                    dispatcherFacade.JoinControl(UnsubscribeRendering, DispatcherPriority.Normal);
                }

                isDisposed = true;
            }
        }

        private void UnsubscribeRendering()
        {
            CompositionTarget.Rendering -= OnCompositionTargetRendering;
        }
    }

}
