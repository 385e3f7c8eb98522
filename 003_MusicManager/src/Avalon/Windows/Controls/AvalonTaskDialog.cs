using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Interop;

namespace Avalon.Windows.Controls
{
    /// <summary>
    /// The type of standard commands that are shown in a task dialog.
    /// </summary>
    [Flags]
    [TypeConverter(typeof(Avalon.Windows.Converters.EnumResourceTypeConverter))]
    public enum TaskDialogButtons
    {
        /// <summary>
        /// No buttons
        /// </summary>
        None = 0,

        /// <summary>
        /// Shows an Ok button
        /// </summary>
        OK = 1,

        /// <summary>
        /// Shows a Cancel button
        /// </summary>
        Cancel = 2,

        /// <summary>
        /// Shows a Yes button
        /// </summary>
        Yes = 4,

        /// <summary>
        /// Shows a No button
        /// </summary>
        No = 8,

        /// <summary>
        /// Shows a Retry button
        /// </summary>
        Retry = 16,

        /// <summary>
        /// Shows a Close button
        /// </summary>
        Close = 32,
    }

    /// <summary>
    /// Specifies where the expanded information of the task dialog 
    /// is displayed.
    /// </summary>
    public enum TaskDialogExpansionPosition
    {
        /// <summary>
        /// No expanded information display.
        /// </summary>
        None,

        /// <summary>
        /// Expanded information displayed in the header.
        /// </summary>
        Header,

        /// <summary>
        /// Expanded information displayed in the footer.
        /// </summary>
        Footer,
    }

    /// <summary>
    /// Specifies the symbol used in the primary icon in a task dialog.
    /// </summary>
    public enum TaskDialogIcon
    {
        /// <summary>
        /// No icon
        /// </summary>
        None,

        /// <summary>
        /// A warning icon
        /// </summary>
        Warning,

        /// <summary>
        /// An error icon
        /// </summary>
        Error,

        /// <summary>
        /// An informative icon.
        /// </summary>
        Information,

        /// <summary>
        /// A question icon
        /// </summary>
        Question,

        /// <summary>
        /// A shield icon
        /// </summary>
        Shield,
    }
}
