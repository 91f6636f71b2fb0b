// Stand-in for the maker's application framework (Quasalia.Framework): a property as an
// observable, giving its current value on subscription and then each new value.
using System;
using System.ComponentModel;
using System.Linq.Expressions;
using System.Reactive.Linq;

namespace Quasalia.Framework.Core.Observability
{
    public static class PropertyObservableExtensions
    {
        public static IObservable<TProperty> WhenPropertyChanged<TSource, TProperty>(this TSource source, Expression<Func<TSource, TProperty>> property)
            where TSource : INotifyPropertyChanged
        {
            var name = ((MemberExpression)property.Body).Member.Name;
            var getValue = property.Compile();
            return Observable.Create<TProperty>(observer =>
            {
                PropertyChangedEventHandler handler = (s, e) =>
                {
                    if (e.PropertyName == name)
                        observer.OnNext(getValue(source));
                };
                source.PropertyChanged += handler;
                observer.OnNext(getValue(source));
                return () => source.PropertyChanged -= handler;
            });
        }
    }
}
