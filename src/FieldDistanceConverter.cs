/*
 * Converts distances for the property grid: doubles are shown with three decimals, and typed text
 * is read back as a double.
 */
using System;
using System.ComponentModel;
using System.Globalization;

namespace Geoids
{
    public class FieldDistanceConverter : TypeConverter
    {
        public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
        {
            if ((destinationType == typeof(string)) && (value is double))
            {
                // Math.Round rounds midpoints to even. string.Format then uses the current culture
                // rather than the culture argument, so 1.23456 shows as 1.235 where the separator
                // is a point.
                double rounded = Math.Round((double)value, 3);

                return string.Format("{0:0.000}", rounded);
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
                return Convert.ToDouble((string)value);
            }
            return base.ConvertFrom(context, culture, value);
        }
    }
}
