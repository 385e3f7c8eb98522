using System;
using System.Windows.Forms;
using System.Windows;
using MusicManager.Utilities;

namespace LordaRo.Messaging
{
    /// <summary>
    /// Implements ISaveFileDialogProvider
    /// </summary>
    public class SaveFileDialogProvider : ISaveFileDialogProvider
    {
        /// <summary>
        /// Our SaveFileDialog implementation for the MessageBroker, simply shows a SaveFileDialog and returns 
        /// the result
        /// </summary>
        /// <returns></returns>
        public Messaging.DialogResult ShowSaveFileDialog(string filterMask)
        {
            using (var saveFileDialog = new SaveFileDialog())
            {
                // A null or empty mask leaves the dialog's default filter.
                if (!string.IsNullOrEmpty(filterMask))
                    saveFileDialog.Filter = filterMask;
                var result = System.Windows.Application.Current.Dispatcher.InvokeIfRequired(() => saveFileDialog.ShowDialog());

                // The WinForms result is mapped by name. DialogReturnCode needs a member for every
                // result the dialog can return, or Enum.Parse throws.
                return new DialogResult(saveFileDialog.FileNames, (DialogReturnCode)Enum.Parse(typeof(DialogReturnCode), result.ToString()));
            }
        }
    }
}
