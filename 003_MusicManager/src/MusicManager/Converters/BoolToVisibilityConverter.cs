/*
 * Converts a bool binding source to a WPF Visibility for one-way bindings only; converting back
 * always throws NotSupportedException.
 */
namespace MusicManager.Converters
{
	using System;
	using System.Windows;
	using System.Windows.Data;

	  public class BoolToVisibilityConverter : IValueConverter
	  {
	    #region IValueConverter Members

	    public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
	    {
	      // True maps to Visible; false maps to Collapsed, which also removes the element from
	      // layout.
	      return (bool)value ? Visibility.Visible : Visibility.Collapsed;
	    }

	    public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
	    {
	      throw new NotSupportedException();
	    }

	    #endregion
	  }
}
