// Stand-in for Telerik's controls (not served by any registry): only what 002_WPFGrouping calls.
using System.Windows.Controls;
using System.Windows.Markup;

[assembly: XmlnsDefinition("http://schemas.telerik.com/2008/xaml/presentation", "Telerik.Windows.Controls")]

namespace Telerik.Windows.Controls
{
    /// <summary>
    /// A plain DataGrid: it shows the ItemsSource it is given, its columns made from the items'
    /// properties. It is read-only, since a view over a LINQ query cannot edit its items.
    /// </summary>
    public class RadGridView : DataGrid
    {
        public RadGridView()
        {
            IsReadOnly = true;
        }
    }
}
