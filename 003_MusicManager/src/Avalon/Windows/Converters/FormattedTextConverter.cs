using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Windows.Documents;
using System.Windows.Markup;

namespace Avalon.Windows.Converters
{
    /// <summary>
    /// Reads a text as inline XAML (Bold, Italic, Underline, LineBreak, Run) and gives its inlines;
    /// a text that does not parse comes back as one Run.
    /// </summary>
    public class FormattedTextConverter : ValueConverter
    {
        public override object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            string text = value as string ?? string.Empty;
            try
            {
                var span = (Span)XamlReader.Parse("<Span xmlns=\"http://schemas.microsoft.com/winfx/2006/xaml/presentation\">" + text + "</Span>");
                List<Inline> inlines = span.Inlines.ToList();
                // Freed from the span, so that they can be added elsewhere.
                span.Inlines.Clear();
                return inlines;
            }
            catch (XamlParseException)
            {
                return new List<Inline> { new Run(text) };
            }
        }
    }
}
