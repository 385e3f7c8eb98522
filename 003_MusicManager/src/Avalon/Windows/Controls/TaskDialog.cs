using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;

namespace Avalon.Windows.Controls
{
    /// <summary>
    /// The button that closed a task dialog.
    /// </summary>
    public enum TaskDialogResult
    {
        None,
        OK,
        Cancel,
        Yes,
        No,
        Retry,
        Close,
    }

    /// <summary>
    /// The item for one standard button of a task dialog: the result it gives and its text.
    /// </summary>
    public class TaskDialogButtonData
    {
        public TaskDialogButtonData(TaskDialogResult result, object content)
        {
            Result = result;
            Content = content;
        }

        public TaskDialogResult Result { get; private set; }

        public object Content { get; private set; }
    }

    /// <summary>
    /// A dialog with a header, its content and the standard buttons named by Buttons. Show shows it
    /// as a modal window owned by the main window; Result names the button that closed it.
    /// </summary>
    public class TaskDialog : ContentControl
    {
        public static readonly DependencyProperty HeaderProperty =
            DependencyProperty.Register("Header", typeof(object), typeof(TaskDialog), new FrameworkPropertyMetadata(null));

        static TaskDialog()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(TaskDialog),
                new FrameworkPropertyMetadata(typeof(TaskDialog)));
        }

        public TaskDialog()
        {
            AddHandler(ButtonBase.ClickEvent, new RoutedEventHandler(Button_Click));
        }

        public object Header
        {
            get { return GetValue(HeaderProperty); }
            set { SetValue(HeaderProperty, value); }
        }

        public TaskDialogButtons Buttons { get; set; }

        public TaskDialogResult Result { get; private set; }

        /// <summary>
        /// One item for each button in Buttons, its text taken through the enum's TypeConverter.
        /// </summary>
        public IEnumerable<TaskDialogButtonData> ButtonData
        {
            get
            {
                TypeConverter converter = TypeDescriptor.GetConverter(typeof(TaskDialogButtons));
                return from TaskDialogButtons button in Enum.GetValues(typeof(TaskDialogButtons))
                       where button != TaskDialogButtons.None && (Buttons & button) == button
                       select new TaskDialogButtonData(
                           (TaskDialogResult)Enum.Parse(typeof(TaskDialogResult), button.ToString()),
                           converter.ConvertToString(button));
            }
        }

        public void Show()
        {
            Result = TaskDialogResult.None;
            var window = new Window
            {
                Content = this,
                Title = Header as string,
                Owner = Application.Current.MainWindow,
                SizeToContent = SizeToContent.WidthAndHeight,
                ResizeMode = ResizeMode.NoResize,
                ShowInTaskbar = false,
                WindowStartupLocation = WindowStartupLocation.CenterOwner,
            };
            window.ShowDialog();
            // Lets the dialog be shown again.
            window.Content = null;
        }

        private void Button_Click(object sender, RoutedEventArgs e)
        {
            var data = ((FrameworkElement)e.OriginalSource).DataContext as TaskDialogButtonData;
            if (data == null)
                return;
            Result = data.Result;
            Window.GetWindow(this).Close();
        }
    }
}
