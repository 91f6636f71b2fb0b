// Stand-in for the maker's application framework (Quasalia.Framework): task continuations that
// pass a fault on untouched, and the bridge from a task to an observable that never errors.
using System;
using System.Reactive.Threading.Tasks;
using System.Threading.Tasks;

namespace Quasalia.Framework.Core.Async
{
    public class ExceptionOrResult<T>
    {
        internal ExceptionOrResult(T result)
        {
            Result = result;
        }

        internal ExceptionOrResult(Exception exception)
        {
            Exception = exception;
        }

        public bool IsFaulted
        {
            get { return Exception != null; }
        }

        public Exception Exception { get; private set; }
        public T Result { get; private set; }
    }

    public static class TaskEx
    {
        public static Task<T> FromResult<T>(T result)
        {
            return Task.FromResult(result);
        }
    }

    public static class TaskExtensions
    {
        public static Task<TResult> Then<T, TResult>(this Task<T> task, Func<T, TResult> next)
        {
            return Continue(task, next, TaskScheduler.Default);
        }

        public static Task<T> Then<T>(this Task<T> task, Action<T> next)
        {
            return task.Then(next, TaskScheduler.Default);
        }

        public static Task<T> Then<T>(this Task<T> task, Action<T> next, TaskScheduler scheduler)
        {
            return Continue(task, result =>
            {
                next(result);
                return result;
            }, scheduler);
        }

        public static Task Catch(this Task task, Action<Exception> handler)
        {
            return task.ContinueWith(t =>
            {
                if (t.IsFaulted)
                    handler(Unwrap(t));
            }, TaskScheduler.Default);
        }

        public static IObservable<ExceptionOrResult<T>> ToObservableEx<T>(this Task<T> task)
        {
            return task.ContinueWith(t => t.Status == TaskStatus.RanToCompletion
                    ? new ExceptionOrResult<T>(t.Result)
                    : new ExceptionOrResult<T>(t.IsFaulted ? Unwrap(t) : new TaskCanceledException(t)),
                TaskScheduler.Default).ToObservable();
        }

        private static Task<TResult> Continue<T, TResult>(Task<T> task, Func<T, TResult> next, TaskScheduler scheduler)
        {
            var completion = new TaskCompletionSource<TResult>();
            task.ContinueWith(t =>
            {
                if (t.IsFaulted)
                    completion.SetException(t.Exception.InnerExceptions);
                else if (t.IsCanceled)
                    completion.SetCanceled();
                else
                {
                    try
                    {
                        completion.SetResult(next(t.Result));
                    }
                    catch (Exception e)
                    {
                        completion.SetException(e);
                    }
                }
            }, scheduler);
            return completion.Task;
        }

        private static Exception Unwrap(Task task)
        {
            return task.Exception.Flatten().InnerException;
        }
    }
}
