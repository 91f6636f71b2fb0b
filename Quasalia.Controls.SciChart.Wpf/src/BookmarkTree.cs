/*
 * Provides two task helpers. FromResult wraps a value in a task that has already finished, and
 * GetScheduler returns the same shared ContextLayout on every call. ContextLayout runs each task
 * on the thread that queues or inlines it, keeps no queue, and reports a concurrency level of one.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace Quasalia.Controls.SciChart.Wpf
{
    internal static class BookmarkTree
    {
        private static readonly ContextLayout scheduler = new ContextLayout();
        
        /// <summary>
        /// Returns a task already completed with result, so awaiting it continues synchronously.
        /// </summary>
        internal static Task<T> FromResult<T>(T result)
        {
            var completionSource = new TaskCompletionSource<T>();
            completionSource.SetResult(result);
            return completionSource.Task;
        }

        internal static TaskScheduler GetScheduler() { return scheduler; }
    }

    internal class ContextLayout : TaskScheduler
    {
        protected override void QueueTask(Task task)
        {
            // The task runs at once on the caller's thread. The returned flag is dropped, so a
            // task that has already started elsewhere is simply not run again.
            var ignored = TryExecuteTask(task);
        }

        protected override bool TryExecuteTaskInline(Task task, bool taskWasPreviouslyQueued)
        {
            return TryExecuteTask(task);
        }

        protected override IEnumerable<Task> GetScheduledTasks()
        {
            return Enumerable.Empty<Task>();
        }

        public override int MaximumConcurrencyLevel
        {
            get { return 1; }
        }
    }
}
