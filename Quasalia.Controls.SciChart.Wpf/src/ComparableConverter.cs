using System.ComponentModel;
using System.Globalization;

namespace Quasalia.Controls.SciChart.Wpf
{
    using System;

    
    /// <summary>
    /// Turns text into a double first, then a DateTime, and otherwise returns the text unchanged.
    /// Because of this order, text like "2020" becomes a number, not a date.
    /// </summary>
    internal class ComparableConverter : TypeConverter
    {
        
        public ComparableConverter()
        {}
        
        
        public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType)
        {
            if ((sourceType == typeof(string)))
            {
                return true;
            }
            return base.CanConvertFrom(context, sourceType);
        }
        
        
        public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
        {
            // A value that is not a string throws InvalidCastException. The number is parsed with
            // the culture argument (the current culture when none is given), the date with the
            // current thread culture.
            string text = ((string)(value));
            double number;
            if ((double.TryParse(text, NumberStyles.Float | NumberStyles.AllowThousands, culture ?? CultureInfo.CurrentCulture, out number) == true))
            {
                return number;
            }
            
            DateTime date;
            if ((DateTime.TryParse(text, out date) == true))
            {
                return date;
            }
            return text;
        }
    }
}
