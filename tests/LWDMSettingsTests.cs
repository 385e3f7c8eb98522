/*
 * Tests LWDMSettings by setting its properties and reading the stored values back from the current
 * user's registry key, or by planting a value there directly. All tests share the Instance
 * singleton and one registry key. Because of that, each test writes every value it asserts, and a
 * test that plants a bad value restores a valid one afterwards.
 */
using System;
using System.Reflection;
using Microsoft.Win32;
using WpfTest;
using Xunit;

namespace WpfParts.Tests
{
    /// <summary>
    /// LWDMSettings keeps its values in statics for the process, so each test sets what it reads.
    /// </summary>
    public class LWDMSettingsTests
    {
        private const string KeyPath = @"Software\ObroVio\LWDMatch\Settings";
        private readonly LWDMSettings settings = LWDMSettings.Instance;

        /// <summary>
        /// Left open: under Mono, closing a second handle to the key marks the one that
        /// LWDMSettings keeps open as deleted.
        /// </summary>
        private static RegistryKey Key()
        {
            // Opens the key writable; OpenSubKey returns null when the key does not exist, which
            // would make the callers below throw.
            return Registry.CurrentUser.OpenSubKey(KeyPath, true);
        }

        private static object Stored(string name)
        {
            // Returns the raw registry value, so its type shows how each setting is stored.
            return Key().GetValue(name);
        }

        [Fact]
        public void HeadersFollowTheModeAndItsDirection()
        {
            settings.SortByFileSizeIsAscending = true;
            settings.SortMode = SortModes.FileSize;
            // With file size chosen, both headers carry the mode and its direction.
            Assert.Equal("File size - Ascending", settings.FileNameColumnHeader);
            Assert.Equal("File size - Ascending", settings.FileSizeColumnHeader);

            settings.SortByFileExtIsAscending = false;
            settings.SortMode = SortModes.FileExt;
            // With file extension chosen, only the name header shows the mode, and the size header
            // falls back to plain "File size".
            Assert.Equal("File extension - Descending", settings.FileNameColumnHeader);
            Assert.Equal("File size", settings.FileSizeColumnHeader);
        }

        [Fact]
        public void SettersStoreTheirValuesInTheRegistry()
        {
            LWDMSettings.BypassSavedDirs = false;
            settings.LeftDir = "/left";
            settings.RightDir = "/right";
            settings.LeftFileNameColumnWidth = 120;
            settings.LeftFileSizeColumnWidth = 80;
            settings.SortByDateTimeIsAscending = false;
            settings.SortByFilesFirstIsAscending = false;
            settings.SortByFullPathFileNameIsAscending = true;
            settings.SortMode = SortModes.FullPathFileName;

            Assert.Equal("/left", Stored("LeftDir"));
            Assert.Equal("/right", Stored("RightDir"));
            Assert.Equal(120, Stored("LeftFileNameColumnWidth"));
            Assert.Equal(80, Stored("LeftFileSizeColumnWidth"));
            // Booleans are stored as integers, 0 for false and 1 for true.
            Assert.Equal(0, Stored("SortByDateTimeIsAscending"));
            Assert.Equal(0, Stored("SortByFilesFirstIsAscending"));
            Assert.Equal(1, Stored("SortByFullPathFileNameIsAscending"));
            Assert.Equal((int)SortModes.FullPathFileName, Stored("SortMode"));
            // The sort mode is stored as its integer value with the DWord kind.
            Assert.Equal(RegistryValueKind.DWord, Key().GetValueKind("SortMode"));
        }

        [Fact]
        public void BypassSavedDirsStoresNoDirectories()
        {
            LWDMSettings.BypassSavedDirs = false;
            settings.LeftDir = "/saved/left";
            settings.RightDir = "/saved/right";
            // From here the setters change what the getters return but leave the stored
            // directories as they were.
            LWDMSettings.BypassSavedDirs = true;
            try
            {
                settings.LeftDir = "/bypassed/left";
                settings.RightDir = "/bypassed/right";
                Assert.Equal("/bypassed/left", settings.LeftDir);
            }
            finally
            {
                // Reset in finally, so that other tests reading the static flag are not left
                // bypassing.
                LWDMSettings.BypassSavedDirs = false;
            }
            Assert.Equal("/saved/left", Stored("LeftDir"));
            Assert.Equal("/saved/right", Stored("RightDir"));
        }

        [Fact]
        public void StoredSortModeOutsideTheEnumMakesTheHeaderThrow()
        {
            // 99 lies outside the five SortModes values, 0 to 4.
            Key().SetValue("SortMode", 99, RegistryValueKind.DWord);
            // Drop the cached mode so that the getter reads the stored one.
            typeof(LWDMSettings).GetField("eSortMode", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
            try
            {
                // xUnit's Throws checks the exact type, so the getter must throw Exception itself,
                // not a subclass.
                Assert.Throws<Exception>(() => settings.FileNameColumnHeader);
            }
            finally
            {
                // Writes a valid mode back, so that later reads do not meet the stored 99.
                settings.SortMode = SortModes.FilesFirst;
            }
        }
    }
}
