using System;
using System.Windows.Threading;

namespace Quasalia.Controls.SciChart.Wpf
{
    internal static class DispatcherHelper
    {
        /// <summary>
        /// Invokes the action on the dispatcher asynchronously
        /// (e.g. doesnt wait for the action to complete before continuing)
        /// </summary>
        /// <param name="dispatcher">The dispatcher.</param>
        /// <param name="action">The action.</param>
        internal static void BeginInvokeAction(this Dispatcher dispatcher, Action action)
        {
            // The call returns before the action runs; exceptions from it surface on the
            // dispatcher thread.
            dispatcher.BeginInvoke(action);
        }


        /// <summary>
        /// Invokes the action immediately when there is no dispatcher or when called on its thread, otherwise queues it on the dispatcher
        /// </summary>
        /// <param name="dispatcher">The dispatcher.</param>
        /// <param name="action">The action.</param>
        internal static void InvokeIfRequired(this Dispatcher dispatcher, Action action)
        {
            // A null dispatcher runs the action on the calling thread straight away.
            if (dispatcher == null || dispatcher.CheckAccess())
            {
                action();
            }
            else
            {
                // A call from another thread is queued and not waited on, so the action may run
                // after this method returns.
                dispatcher.BeginInvoke(action);
            }
        }
    }
}
