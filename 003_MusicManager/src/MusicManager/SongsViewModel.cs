/*
 * View model exported through MEF under the name SongsViewModel, with its status, data context,
 * song list and data provider supplied by imports. The drop command reads each dropped file's tags
 * and stores it as a Song, reusing or creating interpret, album and genre rows by name. The remove
 * command deletes a song, then deletes any tags, album, interpret, riddim or genre that no song
 * uses any more. Both paths end by telling the data provider that the song count changed.
 */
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
            DropCommand = new SimpleCommand<object, EventToCommandArgs>(args => ImportDroppedFiles( args.EventArgs as DragEventArgs) );
            // DropCommand passes the event args on as DragEventArgs; RemoveCommand takes the song
            // from a SongViewModel given as the command parameter.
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
            // The tags and related rows are captured before the delete so they can still be
            // checked once the song is gone.
            var tags = s.TagMaps.Select(tagmap => tagmap.Tag).ToList();

            var album = s.Album;
            var interpret = s.Interpret;
            var riddim = s.Riddim;
            var genre = s.Genre;

            Database.Songs.DeleteOnSubmit(s);
            // This submit runs before the orphan checks below, so they see the related rows after
            // the song's deletion.
            Database.SubmitChanges();

            // A tag is deleted only when no TagMaps are left; a tag still mapped to another song
            // keeps a count of 1 and stays.
            Database.Tags.DeleteAllOnSubmit( tags.Where( tag => tag.TagMaps.Count == 0 ) );
            if (album != null && album.Songs.Count == 0)
                Database.Albums.DeleteOnSubmit(album);

            if (interpret != null && interpret.Songs.Count == 0)
                Database.Interprets.DeleteOnSubmit(interpret);

            if(riddim != null && riddim.Songs.Count == 0)
            Database.Riddims.DeleteOnSubmit(riddim);

            if(genre != null && genre.Songs.Count == 0)
            Database.Genres.DeleteOnSubmit(genre);

            // The second submit removes the orphaned rows in one batch before the count change is
            // announced.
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
            // BeatsPerMinute is cast to int, and Title is taken as the tag holds it, even when
            // empty.
            Song song = new Song()
            {
                Path = path,
                BPM = (int)tagfile.Tag.BeatsPerMinute,
                Title = tagfile.Tag.Title
            };

            // All performers become one Interpret named by the joined performer string, so two
            // performers give a single combined name.
            if (tagfile.Tag.Performers.Count() > 0)
            {

                // Lookup is by exact name; the first match is reused, otherwise a new row is
                // queued for insert.
                var dbInterpret = Database.GetInterpretByName(tagfile.Tag.JoinedPerformers).FirstOrDefault();
                if (dbInterpret == null)
                {
                    dbInterpret = new Interpret() { Name = tagfile.Tag.JoinedPerformers };
                    Database.Interprets.InsertOnSubmit(dbInterpret);
                }
                song.Interpret = dbInterpret;
            }

            if (!string.IsNullOrWhiteSpace(tagfile.Tag.Album))
            {
                var dbAlbum = Database.GetAlbumByName(tagfile.Tag.Album).FirstOrDefault();
                if (dbAlbum == null)
                {
                    // A new album takes the song's interpret, which is null when the file has no
                    // performers.
                    dbAlbum = new Album() { Name = tagfile.Tag.Album, Interpret = song.Interpret };
                    Database.Albums.InsertOnSubmit(dbAlbum);
                }
                song.Album = dbAlbum;
            }

            if (!string.IsNullOrWhiteSpace(tagfile.Tag.JoinedGenres))
            {
                var dbGenre = Database.GetGenreByName(tagfile.Tag.JoinedGenres).FirstOrDefault();
                if (dbGenre == null)
                {
                    // A new genre is only attached through song.Genre, while new interprets and
                    // albums are also queued with InsertOnSubmit.
                    dbGenre = new Genre() { Name = tagfile.Tag.JoinedGenres };
                }
                song.Genre = dbGenre;
            }

            Database.Songs.InsertOnSubmit(song);
            // Each file is submitted on its own, so songs from earlier files are stored before
            // later files are read.
            Database.SubmitChanges();
        }

        public SimpleCommand<object, EventToCommandArgs> DropCommand { get; set; }

        /// <summary>
        /// Removes the song whose SongViewModel is the command parameter.
        /// </summary>
        public SimpleCommand<object, EventToCommandArgs> RemoveCommand { get; set; }

        private void ImportDroppedFiles(DragEventArgs args)
        {
            args.Handled = true;
            // The data is null when the drag carries no file list, and then nothing is imported.
            var fileList = args.Data.GetData(DataFormats.FileDrop) as string[];
            if (fileList == null)
                return;
            Status.StatusText = "Importiere Dateien";
            Status.MaximumProgress = fileList.Count();
            int count = 0;
            foreach (var item in fileList)
            {
                // The counter runs from 1 to the file count, so three files show 1 of 3, 2 of 3
                // and 3 of 3.
                Status.StatusText = string.Format("Importiere Datei {0} von {1}", (++count).ToString(), fileList.Count());
                Status.CurrentProgress = count;
                AddSong(item);

            }
            // The count change and the Data notification are raised once, after all files are
            // handled.
            DataProvider.OnCountChanged();
            // We said our properties would change, let everyone know!
            NotifyPropertyChanged("Data");
        }

        /// <summary>
        /// Required by IPartImportsSatisfiedNotification; no work is done once the imports are set.
        /// </summary>
        public void OnImportsSatisfied()
        {
        }

    }
}
