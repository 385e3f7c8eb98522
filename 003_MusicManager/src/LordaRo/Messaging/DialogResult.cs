namespace LordaRo.Messaging
{
    /// <summary>
    /// How a file dialog was closed; a member for each of Windows Forms' DialogResult names.
    /// </summary>
    public enum DialogReturnCode
    {
        None,
        OK,
        Cancel,
        Abort,
        Retry,
        Ignore,
        Yes,
        No,
    }

    /// <summary>
    /// The files chosen in a file dialog, and how it was closed.
    /// </summary>
    public class DialogResult
    {
        public DialogResult(string[] fileNames, DialogReturnCode returnCode)
        {
            FileNames = fileNames;
            ReturnCode = returnCode;
        }

        public string[] FileNames { get; private set; }

        public DialogReturnCode ReturnCode { get; private set; }
    }
}
