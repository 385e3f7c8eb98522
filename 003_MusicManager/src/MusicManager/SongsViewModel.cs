using System;
using System.Linq;
using Cinch;
using System.ComponentModel.Composition;
using MusicManager.Interfaces;
using MEFedMVVM.ViewModelLocator;
using System.Timers;
using System.IO;
using TagLib;
using System.Data.Linq;
using System.Windows;
using MusicManager.ViewModels;
using log4net;

namespace MusicManager
{
    [ExportViewModel("SongsViewModel")]
    public class SongsViewModel : ViewModelBase, IPartImportsSatisfiedNotification
    {
        public SongsViewModel()
        {
            // Command to initialize
            DropCommand = new SimpleCommand<object, EventToCommandArgs>(args => Test( args.EventArgs as DragEventArgs) );
            RemoveCommand = new SimpleCommand<object, EventToCommandArgs>(args => RemoveSong(((SongViewModel)args.CommandParameter).Song));
        }

        [Import]
        public ISupportStatus Status { get; set; }

        [Import]
        public MusicDBDataContext Database { get; set; }

        [Import]
        public VirtualSongList Data { get; set; }

        [Import]
        public IDataProvider DataProvider { get; set; }

        private void RemoveSong(Song s)
        {
            // Tags, album, performer, riddim and genre are captured before the delete, because the
            // song's links to them go away once it is removed.
            var tags = s.TagMaps.Select(tagmap => tagmap.Tag).ToList();

            var album = s.Album;
            var Interpret = s.Interpret;
            var Riddim = s.Riddim;
            var Genre = s.Genre;

            Database.Songs.DeleteOnSubmit(s);
            // The song is submitted first, so the Count == 0 checks below see the relationships
            // without it.
            Database.SubmitChanges();

            Database.Tags.DeleteAllOnSubmit( tags.Where( tag => tag.TagMaps.Count == 0 ) );
            if (album != null && album.Songs.Count == 0)
                Database.Albums.DeleteOnSubmit(album);

            if (Interpret != null && Interpret.Songs.Count == 0)
                Database.Interprets.DeleteOnSubmit(Interpret);

            if(Riddim != null && Riddim.Songs.Count == 0)
            Database.Riddims.DeleteOnSubmit(Riddim);

            if(Genre != null && Genre.Songs.Count == 0)
            Database.Genres.DeleteOnSubmit(Genre);

            // The orphaned tags and parent rows are removed in a second submit, after the song.
            Database.SubmitChanges();
            DataProvider.OnCountChanged();
        }

        private void AddSong(string path)
        {
            // Create reads the file's tags and throws for folders and for unsupported or unreadable
            // files. Those are skipped, so the rest of the dropped files are still imported.
            TagLib.File tagfile;
            try
            {
                tagfile = TagLib.File.Create(path);
            }
            catch (Exception e) when (e is UnsupportedFormatException || e is CorruptFileException || e is IOException || e is UnauthorizedAccessException)
            {
                LogManager.GetLogger("lordaro").Warn(string.Format("\"{0}\" not imported: {1}", path, e.Message));
                return;
            }
            Song song = new Song()
            {
                Path = path,
                BPM = (int)tagfile.Tag.BeatsPerMinute,
                Title = tagfile.Tag.Title
            };

            if (tagfile.Tag.Performers.Count() > 0)
            {

                // Performers are stored joined as one name, so the same artists listed in a
                // different order create a separate Interpret.
                var dbinterpret = Database.GetInterpretByName(tagfile.Tag.JoinedPerformers).FirstOrDefault();
                if (dbinterpret == null)
                {
                    dbinterpret = new Interpret() { Name = tagfile.Tag.JoinedPerformers };
                    Database.Interprets.InsertOnSubmit(dbinterpret);
                }
                song.Interpret = dbinterpret;
            }

            if (!string.IsNullOrWhiteSpace(tagfile.Tag.Album))
            {
                var DbAlbum = Database.GetAlbumByName(tagfile.Tag.Album).FirstOrDefault();
                if (DbAlbum == null)
                {
                    // A new album is linked to the song's performer, which is null when the file
                    // has no performers.
                    DbAlbum = new Album() { Name = tagfile.Tag.Album, Interpret = song.Interpret };
                    Database.Albums.InsertOnSubmit(DbAlbum);
                }
                song.Album = DbAlbum;
            }

            if (!string.IsNullOrWhiteSpace(tagfile.Tag.JoinedGenres))
            {
                var DbGenre = Database.GetGenreByName(tagfile.Tag.JoinedGenres).FirstOrDefault();
                if (DbGenre == null)
                {
                    // The new genre is not inserted explicitly; it is saved through its link when
                    // the song is inserted.
                    DbGenre = new Genre() { Name = tagfile.Tag.JoinedGenres };
                }
                song.Genre = DbGenre;
            }

            Database.Songs.InsertOnSubmit(song);
            // Each file is submitted on its own, so later files find the performers, albums and
            // genres created by earlier ones.
            Database.SubmitChanges();
        }

        public SimpleCommand<object, EventToCommandArgs> DropCommand { get; set; }

        /// <summary>
        /// Removes the song whose SongViewModel is the command parameter.
        /// </summary>
        public SimpleCommand<object, EventToCommandArgs> RemoveCommand { get; set; }

        private void Test(DragEventArgs args)
        {
            args.Handled = true;
            // Drops that carry no file list are ignored.
            var fileList = args.Data.GetData(DataFormats.FileDrop) as string[];
            if (fileList == null)
                return;
            Status.StatusText = "Importiere Dateien";
            Status.MaximumProgress = fileList.Count();
            int count = 0;
            foreach (var item in fileList)
            {
                // The count is incremented before use, so progress runs from 1 up to the number of
                // files.
                Status.StatusText = string.Format("Importiere Datei {0} von {1}", (++count).ToString(), fileList.Count());
                Status.CurrentProgress = count;
                AddSong(item);

            }
            // The count is refreshed once after the whole batch rather than for every file.
            DataProvider.OnCountChanged();
            // We said our properties would change, let everyone know!
            NotifyPropertyChanged("Data");
        }

        public void OnImportsSatisfied()
        {
        }

    }
}
