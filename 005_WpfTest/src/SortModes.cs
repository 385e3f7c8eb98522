namespace WpfTest
{
    /// <summary>
    /// The ways LWDMSettings can sort by; stored in the registry as an int.
    /// </summary>
    public enum SortModes
    {
        DateTime,
        FileExt,
        FilesFirst,
        FileSize,
        FullPathFileName
    }
}
