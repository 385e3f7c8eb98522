/*
 * Contract for showing a task dialog and returning its result.
 */
using Avalon.Windows.Controls;

namespace LordaRo.Messaging
{
    public interface IMessagingProvider
    {
        TaskDialogResult ShowTaskDialog(TaskDialog taskDialog);
    }
}
