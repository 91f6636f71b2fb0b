/*
 * Supplies a Type to XAML, either set directly or resolved from a prefixed type name. It uses the
 * IXamlTypeResolver service obtained from the provider the markup engine passes in.
 */
namespace Quasalia.Controls.SciChart.Wpf
{
    using System;
    using System.Windows;
    using System.Windows.Markup;

    internal class TypeResolverExtension : MarkupExtension
    {       
        private Type type;
        private string typeName;

        public TypeResolverExtension()
        {
        }

        public TypeResolverExtension(Type type)
        {
            this.Type = type;
        }
        
        public Type Type
        {
            get
            {
                return this.type;
            }
            set
            {
                this.type = value;
            }
        }
        public string TypeName
        {
            get
            {
                return this.typeName;
            }
            set
            {
                this.typeName = value;
            }
        }

        public override object ProvideValue(IServiceProvider serviceProvider)
        {
            // A Type that is already set is returned without touching TypeName or the provider.
            if (Type == null)
            {
                if (string.IsNullOrWhiteSpace(TypeName))
                    throw new InvalidOperationException(PageScope.CopyBuilder(6432));

                // Without a provider or resolver, UnsetValue is returned and nothing is cached, so
                // a later call tries again.
                if (serviceProvider == null)
                {
                    return DependencyProperty.UnsetValue;
                }
                IXamlTypeResolver ixamlTypeResolver = serviceProvider.GetService(typeof(IXamlTypeResolver)) as IXamlTypeResolver;
                if (ixamlTypeResolver == null)
                {
                    return DependencyProperty.UnsetValue;
                }
                // The resolved type is stored, so later calls return it directly. For example,
                // TypeName "local:MyType" is resolved through the local prefix's namespace
                // mapping.
                Type = ixamlTypeResolver.Resolve(TypeName);
            }
            return Type;
        }
    }
}
