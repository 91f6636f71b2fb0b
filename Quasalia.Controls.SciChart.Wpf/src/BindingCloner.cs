/*
 * Copies a WPF Binding into a new Binding object, so a caller gets a copy of its settings. Values
 * are carried over by plain assignment, so referenced objects such as the converter, converter
 * parameter, async state, exception filter and validation rules are shared by both bindings rather
 * than duplicated.
 */
using System.Windows.Data;

namespace Quasalia.Controls.SciChart.Wpf
{
    internal static class BindingCloner
    {
        /// <summary>
        /// Return a clone of the binding, as a new instance
        /// </summary>
        /// <param name="binding">The binding to clone.</param>
        /// <returns>The new binding</returns>
        internal static Binding Clone(this Binding binding)
        {
            // A freshly built Binding can still be changed, which WPF does not allow for a binding
            // that is already in use, so the copy can be edited before it is applied.
            var newBinding = new Binding
                                 {
                                     Path = binding.Path,
                                     Mode = binding.Mode,
                                     Converter = binding.Converter,
                                     ConverterCulture = binding.ConverterCulture,
                                     ConverterParameter = binding.ConverterParameter,
                                     FallbackValue = binding.FallbackValue,
                                     TargetNullValue = binding.TargetNullValue,
                                     NotifyOnValidationError = binding.NotifyOnValidationError,
                                     UpdateSourceTrigger = binding.UpdateSourceTrigger,
                                     ValidatesOnDataErrors = binding.ValidatesOnDataErrors,
                                     ValidatesOnExceptions = binding.ValidatesOnExceptions,
                                     BindsDirectlyToSource = binding.BindsDirectlyToSource,
                                     StringFormat = binding.StringFormat,
                                     AsyncState = binding.AsyncState,
                                     IsAsync = binding.IsAsync,
                                     NotifyOnSourceUpdated = binding.NotifyOnSourceUpdated,
                                     NotifyOnTargetUpdated = binding.NotifyOnTargetUpdated,
                                     BindingGroupName = binding.BindingGroupName,
                                     UpdateSourceExceptionFilter = binding.UpdateSourceExceptionFilter,
                                     XPath = binding.XPath
                                 };

            // WPF lets a binding name only one of Source, RelativeSource and ElementName, so only
            // the ones that are set are copied; this keeps the new instance from being given a
            // conflicting source.
            if (binding.Source != null) newBinding.Source = binding.Source;
            if (binding.RelativeSource != null) newBinding.RelativeSource = binding.RelativeSource;
            if (binding.ElementName != null) newBinding.ElementName = binding.ElementName;

            // ValidationRules has no setter, so each rule object is added to the new binding's own
            // collection.
            foreach (var rule in binding.ValidationRules)
            {
                newBinding.ValidationRules.Add(rule);
            }

            return newBinding;
        }
    }
}
