// Stand-in for the maker's application framework (Quasalia.Framework): a behaviour attached to a
// view model; what it subscribes with DisposeWith is released with it.
using System;
using Quasalia.Framework.Core.Disposables;

namespace Quasalia.Framework.Core.Behaviours
{
    public abstract class Behaviour<T> : IDisposable
    {
        private readonly DisposableCollection _disposables = new DisposableCollection();

        protected Behaviour(T target)
        {
            Target = target;
        }

        public T Target { get; private set; }

        internal void Add(IDisposable disposable)
        {
            _disposables.Add(disposable);
        }

        public virtual void Dispose()
        {
            _disposables.Dispose();
        }
    }

    public static class BehaviourExtensions
    {
        public static IDisposable DisposeWith<T>(this IDisposable disposable, Behaviour<T> owner)
        {
            owner.Add(disposable);
            return disposable;
        }
    }
}
