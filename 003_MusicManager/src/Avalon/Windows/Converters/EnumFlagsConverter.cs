using System;
using System.Collections.Generic;
using System.Globalization;
using MusicManager.Utilities;

namespace Avalon.Windows.Converters
{
  /// <summary>
  /// Turns a flags enum value into an array of the members whose bits are set.
  /// </summary>
  public class EnumFlagsConverter : ValueConverter
  {
    public override object Convert( object value, Type targetType, object parameter, CultureInfo culture )
    {
      var _Values = new List<Object>();

      // get the array of names, and then the array with the corresponding number values
      var names = Enum.GetValues( value.GetType() );
      // Value must not be null, because GetType above would throw.
      var values = EnumHelper.ToUInt64( value );

      foreach ( var name in names )
      {
        var val = EnumHelper.ToUInt64( name );

        // 0 distorts the results. You can use None = 0
        if ( val != 0 )
        {
          // A member counts only when all its bits are set, so composites appear too: with A=1,
          // B=2 and AB=3, the value 3 yields A, B and AB.
          if ( ( val & values ) == val )
          {
            _Values.Add( name );
          }
        }
      }

      return _Values.ToArray();
    }
  }
}
