/*
 * Tests LocalizationManager against a fresh temporary folder of language files named
 * screen.culture.xml. Each file is a Language element whose ID has to match the culture in its
 * name and whose children are key and value pairs. The tests cover loading the current UI culture,
 * switching culture, and falling back to English or to another culture for a missing screen. They
 * also cover the error cases and the TaskDialogButtons converter, which finds its manager through
 * CompositionHost's container.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.Composition;
using System.ComponentModel.Composition.Hosting;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Threading;
using Avalon.Windows.Controls;
using Avalon.Windows.Converters;
using MusicManager.Localization;
using Xunit;

namespace WpfParts.Tests
{
    /// <summary>
    /// Each test sets the UI culture that the constructor loads first.
    /// </summary>
    public class LocalizationTests : IDisposable
    {
        /// <summary>
        /// A random name per instance: xUnit creates a new instance for each test, so each test
        /// gets its own empty folder.
        /// </summary>
        private readonly string folder = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());

        public LocalizationTests()
        {
            Directory.CreateDirectory(folder);
        }

        public void Dispose()
        {
            // The delete is recursive, so the language files go with the folder.
            Directory.Delete(folder, true);
        }

        private void WriteLanguageFile(string screen, string fileCulture, string id, string key, string value)
        {
            // For example, "Main" and "de" give Main.de.xml; the key becomes the element name, so
            // it must be a valid XML name.
            File.WriteAllLines(Path.Combine(folder, screen + "." + fileCulture + ".xml"), new[]
            {
                "<?xml version=\"1.0\" encoding=\"utf-8\"?>",
                "<Language ID=\"" + id + "\">",
                "  <" + key + ">" + value + "</" + key + ">",
                "</Language>",
            });
        }

        private LocalizationManager Load(string culture)
        {
            // The UI culture is set first because the constructor reads it to choose which files
            // to load.
            Thread.CurrentThread.CurrentUICulture = new CultureInfo(culture);
            return new LocalizationManager(folder);
        }

        [Fact]
        public void ReadsTheCurrentCultureAndSwitchesToAnother()
        {
            WriteLanguageFile("Main", "en", "en", "Greeting", "Hello");
            WriteLanguageFile("Main", "de", "de", "Greeting", "Hallo");
            LocalizationManager manager = Load("de-DE");
            // "de-DE" is served by the neutral "de" files.
            Assert.Equal("Hallo", manager.GetString("Greeting"));
            // A key that no file defines comes back unchanged.
            Assert.Equal("Unknown", manager.GetString("Unknown"));

            var changes = 0;
            manager.OnCultureChanged += () => changes++;
            manager.ChangeCulture(new CultureInfo("en-US"));
            Assert.Equal("Hello", manager.GetString("Greeting", "Main"));
            // One ChangeCulture call raises OnCultureChanged exactly once.
            Assert.Equal(1, changes);

            // The thread now holds the neutral "en" that the first manager set.
            Assert.Equal("Hello", new LocalizationManager(folder).GetString("Greeting"));
        }

        [Fact]
        public void ReadsEveryKeyWithOrWithoutDeclarationOrWhitespace()
        {
            // The second A is a duplicate; the assertion below shows the first value, "1", is the
            // one kept.
            File.WriteAllText(Path.Combine(folder, "Main.de.xml"),
                "<?xml version=\"1.0\"?><Language ID=\"de\"><A>1</A><B>2</B><A>dup</A><C>3</C></Language>");
            File.WriteAllText(Path.Combine(folder, "Extra.de.xml"), "<Language ID=\"de\">\n  <D>4</D>\n</Language>");
            LocalizationManager manager = Load("de-DE");
            // Keys from both screens are found without naming the screen.
            Assert.Equal(new[] { "1", "2", "3", "4" }, new[] { "A", "B", "C", "D" }.Select(key => manager.GetString(key)));
        }

        [Fact]
        public void AnUnknownCultureOrAMissingScreenIsTakenFromEnglish()
        {
            WriteLanguageFile("Main", "en", "en", "Greeting", "Hello");
            WriteLanguageFile("Main", "de", "de", "Greeting", "Hallo");
            WriteLanguageFile("Extra", "en", "en", "Farewell", "Goodbye");
            // There are no "fr" files, so the English ones are used.
            Assert.Equal("Hello", Load("fr-FR").GetString("Greeting"));
            // "Extra" exists only in English, so it is taken from there although German is loaded.
            Assert.Equal("Goodbye", Load("de-DE").GetString("Farewell", "Extra"));
        }

        [Fact]
        public void WithoutEnglishAMissingScreenIsTakenFromAnotherCulture()
        {
            WriteLanguageFile("Main", "de", "de", "Greeting", "Hallo");
            WriteLanguageFile("Main", "fr", "fr", "Greeting", "Bonjour");
            WriteLanguageFile("Extra", "de", "de", "Farewell", "Auf Wiedersehen");
            // With no English files at all, "Extra" comes from the "de" file while the culture is
            // French.
            Assert.Equal("Auf Wiedersehen", Load("fr-FR").GetString("Farewell", "Extra"));
        }

        [Fact]
        public void AFileWhoseIdDoesNotMatchItsNameOrAMissingFolderThrows()
        {
            // The file is named for "de" but declares the ID "en".
            WriteLanguageFile("Main", "de", "en", "Greeting", "Hallo");
            Assert.Throws<Exception>(() => Load("de-DE"));
            Assert.Throws<DirectoryNotFoundException>(() => new LocalizationManager(Path.Combine(folder, "missing")));
        }

        [Fact]
        public void TaskDialogButtonsConvertToTheirTextsAndBack()
        {
            // The parameterless constructor takes no folder; the converter reaches it only through
            // the container handed to CompositionHost.
            Thread.CurrentThread.CurrentUICulture = new CultureInfo("de-DE");
            var container = new CompositionContainer();
            container.ComposeExportedValue<ILocalizationManager>(new LocalizationManager());
            CompositionHost.Initialize(container);

            TypeConverter converter = TypeDescriptor.GetConverter(typeof(TaskDialogButtons));
            // Flags are joined with ", " in their declared order, and ConvertFrom parses that text
            // back to the same flags.
            Assert.Equal("OK, Abbrechen", converter.ConvertToString(TaskDialogButtons.OK | TaskDialogButtons.Cancel));
            Assert.Equal(TaskDialogButtons.OK | TaskDialogButtons.Cancel, converter.ConvertFrom("OK, Abbrechen"));

            WriteLanguageFile("TaskDialog", "de", "de", "TaskDialogButtons_Retry", "Nochmal versuchen");
            container = new CompositionContainer();
            container.ComposeExportedValue<ILocalizationManager>(Load("de-DE"));
            // The new container replaces the previous one in CompositionHost, so the converter
            // below reads the folder's texts.
            CompositionHost.Initialize(container);
            // The custom text defined in the file parses back to Retry.
            Assert.Equal(TaskDialogButtons.Retry, new EnumResourceTypeConverter(typeof(TaskDialogButtons)).ConvertFrom("Nochmal versuchen"));
        }
    }
}
