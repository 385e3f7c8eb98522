/*
 * A console example that applies optional arguments to the shared LWDMSettings instance, prints
 * the resulting settings and closes them. args[0] picks the sort mode, args[1] sets that mode's
 * direction through SetAscending, and args[2] sets the left directory. Both exit paths call
 * LWDMSettings.Close after Instance has been used.
 */
using System;

namespace WpfTest.Example
{
    /// <summary>
    /// Uses LWDMSettings as a caller would. Arguments, all optional: a sort mode name, asc or desc
    /// for that mode, and a left directory.
    /// </summary>
    static class Program
    {
        static int Main(string[] args)
        {
            LWDMSettings settings = LWDMSettings.Instance;
            if (args.Length > 0)
            {
                // The string overload matches enum names exactly and case-sensitively, so
                // "FileSize" passes while "filesize" or a number such as "3" is rejected.
                if (!Enum.IsDefined(typeof(SortModes), args[0]))
                {
                    Console.WriteLine("Unknown sort mode: {0}", args[0]);
                    LWDMSettings.Close();
                    return 1;
                }
                // Parse cannot fail here because the name was just checked.
                SortModes mode = (SortModes)Enum.Parse(typeof(SortModes), args[0]);
                settings.SortMode = mode;
                // Only the exact text "asc" means ascending; "ASC" or any other word sets
                // descending.
                if (args.Length > 1)
                    SetAscending(settings, mode, args[1] == "asc");
                if (args.Length > 2)
                    settings.LeftDir = args[2];
            }

            // These lines print the values after any arguments were applied, so a run with no
            // arguments shows the current ones.
            Console.WriteLine("SortMode: {0}", settings.SortMode);
            Console.WriteLine("SortModeCurrentlyIsAscending: {0}", settings.SortModeCurrentlyIsAscending);
            Console.WriteLine("FileNameColumnHeader: {0}", settings.FileNameColumnHeader);
            Console.WriteLine("FileSizeColumnHeader: {0}", settings.FileSizeColumnHeader);
            Console.WriteLine("LeftDir: {0}", settings.LeftDir);
            Console.WriteLine("RightDir: {0}", settings.RightDir);
            Console.WriteLine("LeftFileNameColumnWidth: {0}", settings.LeftFileNameColumnWidth);
            Console.WriteLine("LeftFileSizeColumnWidth: {0}", settings.LeftFileSizeColumnWidth);
            LWDMSettings.Close();
            return 0;
        }

        /// <summary>
        /// This sets the direction flag of the given mode only; the other modes' flags are left
        /// alone, and a value outside the five cases changes nothing.
        /// </summary>
        static void SetAscending(LWDMSettings settings, SortModes mode, bool ascending)
        {
            switch (mode)
            {
            case SortModes.DateTime:
                settings.SortByDateTimeIsAscending = ascending; break;
            case SortModes.FileExt:
                settings.SortByFileExtIsAscending = ascending; break;
            case SortModes.FilesFirst:
                settings.SortByFilesFirstIsAscending = ascending; break;
            case SortModes.FileSize:
                settings.SortByFileSizeIsAscending = ascending; break;
            case SortModes.FullPathFileName:
                settings.SortByFullPathFileNameIsAscending = ascending; break;
            }
        }
    }
}
