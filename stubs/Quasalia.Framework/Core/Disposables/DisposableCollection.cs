// Stand-in for the maker's application framework (Quasalia.Framework): a bag of disposables
// released together; anything added after disposal is disposed at once.
using System;
using System.Collections.Generic;

namespace Quasalia.Framework.Core.Disposables
{
    public class DisposableCollection : IDisposable
    {
        private readonly List<IDisposable> _items = new List<IDisposable>();
        private bool _disposed;

        public void Add(IDisposable item)
        {
            lock (_items)
            {
                if (!_disposed)
                {
                    _items.Add(item);
                    return;
                }
            }
            item.Dispose();
        }

        public void Dispose()
        {
            IDisposable[] items;
            lock (_items)
            {
                _disposed = true;
                items = _items.ToArray();
                _items.Clear();
            }
            foreach (var item in items)
                item.Dispose();
        }
    }
}
