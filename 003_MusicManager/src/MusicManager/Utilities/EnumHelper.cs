/*
 * Turns an enum or boxed integral value into a ulong, picking the conversion from the value's type
 * code. For an enum, that code is the one of its underlying type, so signed and unsigned enums
 * both fit.
 */
using System;
using System.Globalization;

namespace MusicManager.Utilities
{
    public static class EnumHelper
    {
        /// <summary>
        /// An enum value, or any integral value, as ulong; negative values keep their bits.
        /// </summary>
        public static ulong ToUInt64(object value)
        {
            switch (Convert.GetTypeCode(value))
            {
                case TypeCode.SByte:
                case TypeCode.Int16:
                case TypeCode.Int32:
                case TypeCode.Int64:
                    // Signed values pass through long and are reinterpreted unchecked, so their
                    // bits are kept: an Int32 of -1 becomes 0xFFFFFFFFFFFFFFFF rather than
                    // throwing.
                    return unchecked((ulong)Convert.ToInt64(value, CultureInfo.InvariantCulture));
                case TypeCode.Byte:
                case TypeCode.UInt16:
                case TypeCode.UInt32:
                case TypeCode.UInt64:
                    return Convert.ToUInt64(value, CultureInfo.InvariantCulture);
                default:
                    // A null value has TypeCode.Empty and ends up here, as do bool, char, decimal,
                    // floating-point and string values.
                    throw new ArgumentException("Not an enum or integral value.", "value");
            }
        }
    }
}
