using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.ComponentModel;
using System.Globalization;
using System.ComponentModel.Composition;
using MusicManager.Localization;

namespace Avalon.Windows.Converters
{
  /// <summary>
  /// Converts an enum to a resource text.
  /// </summary>
  public class EnumResourceTypeConverter : EnumConverter
  {
    /// <summary>
    /// Filled by MEF through CompositionInitializer when the converter is made. Both conversions
    /// dereference it.
    /// </summary>
    [Import]
    private ILocalizationManager _localizationManager;

    public EnumResourceTypeConverter( Type type )
      : base( type )
    {
      CompositionInitializer.SatisfyImports( this );
    }

    /// <summary>
    /// Convert the given enum value to a text from a local resource file. If the conversion could not be done another converter is used.
    /// </summary>
    /// <remarks>
    /// These resource must you defined as 'EnumType_Value'.
    /// </remarks>
    public override object ConvertTo( ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType )
    {
      if ( value != null && destinationType == typeof( string ) )
      {
        // A flags value stringifies as "A, B", and splitting on commas and spaces yields each
        // member name.
        var names = value.ToString()
                         .Split( new char[]
                                 {
                                   ',', ' '
                                 }, StringSplitOptions.RemoveEmptyEntries );

        // Resource key is TypeName_Member, for example "Color_Red". The raw name is used when no
        // resource exists.
        var stringArray = names.Select( s => _localizationManager.GetString( string.Format( "{0}_{1}", EnumType.Name, s ) )
                                           ?? s ).ToArray();

        return string.Join( ", ", stringArray );
      }

      return base.ConvertTo( context, culture, value, destinationType );
    }

    /// <summary>
    /// Convert the given value to an enum. If the given value is a string we try to find the text in the local resource file.
    /// </summary>
    /// <remarks>
    /// The resource must have to name like 'EnumType_Value'.
    /// </remarks>
    public override object ConvertFrom( ITypeDescriptorContext context, CultureInfo culture, object value )
    {
      var stringValue = value as string;

      if ( stringValue != null )
      {
        // Wraps the trimmed entries as ",A,B," so Contains matches only whole entries, for example
        // "Red, Dark Blue" becomes ",Red,Dark Blue,".
        stringValue = ',' + string.Join( ",", stringValue.Split( new char[]
                                                          {
                                                            ','
                                                          }, StringSplitOptions.RemoveEmptyEntries ).Select( s => s.Trim() ) ) + ',';

        // Enum.GetValues and Enum.GetNames return the same order, so index i pairs a name with its
        // value.
        var values = ( from object enumValue in Enum.GetValues( EnumType )
                       select MusicManager.Utilities.EnumHelper.ToUInt64( enumValue ) ).ToArray();

        var names = Enum.GetNames( EnumType );

        var selected = from si in names.Select( ( s, i ) => new KeyValuePair<int,string>( i, _localizationManager.GetString( string.Format( "{0}_{1}", EnumType.Name, s ) )
                                                                              ?? s ) )
                       where stringValue.Contains( ',' + si.Value.Trim() + ',' )
                       select si;

        // ORs together the values of every matched name. No match gives 0.
        var result = selected.Aggregate( (ulong)0, ( i, si ) => i | values[si.Key] );

        return Enum.ToObject( EnumType, result );
      }

      return base.ConvertFrom( context, culture, value );
    }
  }
}
