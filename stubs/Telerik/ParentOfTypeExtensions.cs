// Stand-in for Telerik's controls (not served by any registry): only what 002_WPFGrouping calls.
using System.Windows;
using System.Windows.Media;

namespace Telerik.Windows.Controls
{
    public static class ParentOfTypeExtensions
    {
        /// <summary>
        /// The nearest ancestor of type T, walking up through visual parents (the logical parent
        /// where there is no visual one); null when there is none.
        /// </summary>
        public static T ParentOfType<T>(this DependencyObject element) where T : DependencyObject
        {
            DependencyObject parent = GetParent(element);
            while (parent != null && !(parent is T))
                parent = GetParent(parent);
            return (T)parent;
        }

        private static DependencyObject GetParent(DependencyObject element)
        {
            DependencyObject parent = element is Visual ? VisualTreeHelper.GetParent(element) : null;
            return parent ?? LogicalTreeHelper.GetParent(element);
        }
    }
}
