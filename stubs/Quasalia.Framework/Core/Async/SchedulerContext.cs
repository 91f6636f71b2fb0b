// Stand-in for the maker's application framework (Quasalia.Framework): the UI and background
// schedulers, each usable by Rx (IScheduler) and by tasks (TaskScheduler).
using System;
using System.Reactive.Concurrency;
using System.Threading.Tasks;

namespace Quasalia.Framework.Core.Async
{
    public interface ISchedulerContext
    {
        SharedScheduler Dispatcher { get; }
        SharedScheduler Default { get; }
    }

    public class SchedulerContext : ISchedulerContext
    {
        public SchedulerContext(SharedScheduler dispatcher, SharedScheduler @default)
        {
            Dispatcher = dispatcher;
            Default = @default;
        }

        public SharedScheduler Dispatcher { get; private set; }
        public SharedScheduler Default { get; private set; }
    }

    public class SharedScheduler : IScheduler
    {
        private readonly TaskScheduler _taskScheduler;
        private readonly IScheduler _scheduler;

        public SharedScheduler(TaskScheduler taskScheduler, IScheduler scheduler)
        {
            _taskScheduler = taskScheduler;
            _scheduler = scheduler;
        }

        public DateTimeOffset Now
        {
            get { return _scheduler.Now; }
        }

        public IDisposable Schedule<TState>(TState state, Func<IScheduler, TState, IDisposable> action)
        {
            return _scheduler.Schedule(state, action);
        }

        public IDisposable Schedule<TState>(TState state, TimeSpan dueTime, Func<IScheduler, TState, IDisposable> action)
        {
            return _scheduler.Schedule(state, dueTime, action);
        }

        public IDisposable Schedule<TState>(TState state, DateTimeOffset dueTime, Func<IScheduler, TState, IDisposable> action)
        {
            return _scheduler.Schedule(state, dueTime, action);
        }

        public static implicit operator TaskScheduler(SharedScheduler scheduler)
        {
            return scheduler._taskScheduler;
        }
    }
}
