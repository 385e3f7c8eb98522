using System;
using System.Globalization;
using System.Windows.Data;

namespace Avalon.Windows.Converters
{
    /// <summary>
    /// Base of the one-way value converters; ConvertBack is not supported.
    /// </summary>
    public abstract class ValueConverter : IValueConverter
    {
        public abstract object Convert(object value, Type targetType, object parameter, CultureInfo culture);

        /// <summary>
        /// For callers outside a binding: no target type or parameter, the current culture.
        /// </summary>
        public object Convert(object value)
        {
            return Convert(value, null, null, CultureInfo.CurrentCulture);
        }

        public virtual object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
