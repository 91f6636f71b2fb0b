/*
 * A task scheduler that never queues. QueueTask runs the task at once on the queuing thread,
 * inline requests always run, it never reports pending tasks, and it allows one task at a time.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace Quasalia.Controls.SciChart.Wpf
{
    internal class TextFileResolver : TaskScheduler
    {
        protected override void QueueTask(Task task)
        {
            TryExecuteTask(task);
        }

        protected override bool TryExecuteTaskInline(Task task, bool taskWasPreviouslyQueued)
        {
            return TryExecuteTask(task);
        }

        protected override         IEnumerable<Task>                    GetScheduledTasks                       () => 
            Enumerable.                                                        Empty<Task>();

        public override int MaximumConcurrencyLevel => 1;
    }
}
