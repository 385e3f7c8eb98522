/*
 * Holds the comparison window's user settings in one object that WPF bindings observe through
 * INotifyPropertyChanged, and persists each setting under a per-user registry key. Each getter
 * reads its value from the registry on first access, caches it in a static field, and serves the
 * cache from then on; each setter updates the cache, writes the registry at once and raises change
 * notifications. The two column header texts are not stored but rebuilt from the current sort mode
 * and that mode's direction flag, so every setter that affects them also notifies their names.
 * Close releases the shared registry key.
 */
using System;
using System.ComponentModel;
using System.IO;
using Microsoft.Win32;

namespace WpfTest
{
    /// <summary>
    /// All backing fields are static, so every instance, including one made through the public
    /// constructor, reads and writes the same values as Instance.
    /// </summary>
    public sealed class LWDMSettings : INotifyPropertyChanged
    {
        public LWDMSettings() { }

        /// <summary>
        /// Created during type initialization, after the static registry key has been opened.
        /// </summary>
        private static readonly LWDMSettings instance = new LWDMSettings();
        public static LWDMSettings Instance { get { return instance; } }

        #region INotifyPropertyChanged members
        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// Raises PropertyChanged for one property name; it is called with names of other
        /// properties too, so that bindings to derived values refresh.
        /// </summary>
        public void OnPropertyChanged(string name)
        {
            // Copying the delegate to a local first means a subscriber that unhooks between the
            // null check and the call cannot make the call run on null.
            PropertyChangedEventHandler handler = PropertyChanged;
            if(handler != null) handler.Invoke(this, new PropertyChangedEventArgs(name));
        }
        #endregion

        /// <summary>
        /// CreateSubKey opens the key under the current user, creating it if absent, and keeps it
        /// writable for every setter below.
        /// </summary>
        private static RegistryKey LWDMatchKey = Registry.CurrentUser.CreateSubKey
            (@"Software\ObroVio\LWDMatch\Settings");

        /// <summary>
        /// A null in any of these nullable fields means "not yet read from the registry"; once
        /// loaded, the getters never touch the registry again for that value.
        /// </summary>
        private static string strLeftDir;
        private static int? iLeftFileNameColumnWidth;
        private static int? iLeftFileSizeColumnWidth;
        private static string strFileNameColumnHeader;
        private static string strFileSizeColumnHeader;
        private static bool? bSortByDateTimeIsAscending;
        private static bool? bSortByFileExtIsAscending;
        private static bool? bSortByFilesFirstIsAscending;
        private static bool? bSortByFileSizeIsAscending;
        private static bool? bSortByFullPathFileNameIsAscending;
        private static SortModes? eSortMode = null;
        private static string strRightDir;
        /// <summary>
        /// When true, the directory properties neither load from nor save to the registry; it must
        /// be set before the first read of LeftDir or RightDir to keep the saved paths out.
        /// </summary>
        private static bool bBypassSavedDirs = false;

        public static bool BypassSavedDirs
        {
            get { return bBypassSavedDirs; }
            set { bBypassSavedDirs = value; }
        }

        public string FileNameColumnHeader
        {
            get
            {
                // Rebuilt on every read, so the stored field only serves as scratch space; reading
                // SortMode here also loads eSortMode, which SortModeCurrentlyIsAscending depends
                // on.
                switch(SortMode)
                {
                case SortModes.DateTime:
                    strFileNameColumnHeader = "Date/time"; break;
                case SortModes.FileExt:
                    strFileNameColumnHeader = "File extension"; break;
                case SortModes.FilesFirst:
                    strFileNameColumnHeader = "File names first"; break;
                case SortModes.FileSize:
                    strFileNameColumnHeader = "File size"; break;
                case SortModes.FullPathFileName:
                    strFileNameColumnHeader = "Full path/file name"; break;
                // Only the five listed modes have a header text; any other SortModes value, for
                // example an unknown number read from the registry, makes this getter throw.
                default: throw new Exception("Invalid sort mode");
                }
                // For example, mode FileSize with SortByFileSizeIsAscending false yields "File
                // size - Descending".
                if(SortModeCurrentlyIsAscending)
                    strFileNameColumnHeader += " - Ascending";
                else
                    strFileNameColumnHeader += " - Descending";
                return strFileNameColumnHeader;
            }
            set { strFileNameColumnHeader = value; OnPropertyChanged("FileNameColumnHeader"); }
        }

        public string FileSizeColumnHeader
        {
            get
            {
                // The base text is "File size" in every mode; the direction suffix is added only
                // while the sort mode is FileSize, giving e.g. "File size - Ascending", otherwise
                // plain "File size".
                bool bAddOn = false;
                switch (SortMode)
                {
                case SortModes.FileSize:
                    strFileSizeColumnHeader = "File size";
                    bAddOn = true;
                    break;
                default:
                    strFileSizeColumnHeader = "File size";
                    break;
                }
                if (bAddOn)
                {
                    if (SortModeCurrentlyIsAscending)
                        strFileSizeColumnHeader += " - Ascending";
                    else
                        strFileSizeColumnHeader += " - Descending";
                }
                return strFileSizeColumnHeader;
            }
            set { strFileSizeColumnHeader = value; OnPropertyChanged("FileSizeColumnHeader"); }
        }

        public string LeftDir
        {
            get
            {
                // A missing registry value falls back to C:\; with the bypass on and nothing set
                // yet, the getter returns null.
                if(strLeftDir == null && BypassSavedDirs == false)
                    strLeftDir = (string)LWDMatchKey.GetValue(@"LeftDir", @"C:\");
                return strLeftDir;
            }
            set
            {
                strLeftDir = value;
                // The new path is still cached and announced while the bypass is on, but it only
                // lives for this run.
                if(BypassSavedDirs == false)
                    LWDMatchKey.SetValue(@"LeftDir", strLeftDir, RegistryValueKind.String);
                OnPropertyChanged("LeftDir");
            }
        }

        public int LeftFileNameColumnWidth
        {
            get
            {
                // The registry returns a DWord as a boxed int, so the cast unboxes it; a value
                // stored under this name with another kind would fail the cast.
                if (iLeftFileNameColumnWidth == null)
                    iLeftFileNameColumnWidth = (int)LWDMatchKey.GetValue(@"LeftFileNameColumnWidth", 100);
                return iLeftFileNameColumnWidth.Value;
            }
            set
            {
                iLeftFileNameColumnWidth = value;
                LWDMatchKey.SetValue(@"LeftFileNameColumnWidth", iLeftFileNameColumnWidth.Value, RegistryValueKind.DWord);
                OnPropertyChanged("LeftFileNameColumnWidth");
            }
        }

        public int LeftFileSizeColumnWidth
        {
            get
            {
                if (iLeftFileSizeColumnWidth == null)
                    iLeftFileSizeColumnWidth = (int)LWDMatchKey.GetValue(@"LeftFileSizeColumnWidth", 100);
                return iLeftFileSizeColumnWidth.Value;
            }
            set
            {
                iLeftFileSizeColumnWidth = value;
                LWDMatchKey.SetValue(@"LeftFileSizeColumnWidth", iLeftFileSizeColumnWidth.Value, RegistryValueKind.DWord);
                OnPropertyChanged("LeftFileSizeColumnWidth");
            }
        }

        public string RightDir
        {
            get
            {
                if(strRightDir == null && BypassSavedDirs == false)
                    strRightDir = (string)LWDMatchKey.GetValue(@"RightDir", @"C:\");
                return strRightDir;
            }
            set
            {
                strRightDir = value;
                if(BypassSavedDirs == false)
                    LWDMatchKey.SetValue(@"RightDir", strRightDir, RegistryValueKind.String);
                OnPropertyChanged("RightDir");
            }
        }
        
        public bool SortByDateTimeIsAscending
        {
            get
            {
                // The flag is stored as a DWord, so Convert.ToBoolean turns it back into a bool,
                // with any nonzero number giving true; a missing value defaults to ascending.
                if (bSortByDateTimeIsAscending == null)
                    bSortByDateTimeIsAscending = Convert.ToBoolean(LWDMatchKey.GetValue(@"SortByDateTimeIsAscending", true));
                return bSortByDateTimeIsAscending.Value;
            }
            set
            {
                bSortByDateTimeIsAscending = value;
                LWDMatchKey.SetValue(@"SortByDateTimeIsAscending", bSortByDateTimeIsAscending.Value, RegistryValueKind.DWord);
                OnPropertyChanged("SortByDateTimeIsAscending");
                // The file name header shows the direction of the active mode, so its binding must
                // refresh whenever any direction flag changes.
                OnPropertyChanged("FileNameColumnHeader");
            }
        }

        public bool SortByFileExtIsAscending
        {
            get
            {
                if (bSortByFileExtIsAscending == null)
                    bSortByFileExtIsAscending = Convert.ToBoolean(LWDMatchKey.GetValue(@"SortByFileExtIsAscending", true));
                return bSortByFileExtIsAscending.Value;
            }
            set
            {
                bSortByFileExtIsAscending = value;
                LWDMatchKey.SetValue(@"SortByFileExtIsAscending", bSortByFileExtIsAscending.Value, RegistryValueKind.DWord);
                OnPropertyChanged("SortByFileExtIsAscending");
                OnPropertyChanged("FileNameColumnHeader");
            }
        }

        public bool SortByFilesFirstIsAscending
        {
            get
            {
                if (bSortByFilesFirstIsAscending == null)
                    bSortByFilesFirstIsAscending = Convert.ToBoolean(LWDMatchKey.GetValue(@"SortByFilesFirstIsAscending", true));
                return bSortByFilesFirstIsAscending.Value;
            }
            set
            {
                bSortByFilesFirstIsAscending = value;
                LWDMatchKey.SetValue(@"SortByFilesFirstIsAscending", bSortByFilesFirstIsAscending.Value, RegistryValueKind.DWord);
                OnPropertyChanged("SortByFilesFirstIsAscending");
                OnPropertyChanged("FileNameColumnHeader");
            }
        }

        public bool SortByFileSizeIsAscending
        {
            get
            {
                if (bSortByFileSizeIsAscending == null)
                    bSortByFileSizeIsAscending = Convert.ToBoolean(LWDMatchKey.GetValue(@"SortByFileSizeIsAscending", true));
                return bSortByFileSizeIsAscending.Value;
            }
            set
            {
                bSortByFileSizeIsAscending = value;
                LWDMatchKey.SetValue(@"SortByFileSizeIsAscending", bSortByFileSizeIsAscending.Value, RegistryValueKind.DWord);
                OnPropertyChanged("SortByFileSizeIsAscending");
                OnPropertyChanged("FileNameColumnHeader");
                // Only this direction flag appears in the file size header, hence the extra
                // notification that the other flags do not send.
                OnPropertyChanged("FileSizeColumnHeader");
            }
        }

        public bool SortByFullPathFileNameIsAscending
        {
            get
            {
                if (bSortByFullPathFileNameIsAscending == null)
                    bSortByFullPathFileNameIsAscending =
                        Convert.ToBoolean(LWDMatchKey.GetValue(@"SortByFullPathFileNameIsAscending", true));
                return bSortByFullPathFileNameIsAscending.Value;
            }
            set
            {
                bSortByFullPathFileNameIsAscending = value;
                LWDMatchKey.SetValue(@"SortByFullPathFileNameIsAscending",
                    bSortByFullPathFileNameIsAscending.Value, RegistryValueKind.DWord);
                OnPropertyChanged("SortByFullPathFileNameIsAscending");
                OnPropertyChanged("FileNameColumnHeader");
            }
        }

        public SortModes SortMode
        {
            get
            {
                // The default is FilesFirst; a stored DWord comes back as a boxed int, which the
                // cast unboxes straight to the enum.
                if (eSortMode == null)
                    eSortMode = (SortModes)LWDMatchKey.GetValue(@"SortMode", SortModes.FilesFirst);
                return (SortModes)eSortMode;
            }
            set
            {
                eSortMode = value;
                // Saved as its int value so the getter's unboxing cast can read it back.
                LWDMatchKey.SetValue(@"SortMode", (int)eSortMode, RegistryValueKind.DWord);
                OnPropertyChanged("SortMode");
                // The header texts derive from the mode, so bindings to them are told to refresh as
                // well.
                OnPropertyChanged("FileNameColumnHeader");
                OnPropertyChanged("FileSizeColumnHeader");
            }
        }

        public bool SortModeCurrentlyIsAscending
        {
            get
            {
                bool bSortModeIsAscending = true;   // Default value
                // This switches on the cached field rather than SortMode, so if the mode has not
                // been loaded yet no case matches and the result is the default true;
                // FileNameColumnHeader reads SortMode first, which fills the field before it gets
                // here.
                switch (eSortMode)
                {
                    case SortModes.DateTime:
                        bSortModeIsAscending = SortByDateTimeIsAscending;
                        break;
                    case SortModes.FileExt:
                        bSortModeIsAscending = SortByFileExtIsAscending;
                        break;
                    case SortModes.FilesFirst:
                        bSortModeIsAscending = SortByFilesFirstIsAscending;
                        break;
                    case SortModes.FileSize:
                        bSortModeIsAscending = SortByFileSizeIsAscending;
                        break;
                    case SortModes.FullPathFileName:
                        bSortModeIsAscending = SortByFullPathFileNameIsAscending;
                        break;
                }
                return bSortModeIsAscending;
            }
        }

        /// <summary>
        /// Closes the registry key shared by all instances; setters, and getters whose values are
        /// not cached yet, use that key, so this belongs at the end of the program's use of these
        /// settings.
        /// </summary>
        public static void Close()
        {
            LWDMatchKey.Close();
        }
    }
}
