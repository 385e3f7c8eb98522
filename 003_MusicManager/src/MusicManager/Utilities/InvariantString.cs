using System;
using System.Linq;
using System.Globalization;

namespace MusicManager.Utilities
{
	/// <summary>Defines some methods that can be treated as their instance-counterparts, but take the invariant-culture into account.</summary>
	/// <remarks>Idea taken from http://blogs.msdn.com/skippy/archive/2006/10/25/behind-c-fxcop-ca1305-more-on-specifyingiformatprovider-why-bother.aspx </remarks>
	internal static class InvariantString
	{
		/// <summary>Invariant-culture version of String.Format.</summary>
		/// <param name="format">The format of the string.</param>
		/// <param name="args">The args to format.</param>
		/// <returns>The invariant-culture formatted string.</returns>
		public static String Format(String format, params object[] args)
		{
			// Fixes formatting to the invariant culture, so {0} with 1.5 always gives "1.5" and
			// never "1,5" on a machine with a comma decimal separator.
			return String.Format(CultureInfo.InvariantCulture, format, args);
		}
	}
}
