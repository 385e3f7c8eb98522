using System.IO;
using System.Reflection;
using MusicManager;
using Xunit;

namespace WpfParts.Tests
{
    public class SongsViewModelTests
    {
        /// <summary>
        /// AddSong is what the drop runs for each file. The view model has no database here: a
        /// file that is skipped never reaches it.
        /// </summary>
        [Fact]
        public void AFolderOrATextFileAmongTheDroppedFilesIsSkipped()
        {
            string folder = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            Directory.CreateDirectory(folder);
            string text = Path.Combine(folder, "notes.txt");
            File.WriteAllText(text, "no tags here");
            MethodInfo addSong = typeof(SongsViewModel).GetMethod("AddSong", BindingFlags.NonPublic | BindingFlags.Instance);
            var model = new SongsViewModel();
            try
            {
                addSong.Invoke(model, new object[] { folder });
                addSong.Invoke(model, new object[] { text });
            }
            finally
            {
                Directory.Delete(folder, true);
            }
        }
    }
}
