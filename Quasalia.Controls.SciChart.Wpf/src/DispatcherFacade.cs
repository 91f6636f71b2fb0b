namespace Quasalia.Controls.SciChart.Wpf
{
    using System;
    using System.Windows.Threading;

    /// <summary>
    /// Extends possibilities of <see cref="Dispatcher"/> class.
    /// </summary>
    internal class DispatcherFacade : ComponentContext
    {
        /// <summary>
        /// A <see cref="Dispatcher"/> instance. <see langword="null"/> means that actions are performed synchronously.
        /// </summary>
        private Dispatcher dispatcher;

        /// <summary>
        /// Indicates, whether dispatcher is shut down or not.
        /// </summary>
        private static bool isShutDown = false;

        /// <summary>
        /// Initializes a new instance of the <see cref="DispatcherFacade"/> class.
        /// </summary>
        /// <param name="dispatcher">A <see cref="Dispatcher"/> instance.</param>
        public DispatcherFacade(Dispatcher dispatcher)
        {
            // The flag is static, so once ShutDown has been called every facade created later runs
            // its actions synchronously.
            if (!isShutDown)
            {
                this.dispatcher = dispatcher;
            }
        }

        /// <summary>
        /// Performs necessary action asynchronously, if a dispatcher is set. Otherwise, performs it synchronously.
        /// </summary>
        /// <param name="action">An <see cref="Action"/> to perform.</param>
        /// <param name="priority">Indicates in which order the <paramref name="action"/> should be processed.</param>
        public void CopyBuilder(Action action, DispatcherPriority priority)
        {
            if (this.dispatcher == null)
            {
                // With no dispatcher the action runs straight away on the calling thread.
                action();
                return;
            }

            // The operation is not awaited, so this method returns before the action runs, and any
            // exception is raised on the dispatcher thread.
            this.dispatcher.BeginInvoke(action, priority);
        }

        /// <summary>
        /// Performs given <see cref="Action"/> in synchronous manner.
        /// </summary>
        /// <param name="action">An <see cref="Action"/> to be performed.</param>
        /// <param name="priority">The priority according to <see cref="DispatcherPriority"/>.</param>
        public void JoinControl(Action action, DispatcherPriority priority)
        {
            // if the synchronization context is null then always execute synchronously, otherwise marshall to the correct thread
            if (this.dispatcher == null || this.dispatcher.CheckAccess())
            {
                action();
                return;
            }

            // From another thread this waits until the dispatcher has run the action.
            this.dispatcher.Invoke(action, priority);
        }

        /// <summary>
        /// Marks the dispatcher as shut down, so that new instances perform actions synchronously.
        /// </summary>
        public static void ShutDown()
        {
            isShutDown = true;
        }

        /// <summary>
        /// Returns a value indicating whether the dispatcher is shut down.
        /// </summary>
        /// <returns><see langword="true"/> if the dispatcher is shut down; otherwise, <see langword="false"/>.</returns>
        public static bool IsShutDown()
        {
            return isShutDown;
        }
    }
}
