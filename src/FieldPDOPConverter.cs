/*
 * Converts values for the property grid: doubles are shown with one decimal, and typed text is
 * read back as a double.
 */
using System;
using System.ComponentModel;
using System.Globalization;

namespace Geoids
{
    public class FieldPDOPConverter : TypeConverter
    {
        public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
        {
            if ((destinationType == typeof(string)) && (value is double))
            {
                // Rounding happens before formatting, so 3.14159 shows as 3.1; string.Format uses
                // the current culture, not the culture argument.
                double rounded = Math.Round((double)value, 1);

                return string.Format("{0:0.0}", rounded);
            }
            return base.ConvertTo(context, culture, value, destinationType);
        }

        public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType)
        {
            if (sourceType == typeof(string))
            {
                return true;
            }
            return base.CanConvertFrom(context, sourceType);
        }

        public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
        {
            if (value is string)
            {
                // Parsing uses the current culture and throws on text that is not a number.
                return Convert.ToDouble((string)value);
            }
            return base.ConvertFrom(context, culture, value);
        }
    }
}
