/*
 * Contracts for showing open and save file dialogs, each returning a dialog result.
 */
namespace LordaRo.Messaging
{
    public interface IOpenFileDialogProvider
    {
        DialogResult ShowOpenFileDialog(string fileMask, bool multiSelect);
    }

    public interface ISaveFileDialogProvider
    {
        DialogResult ShowSaveFileDialog(string filterMask);
    }
}
