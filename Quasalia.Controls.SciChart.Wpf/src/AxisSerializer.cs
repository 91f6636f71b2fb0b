/*
 * Writes and reads axis XML through one shared instance. Sixteen named properties go through the
 * base class. The MajorDelta/MinorDelta pair is written with a type-name attribute, so the deltas
 * can be parsed back into the type they had.
 */
namespace Quasalia.Controls.SciChart.Wpf
{
    using System;
    using System.Xml;
    using Quasalia.Controls.SciChart.Visuals.Axes;

    internal sealed class AxisSerializer : SerializerBase<AxisBase>
    {
        
        private static AxisSerializer instance;
        
        
        private AxisSerializer()
        {
            // These sixteen names replace the empty list set by the base constructor, and the
            // inherited methods walk them in this order.
            this.propertyNames = new string[]
                          {
                              PageScope.CopyBuilder(3726), PageScope.CopyBuilder(3745),
                              PageScope.CopyBuilder(1527), PageScope.CopyBuilder(3764),
                              PageScope.CopyBuilder(3793), PageScope.CopyBuilder(3822),
                              PageScope.CopyBuilder(3843), PageScope.CopyBuilder(3872),
                              PageScope.CopyBuilder(3909), PageScope.CopyBuilder(3946),
                              PageScope.CopyBuilder(3965), PageScope.CopyBuilder(3990),
                              PageScope.CopyBuilder(3995), PageScope.CopyBuilder(4008),
                              PageScope.CopyBuilder(4037), PageScope.CopyBuilder(4062)
                          };
        }
        
        
        internal static AxisSerializer Instance
        {
            get
            {
                // Lazily creates the single instance on first access and returns the stored one
                // after that.
                AxisSerializer serializer = instance;
                if ((serializer == null))
                {
                    serializer = new AxisSerializer();
                    instance = serializer;
                }
                return serializer;
            }
        }
        
        
        public override void DeserializeProperties(AxisBase axis, XmlReader reader)
        {
            base.DeserializeProperties(axis, reader);
            // Reading does not look at AutoTicks. Whenever the type attribute is present, both
            // deltas are parsed with that type and assigned.
            string deltaTypeName = reader[PageScope.CopyBuilder(3665)];
            if ((deltaTypeName != null))
            {
                Type deltaType = Type.GetType(deltaTypeName);
                axis.MajorDelta = (IComparable)ResourceAttribute.CopyBuilder(reader, PageScope.CopyBuilder(3684), deltaType);
                axis.MinorDelta = (IComparable)ResourceAttribute.CopyBuilder(reader, PageScope.CopyBuilder(3705), deltaType);
            }
        }
    
        public override void SerializeProperties(AxisBase axis, XmlWriter writer)

        {
            base.SerializeProperties(axis, writer);
            AxisBase axisBase = axis;
            if ((axisBase != null))
            {
                // The deltas are written only when AutoTicks is false and both deltas are
                // non-null. MajorDelta's type is used for both: a double MajorDelta of 10 with a
                // MinorDelta of 2 writes the double type name, then both values.
                if ((axisBase.AutoTicks == false))
                {
                    if (axis.MinorDelta != null && axis.MajorDelta != null)
                    {
                        Type deltaType = axis.MajorDelta.GetType();
                        writer.WriteAttributeString(PageScope.CopyBuilder(3665), ReferenceLoader.CopyBuilder(deltaType));
                        // The minor value is written before the major one. The order does not
                        // matter on reading, because the reader looks attributes up by name.
                        ReferenceQueue.CopyBuilder(writer, axis, PageScope.CopyBuilder(3705));
                        ReferenceQueue.CopyBuilder(writer, axis, PageScope.CopyBuilder(3684));
                    }
                }
            }
        }
    }
}
