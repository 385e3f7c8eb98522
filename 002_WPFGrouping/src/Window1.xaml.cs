/*
 * Fills the window's grid with 100 Person rows generated from each index c, using the same rule as
 * Page1.
 */
using System.Linq;
using System.Windows;
using Telerik.Windows.Controls;

namespace WPF.Grouping
{
    public partial class Window1 : Window
    {
        public Window1()
        {
            this.InitializeComponent();
            // Age cycles from 0 to 19 and LastName takes three values, so many rows share the same
            // values.
            this.ExampleGrid.ItemsSource = Enumerable.Range(0, 100).Select(c => new Person { Age = c % 20, FirstName = "Name" + c, LastName = "Name" + c % 3 });
        }
    }

    public class Person
    {
        public int Age { get; set; }

        public string FirstName { get; set; }

        public string LastName { get; set; }
    }
}
