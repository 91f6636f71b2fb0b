/*
 * Writes and reads a whole chart surface. Five named properties go through the base class, then
 * theme and render-surface-type attributes, then child elements for the series, axes, annotations
 * and modifier. Reading takes the attributes first, then walks the child elements. Series go
 * through RenderableSeriesSerializer, and every other element is matched by name to a surface
 * property.
 */
namespace Quasalia.Controls.SciChart.Wpf
{
    using System;
    using System.Collections.ObjectModel;
    using System.Xml;
    using System.Xml.Serialization;
    using Quasalia.Controls.SciChart.ChartModifiers;
    using Quasalia.Controls.SciChart.Visuals;
    using Quasalia.Controls.SciChart.Visuals.RenderableSeries;

    internal class SurfaceSerializer : SerializerBase<SciChartSurface>
    {   
        private static SurfaceSerializer instance;
       
        private SurfaceSerializer()
        {
            // These five names replace the empty base list.
            this.propertyNames = new string[]
                          {
                              PageScope.CopyBuilder(4953), PageScope.CopyBuilder(4978),
                              PageScope.CopyBuilder(5023), PageScope.CopyBuilder(5070),
                              PageScope.CopyBuilder(5109)
                          };
        }
       
        internal static SurfaceSerializer Instance
        {
            get
            {
                SurfaceSerializer serializer = instance;
                if ((serializer == null))
                {
                    serializer = new SurfaceSerializer();
                    instance = serializer;
                }
                return serializer;
            }
        }
      
        public override void SerializeProperties(SciChartSurface surface, XmlWriter writer)
        {
            base.SerializeProperties(surface, writer);
            // The attributes must be written before any child element, because XmlWriter does not
            // accept attributes once element content has started.
            string theme = ThemeManager.GetTheme(surface);
            if ((theme != null))
            {
                writer.WriteAttributeString(PageScope.CopyBuilder(4802), theme);
            }

            string renderSurfaceType = Quasalia.Controls.SciChart.Rendering.Common.RenderSurfaceBase.GetRenderSurfaceType(surface);
            if ((renderSurfaceType != null))
            {
                writer.WriteAttributeString(PageScope.CopyBuilder(4813), renderSurfaceType);
            }

            // Children are written in this order: series, X axes, Y axes, annotations, modifier.
            // Reading does not depend on this order.
            SurfaceSerializer.SerializeRenderableSeries(surface.RenderableSeries, writer);
            SurfaceSerializer.SerializeChild(surface.XAxes, PageScope.CopyBuilder(4848), writer);
            SurfaceSerializer.SerializeChild(surface.YAxes, PageScope.CopyBuilder(4859), writer);
            SurfaceSerializer.SerializeChild(surface.Annotations, PageScope.CopyBuilder(4870), writer);
            // The cast throws InvalidCastException if the modifier is not a ChartModifierBase. A
            // null modifier passes through and is skipped.
            SurfaceSerializer.SerializeChild((ChartModifierBase)surface.ChartModifier, PageScope.CopyBuilder(4893), writer);
        }
       
        public override void DeserializeProperties(SciChartSurface surface, XmlReader reader)
        {
            base.DeserializeProperties(surface, reader);
            // The attributes are read while the reader is still on the start element, before Read
            // moves it into the content.
            string theme = reader[PageScope.CopyBuilder(4802)];
            if ((theme != null))
            {
                ThemeManager.SetTheme(surface, theme);
            }

            string renderSurfaceType = reader[PageScope.CopyBuilder(4813)];
            if ((renderSurfaceType != null))
            {
                Quasalia.Controls.SciChart.Rendering.Common.RenderSurfaceBase.SetRenderSurfaceType(surface, renderSurfaceType);
            }

            // If Read returns false, no child elements are processed.
            if (reader.Read())
            {
                while ((reader.MoveToContent() == XmlNodeType.Element))
                {
                    string elementName = reader.LocalName;
                    if ((elementName == PageScope.CopyBuilder(4920)))
                    {
                        ObservableCollection<IRenderableSeries> seriesCollection = (ObservableCollection<IRenderableSeries>)Activator.CreateInstance(typeof(ObservableCollection<IRenderableSeries>));
                        // The sequence is lazy, so the reader advances only as
                        // EnumerableExtensions.CopyBuilder enumerates it.
                        System.Collections.Generic.IEnumerable<IRenderableSeries> series = RenderableSeriesSerializer.Instance.DeserializeCollection(reader);
                        Quasalia.Controls.SciChart.Common.Extensions.EnumerableExtensions.CopyBuilder<IRenderableSeries>(seriesCollection, series);
                        surface.RenderableSeries = seriesCollection;
                    }
                    else
                    {
                        // Every other element name is looked up as a public property of the
                        // surface. For a child to load, the element name written for it must equal
                        // a property name. A missing type attribute throws ArgumentNullException.
                        Type childType = System.Type.GetType(reader[PageScope.CopyBuilder(2311)]);
                        System.Reflection.PropertyInfo property = surface.GetType().GetProperty(elementName);
                        if (childType == null || property == null
                            || !typeof(IXmlSerializable).IsAssignableFrom(childType)
                            || !property.PropertyType.IsAssignableFrom(childType))
                        {
                            throw new XmlException(string.Format("Element '{0}' does not name a type assignable to its property.", elementName));
                        }

                        IXmlSerializable child = (IXmlSerializable)Activator.CreateInstance(childType);
                        child.ReadXml(reader);
                        // Replaces the property's current value with the freshly read child.
                        property.SetValue(surface, child, null);
                    }

                    // Moves past the node where the child's reading stopped, so the loop can reach
                    // the next sibling or the end tag.
                    reader.Read();
                }
            }
        }
        
        private static void SerializeChild<TChild>(TChild child, string elementName, XmlWriter writer) where TChild : IXmlSerializable
        {
            // A null child writes nothing, so on reading the matching property is left unchanged.
            if ((child == null))
            {
                return;
            }

            writer.WriteStartElement(elementName);
            writer.WriteAttributeString(PageScope.CopyBuilder(2311), ReferenceLoader.CopyBuilder(child.GetType()));
            child.WriteXml(writer);
            writer.WriteEndElement();
        }
       
        private static void SerializeRenderableSeries(System.Collections.Generic.IEnumerable<IRenderableSeries> series, XmlWriter writer)
        {
            if ((series == null))
            {
                return;
            }

            // The container name written here is the one that DeserializeProperties compares
            // against to choose the series path.
            writer.WriteStartElement(PageScope.CopyBuilder(4920));
            RenderableSeriesSerializer.Instance.SerializeCollection(series, writer);
            writer.WriteEndElement();
        }
    }
}
