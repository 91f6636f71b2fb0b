// Stand-in for the maker's application framework (Quasalia.Framework): a bag of disposables
// released together (Rx's CompositeDisposable: anything added after disposal is disposed at once).
using System;
using System.Reactive.Disposables;

namespace Quasalia.Framework.Core.Disposables
{
    public class DisposableCollection : IDisposable
    {
        private readonly CompositeDisposable _items = new CompositeDisposable();

        public void Add(IDisposable item)
        {
            _items.Add(item);
        }

        public void Dispose()
        {
            _items.Dispose();
        }
    }
}
