// Stand-in for the maker's application framework (Quasalia.Framework): view model base with
// property values kept by name, change notification, an error to show, and behaviours that are
// resolved from the container with this view model as their target and disposed with it.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using Microsoft.Practices.Unity;
using Quasalia.Framework.Core.Disposables;

namespace Quasalia.Framework.Core.Observability
{
    public abstract class ViewModelBase : INotifyPropertyChanged, IDisposable
    {
        private readonly Dictionary<string, object> _values = new Dictionary<string, object>();
        private readonly DisposableCollection _behaviours = new DisposableCollection();

        /// <summary>
        /// Set by the bootstrapper.
        /// </summary>
        internal static IUnityContainer Container { get; set; }

        public event PropertyChangedEventHandler PropertyChanged;

        public ExceptionViewModel Exception
        {
            get { return GetDynamicValue<ExceptionViewModel>(); }
            set { SetDynamicValue(value); }
        }

        public T GetDynamicValue<T>([CallerMemberName] string propertyName = null)
        {
            lock (_values)
            {
                object value;
                return _values.TryGetValue(propertyName, out value) ? (T)value : default(T);
            }
        }

        public void SetDynamicValue<T>(string propertyName, T value)
        {
            lock (_values)
            {
                object old;
                if (_values.TryGetValue(propertyName, out old) && Equals(old, value))
                    return;
                _values[propertyName] = value;
            }
            var handler = PropertyChanged;
            if (handler != null)
                handler(this, new PropertyChangedEventArgs(propertyName));
        }

        public void SetDynamicValue(object value, [CallerMemberName] string propertyName = null)
        {
            SetDynamicValue<object>(propertyName, value);
        }

        public void WithBehaviour<TBehaviour>()
        {
            var behaviour = Container.Resolve<TBehaviour>(new ParameterOverride("target", this));
            var disposable = behaviour as IDisposable;
            if (disposable != null)
                _behaviours.Add(disposable);
        }

        public virtual void Dispose()
        {
            _behaviours.Dispose();
        }
    }
}
