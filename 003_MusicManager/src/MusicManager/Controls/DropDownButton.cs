/*
 * A toggle button that opens a context menu below itself. The IsPopupOpen property drives the
 * menu: its change callback sets the menu's IsOpen, and the menu's Closed handler writes false
 * back, so the two stay in step however the menu closes. PopupMenu must be set before the template
 * is applied, since OnApplyTemplate positions the menu and subscribes to it.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;

namespace MusicManager.Controls
{
    public class DropDownButton : ToggleButton
    {
        /// <summary>
        /// Changing this value opens or closes PopupMenu through IsPopupOpenChanged; binding the
        /// toggle state to it lets a click show the menu.
        /// </summary>
        public static readonly DependencyProperty IsPopupOpenProperty =
            DependencyProperty.Register("IsPopupOpen",
            typeof(bool), typeof(DropDownButton),
            new FrameworkPropertyMetadata(
                false,
                new PropertyChangedCallback(IsPopupOpenChanged))
        );

        public static readonly DependencyProperty PopupMenuProperty =
            DependencyProperty.Register("PopupMenu",
            typeof(ContextMenu),
            typeof(DropDownButton),
            new UIPropertyMetadata()
        );

        static DropDownButton()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(DropDownButton),
                new FrameworkPropertyMetadata(typeof(DropDownButton)));
        }

        public DropDownButton()
            : base()
        {
        }

        public ContextMenu PopupMenu
        {
            get
            {
                return (ContextMenu)GetValue(PopupMenuProperty);
            }
            set
            {
                SetValue(PopupMenuProperty, value);
            }
        }

        public bool IsPopupOpen
        {
            get
            {
                return (bool)GetValue(IsPopupOpenProperty);
            }
            set
            {
                SetValue(IsPopupOpenProperty, value);
            }
        }

        private static void IsPopupOpenChanged(DependencyObject obj, DependencyPropertyChangedEventArgs args)
        {
            var dbutton = obj as DropDownButton;
            // Reads the new value from the event arguments rather than the property, so the menu
            // follows each change as it happens.
            dbutton.PopupMenu.IsOpen = (bool)args.NewValue;
        }

        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();

            // Anchors the menu to this button and places it directly below.
            PopupMenu.PlacementTarget = this;
            PopupMenu.Placement = PlacementMode.Bottom;
            PopupMenu.Closed += new RoutedEventHandler(PopupMenu_Closed);
        }

        /// <summary>
        /// Clicking outside or choosing an item closes the menu itself; resetting the flag here
        /// lets the next change to true reopen it.
        /// </summary>
        private void PopupMenu_Closed(object sender, RoutedEventArgs e)
        {
            IsPopupOpen = false;
        }

    }
}
