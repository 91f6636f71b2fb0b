/*
 * Supplies per-type XML serializers with shared logic. Scalar properties are written and read by
 * name from propertyNames, plus extra names from typePropertyNames for the element's runtime type.
 * Collections are written as one element per item, carrying a type-name attribute that
 * DeserializeCollection resolves to create and fill each item.
 */
namespace Quasalia.Controls.SciChart.Wpf
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Xml;
    using System.Xml.Serialization;

    internal abstract class SerializerBase<T> where T : IXmlSerializable
    {
      
        /// <summary>
        /// Ordered names that both directions walk. Subclasses replace this in their constructors.
        /// </summary>
        protected string[] propertyNames;
      
        /// <summary>
        /// Maps a type to extra property names that apply only to elements of that type. When this
        /// is null, the extra step is skipped.
        /// </summary>
        protected Dictionary<Type, string[]> typePropertyNames;

        protected SerializerBase()
        {
            this.propertyNames = new string[0];
        }
       
        public virtual void SerializeProperties(T element, XmlWriter writer)
        {
            foreach (string propertyName in this.propertyNames)
            {
                ReferenceQueue.CopyBuilder(writer, element, propertyName);
            }

            if (this.typePropertyNames == null)
            {
                return;
            }

            // An element matching several keys, for example a base type and a derived type, gets
            // all of their name lists.
            IEnumerable<string> typeSpecificNames = this.typePropertyNames.Where(pair => pair.Key.IsInstanceOfType(element)).SelectMany(pair => pair.Value);
            foreach (string propertyName in typeSpecificNames)
            {
                ReferenceQueue.CopyBuilder(writer, element, propertyName);
            }
        }

        
        public virtual void DeserializeProperties(T element, XmlReader reader)
        {
            foreach (string propertyName in this.propertyNames)
            {
                ResourceAttribute.CopyBuilder(reader, element, propertyName);
            }

            if (this.typePropertyNames == null)
            {
                return;
            }

            IEnumerable<string> typeSpecificNames = this.typePropertyNames.Where(pair => pair.Key.IsInstanceOfType(element)).SelectMany(pair => pair.Value);
            foreach (string propertyName in typeSpecificNames)
            {
                ResourceAttribute.CopyBuilder(reader, element, propertyName);
            }
        }
        
        
        /// <summary>
        /// The element name is the short runtime type name. The attribute carries the type name
        /// that Type.GetType resolves on reading.
        /// </summary>
        public void SerializeCollection(IEnumerable<T> items, XmlWriter writer)
        {
            foreach (T item in items)
            {
                Type type = item.GetType();
                writer.WriteStartElement(type.Name);
                writer.WriteAttributeString(PageScope.CopyBuilder(2311), ReferenceLoader.CopyBuilder(type));
                item.WriteXml(writer);
                writer.WriteEndElement();
            }
        }
    
        /// <summary>
        /// This is an iterator: nothing is read until the sequence is enumerated, and the reader
        /// moves only as items are pulled.
        /// </summary>
        public IEnumerable<T> DeserializeCollection(XmlReader reader)
        {
            // A node that is not an element, an empty container or a failed Read yields an empty
            // sequence.
            if (reader.MoveToContent() != XmlNodeType.Element || reader.IsEmptyElement || !reader.Read())
            {
                yield break;
            }

            while (reader.MoveToContent() == XmlNodeType.Element)
            {
                // A missing attribute makes Type.GetType throw ArgumentNullException. An
                // unresolved or incompatible type throws the XmlException below.
                Type type = Type.GetType(reader[PageScope.CopyBuilder(2311)]);
                if (type == null || !typeof(T).IsAssignableFrom(type))
                {
                    throw new XmlException(string.Format("Element '{0}' does not name a type assignable to {1}.", reader.LocalName, typeof(T)));
                }

                T item = (T)Activator.CreateInstance(type);
                item.ReadXml(reader);
                yield return item;
                // Moves one node past each item. The loop stops when MoveToContent reaches the
                // container's end tag.
                reader.Read();
            }
        }
    }
}
