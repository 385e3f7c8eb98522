using System.ComponentModel.Composition;
using System.Windows;
using Avalon.Windows.Controls;

namespace LordaRo.Messaging
{
    // The MessagingProvider provides an implementation of IMessagingProvider that can be used to display task dialogs
    class MessagingProvider : IMessagingProvider
    {
        /// <summary>
        /// Shows the task dialog.
        /// </summary>
        /// <param name="taskDialog">The task dialog.</param>
        public TaskDialogResult ShowTaskDialog(TaskDialog taskDialog)
        {
            // Result is read after Show returns and is passed on as the dialog's outcome.
            taskDialog.Show();

            return taskDialog.Result;
        }
    }
}
