// Stand-in for the maker's application framework (Quasalia.Framework): marks a class that the
// bootstrapper registers in the container under the given interface.
using System;

namespace Quasalia.Framework.Core.Bootstrap
{
    public enum CreateAs
    {
        Singleton,
        MultipleInstance
    }

    [AttributeUsage(AttributeTargets.Class)]
    public class ExportTypeAttribute : Attribute
    {
        public ExportTypeAttribute(Type exportedType, CreateAs createAs)
        {
            ExportedType = exportedType;
            CreateAs = createAs;
        }

        public Type ExportedType { get; private set; }
        public CreateAs CreateAs { get; private set; }
    }
}
