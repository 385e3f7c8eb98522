using System.ComponentModel;

namespace MusicManager.Converters
{
    /// <summary>
    /// The TypeConverter of the enum T, made without arguments as a TypeConverter attribute does.
    /// </summary>
    public class EnumValueConverter<T> : EnumConverter
    {
        public EnumValueConverter()
            : base(typeof(T))
        {
        }
    }
}
