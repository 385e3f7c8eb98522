/*
 * Fills the page's grid with 100 generated Person rows and, once the page has loaded, moves the
 * enclosing DockPanel into a new AdornerDecorator that sits inside the DockPanel's parent Border.
 */
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using Telerik.Windows.Controls;

namespace WPF.Grouping
{
    public partial class Page1 : System.Windows.Controls.Page
    {
        public Page1()
        {
            this.InitializeComponent();
            // For c = 25 this gives Age 5, FirstName "Name25" and LastName "Name1", so ages run
            // from 0 to 19 and there are three last names.
            this.ExampleGrid.ItemsSource = Enumerable.Range(0, 100).Select(c => new Person { Age = c % 20, FirstName = "Name" + c, LastName = "Name" + c % 3 });
        }

        private void Page_Loaded(object sender, RoutedEventArgs e)
        {
            var overlay = this.ParentOfType<System.Windows.Controls.DockPanel>();
            if (overlay != null)
            {
                var border = overlay.Parent as Border;
                if (border != null)
                {
                    // The panel is detached first because a WPF element can't be the child of two
                    // parents at once.
                    border.Child = null;
                    AdornerDecorator decorator = new AdornerDecorator();
                    decorator.Child = overlay;
                    border.Child = decorator;
                }
            }
        }
    }
}
