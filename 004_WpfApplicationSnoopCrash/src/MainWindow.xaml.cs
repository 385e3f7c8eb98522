/*
 * Main window whose constructor builds its content from XAML markup.
 */
using System.Windows;

namespace WpfApplicationSnoopCrash
{
    public partial class MainWindow : Window
    {
        public MainWindow()
        {
            // Named XAML elements stay null until this call loads them.
            InitializeComponent();
        }
    }
}
