using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;

namespace WPF.Grouping
{
    public partial class App : Application
    {
    }
}
