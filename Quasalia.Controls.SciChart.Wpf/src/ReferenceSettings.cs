/*
 * Wraps a value in an already completed task, and exposes one shared scheduler that runs tasks on
 * the calling thread.
 */
using System.Threading.Tasks;

namespace Quasalia.Controls.SciChart.Wpf
{
    internal static class ReferenceSettings
    {
        private static readonly TextFileResolver scheduler = new TextFileResolver();

        internal static Task<T> ViewReference<T>(T d)
        {
            var source = new TaskCompletionSource<T>();
            source.SetResult(d);
            return source.Task;
        }

        internal static TaskScheduler ViewReference() => scheduler;
    }
}
