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
      var setMembers = new List<Object>();

      // get the enum's members, and the bits of the given value
      var members = Enum.GetValues( value.GetType() );
      // Value must not be null, because GetType above would throw.
      var bits = EnumHelper.ToUInt64( value );

      foreach ( var member in members )
      {
        var memberBits = EnumHelper.ToUInt64( member );

        // 0 distorts the results. You can use None = 0
        if ( memberBits != 0 )
        {
          // A member counts only when all its bits are set, so composites appear too: with A=1,
          // B=2 and AB=3, the value 3 yields A, B and AB.
          if ( ( memberBits & bits ) == memberBits )
          {
            setMembers.Add( member );
          }
        }
      }

      return setMembers.ToArray();
    }
  }
}
