/*
 * A button subclass that looks up its own default style by type and adds a bindable IsIconVisible
 * flag for its template to read.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Automation.Peers;

namespace Avalon.Windows.Controls
{
    public class CommandLink : Button
    {
        /// <summary>
        /// Defaults to true, so the icon shows unless a style or binding turns it off.
        /// </summary>
        public static readonly DependencyProperty IsIconVisibleProperty =
            DependencyProperty.Register("IsIconVisible", typeof(bool), typeof(CommandLink), new FrameworkPropertyMetadata(true));

        static CommandLink()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(CommandLink),
                new FrameworkPropertyMetadata(typeof(CommandLink)));
        }

        public bool IsIconVisible
        {
            get { return (bool)GetValue(IsIconVisibleProperty); }
            set { SetValue(IsIconVisibleProperty, value); }
        }
    }
}
