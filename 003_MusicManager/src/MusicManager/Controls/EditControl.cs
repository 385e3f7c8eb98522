/*
 * Switches between a display element and an edit element, each placed as the child of a named
 * Border in the control's template. Editing starts on double click, click or mouse enter,
 * depending on StartEditMode. StartEdit copies Value into EditValue, shows the edit border and
 * focuses the edit element. ExitEdit writes EditValue back to Value only when asked to save, which
 * the key handler does for Return; Escape, loss of keyboard focus, or mouse leave in mouse-enter
 * mode discard the edit. IsEditing decides which border is visible through its change callback.
 */
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;

namespace MusicManager.Controls
{
    public class EditControl : Control, INotifyPropertyChanged
    {
        /// <summary>
        /// Border used to show the control in edit mode
        /// </summary>
        private Border editBorder;
        /// <summary>
        /// Border used to display the control in normal mode
        /// </summary>
        private Border displayBorder;

        static EditControl()
        {
            // Overriding the default style key makes WPF apply the default style for EditControl,
            // whose template must supply the displayBorder and editBorder parts.
            DefaultStyleKeyProperty.OverrideMetadata(typeof(EditControl),
                new FrameworkPropertyMetadata(typeof(EditControl)));
        }


        public EditControl()
        {
            // All handlers are attached whatever the mode; each checks StartEditMode when it
            // fires, so changing the mode later needs no re-wiring.
            this.MouseDoubleClick += EditControl_MouseDoubleClick;
            this.MouseLeftButtonUp += EditControl_MouseLeftButtonUp;
            this.MouseEnter += EditControl_MouseEnter;
            this.MouseLeave += EditControl_MouseLeave;
            this.KeyDown += EditControl_KeyDown;

        }

        private void EditControl_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Escape)
            {
                ExitEdit(false);
            }
            else if (e.Key == Key.Return)
            {
                ExitEdit(true);
            }
        }

        private void EditControl_MouseLeave(object sender, System.Windows.Input.MouseEventArgs e)
        {
            // In mouse-enter mode, leaving the control cancels the edit, so a change is kept only
            // if Return is pressed while the pointer is still over the control.
            if (StartEditMode == StartEditMode.OnMouseEnter)
            {
                ExitEdit(false);
            }
        }

        private void EditControl_MouseEnter(object sender, System.Windows.Input.MouseEventArgs e)
        {
            if (StartEditMode == StartEditMode.OnMouseEnter)
            {
                StartEdit();
            }
        }

        private void EditControl_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            if (StartEditMode == StartEditMode.OnClick)
            {
                StartEdit();
            }
        }

        private void EditControl_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            if (StartEditMode == StartEditMode.OnDoubleClick)
            {
                StartEdit();
                e.Handled = true;
            }
        }

        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();

            // The template must contain Borders with these names; if one is missing, the as-cast
            // yields null and the next line throws.
            displayBorder = this.Template.FindName("displayBorder", this) as Border;
            displayBorder.Child = DisplayElement;

            editBorder = this.Template.FindName("editBorder", this) as Border;
            // EditElement must be set before the template is applied, because the line after this
            // one subscribes to an event on this child.
            editBorder.Child = EditElement;

            //for the explanation see Child_LostKeyboardFocus(...)
            editBorder.Child.LostKeyboardFocus += Child_LostKeyboardFocus;
            (VisualTreeHelper.GetChild(this, 0) as Grid).DataContext = this;

            // IsEditing defaults to false, so setting false alone would not run IsEditingChanged;
            // toggling it through true forces the callback, and the control starts in display
            // state with the edit border collapsed.
            this.IsEditing = true;
            this.IsEditing = false;

        }

        /// <summary>
        /// After ExitEdit has already run, IsEditing is false, so a focus loss caused by collapsing
        /// the edit border does not cancel a second time.
        /// </summary>
        private void Child_LostKeyboardFocus(object sender, KeyboardFocusChangedEventArgs e)
        {
            //if the keyboard focus was lost in Edit-Mode no save occured. No save results in cancel of the edit operation
            if (IsEditing) ExitEdit(false);
        }

         /// <summary>
         /// Focus is requested after IsEditing is set, because a collapsed element cannot take
         /// keyboard focus; the focus lets KeyDown see Escape and Return.
         /// </summary>
         public void StartEdit()
        {
            EditValue = Value;
            IsEditing = true;
            editBorder.Child.Focus();
        }

        /// <summary>
        /// Stops editing mode
        /// </summary>
        /// <param name="saveChanges">if set to true the current value of EditValue gets bound to the value</param>
        public void ExitEdit(bool saveChanges)
        {
            // For example, Value "A" is copied to EditValue, and the user changes EditValue to
            // "B"; Return makes Value "B", while Escape leaves it "A".
            if (saveChanges)
            {
                this.Value = EditValue;
            }

            // EditValue keeps its last content until the next StartEdit overwrites it from Value.
            IsEditing = false;
        }

        #region Dependency Properties
        public StartEditMode StartEditMode
        {
            get { return (StartEditMode)GetValue(StartEditModeProperty); }
            set
            {
                SetValue(StartEditModeProperty, value);
            }
        }

        // Using a DependencyProperty as the backing store for EditValue.  This enables animation, styling, binding, etc...
        public object EditValue
        {
            get { return GetValue(EditValueProperty); }
            set { SetValue(EditValueProperty, value); }
        }

        // Using a DependencyProperty as the backing store for Value.  This enables animation, styling, binding, etc...
        public object Value
        {
            get { return GetValue(ValueProperty); }
            set { SetValue(ValueProperty, value); }
        }

        // Using a DependencyProperty as the backing store for IsEditing.  This enables animation, styling, binding, etc...
        public bool IsEditing
        {
            get { return (bool)GetValue(IsEditingProperty); }
            set { SetValue(IsEditingProperty, value); }
        }

        public FrameworkElement DisplayElement
        {
            get
            {
                return (FrameworkElement)GetValue(DisplayElementProperty);
            }

            set
            {
                SetValue(DisplayElementProperty, value);
            }
        }

        public FrameworkElement EditElement
        {
            get
            {
                return (FrameworkElement)GetValue(EditElementProperty);
            }

            set
            {
                SetValue(EditElementProperty, value);
            }
        }
        #endregion

        #region DependencyProperty declarations
        /// <summary>
        /// Without an explicit setting, editing starts on double click.
        /// </summary>
        public static readonly DependencyProperty StartEditModeProperty = DependencyProperty.Register(
        "StartEditMode", typeof(StartEditMode), typeof(EditControl), new UIPropertyMetadata(StartEditMode.OnDoubleClick));

        /// <summary>
        /// EditValue holds the value being edited; StartEdit fills it from Value and only
        /// ExitEdit(true) copies it back.
        /// </summary>
        public static readonly DependencyProperty EditValueProperty =
            DependencyProperty.Register("EditValue", typeof(object), typeof(EditControl), new UIPropertyMetadata(null));

        public static readonly DependencyProperty ValueProperty =
            DependencyProperty.Register("Value", typeof(object), typeof(EditControl), new UIPropertyMetadata(null));

        public static readonly DependencyProperty IsEditingProperty =
          DependencyProperty.Register("IsEditing", typeof(bool), typeof(EditControl), new FrameworkPropertyMetadata(false, IsEditingChanged));

        public static readonly DependencyProperty DisplayElementProperty =
            DependencyProperty.Register("DisplayElement", typeof(FrameworkElement), typeof(EditControl), new UIPropertyMetadata(null));

        public static readonly DependencyProperty EditElementProperty =
            DependencyProperty.Register("EditElement", typeof(FrameworkElement), typeof(EditControl), new UIPropertyMetadata(null));
        #endregion

        #region PropertyChangedHandlers
        /// <summary>
        /// The callback uses both borders, so IsEditing must not change before OnApplyTemplate has
        /// found them; an earlier change would dereference null.
        /// </summary>
        private static void IsEditingChanged(DependencyObject obj, DependencyPropertyChangedEventArgs e)
        {
            var control = obj as EditControl;

            if ((bool)e.NewValue)
            {
                control.displayBorder.Visibility = Visibility.Collapsed;
                control.editBorder.Visibility = Visibility.Visible;
            }
            else
            {
                control.displayBorder.Visibility = Visibility.Visible;
                control.editBorder.Visibility = Visibility.Collapsed;
            }
        }
        #endregion

        #region INotifyPropertyChanged implementation
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// The null check skips raising the event when no handler is attached.
        /// </summary>
        public void NotifyPropertyChanged(string propertyName)
        {
            if (this.PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
        #endregion
    }
}
