using System.Collections.Generic;
using System.Windows.Controls;
using System.Windows.Documents;

namespace MusicManager.Utilities
{
    public static class TextBlockExtensions
    {
        /// <summary>
        /// Replaces the TextBlock's inlines by the given ones.
        /// </summary>
        public static void SetInlines(this TextBlock textBlock, IEnumerable<Inline> inlines)
        {
            textBlock.Inlines.Clear();
            if (inlines != null)
                textBlock.Inlines.AddRange(inlines);
        }
    }
}
