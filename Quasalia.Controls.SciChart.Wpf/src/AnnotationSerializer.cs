/*
 * Writes and reads an annotation's XML attributes. It first handles the inherited property list,
 * then the X1/X2 and Y1/Y2 pairs. Each pair is preceded by an attribute holding a type name, so
 * the values can be parsed back into that type on reading.
 */
namespace Quasalia.Controls.SciChart.Wpf
{
    using System;
    using System.Xml;
    using Quasalia.Controls.SciChart.Visuals.Annotations;

    internal sealed class AnnotationSerializer : SerializerBase<IAnnotation>
    {
      
        /// <summary>
        /// Created on the first read of Instance and reused after that.
        /// </summary>
        private static AnnotationSerializer instance;
        
        
        internal static AnnotationSerializer Instance
        {
            get
            {
                return instance ?? (instance = new AnnotationSerializer());
            }
        }
       
        public override void DeserializeProperties(IAnnotation annotation, XmlReader reader)
        {
            base.DeserializeProperties(annotation, reader);
            // If this type-name attribute is absent, X1 and X2 keep whatever values the annotation
            // already had.
            string xTypeName = reader[PageScope.CopyBuilder(2320)];
            Type xType;
            if (xTypeName != null)
            {
                xType = Type.GetType(xTypeName);
                // X1 and X2 are both parsed with the one type named in the attribute.
                annotation.X1 = (IComparable)ResourceAttribute.CopyBuilder(reader, PageScope.CopyBuilder(2331), xType);
                annotation.X2 = (IComparable)ResourceAttribute.CopyBuilder(reader, PageScope.CopyBuilder(2336), xType);
            }

            string yTypeName = reader[PageScope.CopyBuilder(2341)];
            if (yTypeName != null)
            {
                Type yType = System.Type.GetType(yTypeName);
                annotation.Y1 = (IComparable)ResourceAttribute.CopyBuilder(reader, PageScope.CopyBuilder(2352), yType);
                annotation.Y2 = (IComparable)ResourceAttribute.CopyBuilder(reader, PageScope.CopyBuilder(2357), yType);
            }
        }
    
        public override void SerializeProperties(IAnnotation annotation, XmlWriter writer)
        {
            base.SerializeProperties(annotation, writer);
            // A null X1 skips the whole pair, including X2. X2 is written under X1's type: if X1
            // is a DateTime, the DateTime type name is written and both values are written after
            // it.
            if (annotation.X1 != null)
            {
                Type xType = annotation.X1.GetType();
                writer.WriteAttributeString(PageScope.CopyBuilder(2320), ReferenceLoader.CopyBuilder(xType));
                ReferenceQueue.CopyBuilder(writer, annotation, PageScope.CopyBuilder(2331));
                ReferenceQueue.CopyBuilder(writer, annotation, PageScope.CopyBuilder(2336));
            }

            if (annotation.Y1 != null)
            {
                Type yType = annotation.Y1.GetType();
                writer.WriteAttributeString(PageScope.CopyBuilder(2341), ReferenceLoader.CopyBuilder(yType));
                ReferenceQueue.CopyBuilder(writer, annotation, PageScope.CopyBuilder(2352));
                ReferenceQueue.CopyBuilder(writer, annotation, PageScope.CopyBuilder(2357));
            }
        }
    }
}
