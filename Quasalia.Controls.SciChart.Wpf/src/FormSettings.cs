/*
 * Watches a property on a source object by binding it one-way into its own Value dependency
 * property, and raises ValueChanged each time the bound value changes. All constructors lead to
 * the PropertyPath overload, which keeps the source in a weak reference for the Source getter.
 * Dispose clears the binding, and after that no further change events arrive.
 */
using System;
using System.ComponentModel;
using System.Threading;
using System.Windows;
using System.Windows.Data;

namespace Quasalia.Controls.SciChart.Wpf
{
    internal sealed class FormSettings : DependencyObject, IDisposable
    {
        private EventHandler valueChanged;

        // Fields
        internal static readonly DependencyProperty ValueProperty = DependencyProperty.Register("Value", typeof(object), typeof(FormSettings), new PropertyMetadata(null, OnPropertyChanged));
        private readonly WeakReference sourceReference;

        // Events
        internal event EventHandler ValueChanged
            {
                // Lock-free subscribe: the handler is combined with a snapshot of the field and
                // swapped in only if the field still holds that snapshot. If another thread
                // changed it meanwhile, CompareExchange returns the newer value and the loop
                // retries with it.
                add
                {
                    EventHandler d = this.valueChanged;
                    EventHandler a;
                    do
                    {
                        a = d;
                        EventHandler value2 = (EventHandler)Delegate.Combine(a, value);
                        d = Interlocked.CompareExchange<EventHandler>(ref this.valueChanged, value2, a);
                    }
                    while (d != a);
                }
                // Unsubscribe uses the same retry loop, removing the handler from the snapshot
                // instead of adding it.
                remove
                {
                    EventHandler d = this.valueChanged;
                    EventHandler a;
                    do
                    {
                        a = d;
                        EventHandler value2 = (EventHandler)Delegate.Remove(a, value);
                        d = Interlocked.CompareExchange<EventHandler>(ref this.valueChanged, value2, a);
                    }
                    while (d != a);
                }
            }

        // Methods
        internal FormSettings(DependencyObject propertySource, string propertyPath) : this(propertySource, new PropertyPath(propertyPath, new object[0]))
        {
        }

        internal FormSettings(DependencyObject propertySource, DependencyProperty property) : this(propertySource, new PropertyPath(property))
        {
        }

        internal FormSettings(DependencyObject propertySource, PropertyPath propertyPath)
        {
            BuilderInfo.CopyBuilder(propertySource, "propertySource");
            BuilderInfo.CopyBuilder(propertySource, "propertySource");
            this.sourceReference = new WeakReference(propertySource);
            // One-way mode copies source changes into Value but never writes Value back to the
            // source.
            Binding binding = new Binding
            {
                Path = propertyPath,
                Mode = BindingMode.OneWay,
                Source = propertySource
            };
            BindingOperations.SetBinding(this, FormSettings.ValueProperty, binding);
        }

        [Bindable(true)]
        internal object Value
        {
            get
            {
                return base.GetValue(FormSettings.ValueProperty);
            }
            // Setting a local value replaces the binding, so after a set, changes in the source no
            // longer reach Value or raise ValueChanged.
            set
            {
                base.SetValue(FormSettings.ValueProperty, value);
            }
        }

        internal DependencyObject Source
        {
            get
            {
                try
                {
                    // Returns null once the source has been collected, and also whenever reading
                    // the weak reference throws.
                    return (this.sourceReference.IsAlive ? (this.sourceReference.Target as DependencyObject) : null);
                }
                catch
                {
                    return null;
                }
            }
        }

        public void Dispose()
        {
            // Clearing the property removes the binding and returns Value to its default of null.
            // If Value held a non-null value, this raises ValueChanged one more time.
            ClearValue(FormSettings.ValueProperty);
        }

        /// <summary>
        /// Runs on every change of the effective Value and passes the listener itself as sender
        /// with empty arguments. When nothing has subscribed, it does nothing.
        /// </summary>
        private static void OnPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            FormSettings settings = (FormSettings)d;
            if (settings.valueChanged != null)
            {
                settings.valueChanged(settings, EventArgs.Empty);
            }
        }
    }
}
