/*
 * Code-behind for the main window that adjusts the top dropdown button when the window's state
 * changes, so its margin and corners follow maximized or restored state.
 */
namespace MusicManager 
{
	using System;
	using System.Windows;
	using System.Windows.Controls;
	using System.ComponentModel.Composition;
	using System.ComponentModel.Composition.Hosting;
	using Controls;
	using Utilities;
	using System.Windows.Media;

	public partial class MainWindow : Window
	{
		public MainWindow()
		{
			InitializeComponent();
		}

		private void Window_StateChanged(object sender, EventArgs e)
		{
			// The first visual child of the window is expected to be a Grid whose name scope holds
			// TopButton.
			DropDownButton topButton = (VisualTreeHelper.GetChild(this, 0) as Grid).FindName("TopButton") as DropDownButton;

			WindowState state = (sender as Window).WindowState;
			// Maximized gives a top margin of 4 and rounds only the bottom-right corner by 3; any
			// other state uses no top margin and rounds both bottom corners.
			if (state == WindowState.Maximized)
			{
				topButton.Margin = new Thickness(8, 4, 0, 0);
				topButton.SetValue(CornerRadiusHelper.CornerRadiusProperty, new CornerRadius(0, 0, 3, 0));


			}
			else
			{
				topButton.Margin = new Thickness(8, 0, 0, 0);
				topButton.SetValue(CornerRadiusHelper.CornerRadiusProperty, new CornerRadius(0, 0, 3, 3));
			}

		}
	}
}
