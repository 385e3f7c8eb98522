/*
 * Exposes FormattedTextConverter as a TypeConverter, so a string given in markup or code can be
 * turned into whatever that converter yields.
 */
using System;
using System.Globalization;
using System.Windows;
using System.ComponentModel;

namespace Avalon.Windows.Converters
{
    public class FormattedTextTypeConverter : TypeConverter
    {
        /// <summary>
        /// One converter instance is reused for every ConvertFrom call on this object.
        /// </summary>
        private readonly FormattedTextConverter _converter = new FormattedTextConverter();

        public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
        {
            // Only the value and culture reach the wrapped converter; the target type and
            // parameter are passed as null.
            return _converter.Convert(value, null, null, culture);
        }

        public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
        {
            return null;
        }

        public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType)
        {
            // Strings are claimed here; other source types are left to the TypeConverter default.
            if (sourceType == typeof(string))
            {
                return true;
            }

            return base.CanConvertFrom(context, sourceType);
        }

        public override bool CanConvertTo(ITypeDescriptorContext context, Type destinationType)
        {
            if (destinationType == typeof(string))
            {
                return true;
            }

            return base.CanConvertTo(context, destinationType);
        }
    }
}
