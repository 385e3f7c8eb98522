/*
 * Turns enum values into display strings through their type converter and passes everything else
 * through.
 */
using System;
using System.ComponentModel;
using System.Globalization;
using MusicManager.Utilities;

namespace Avalon.Windows.Converters
{
    public class EnumToStringConverter : ValueConverter
    {
        public override object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value is Enum)
            {
                // The enum type's converter produces the text, so a custom converter on the enum
                // changes what is shown.
                return TypeDescriptor.GetConverter(value).ConvertTo(value, typeof(string));
            }

            return value;
        }
    }
}
