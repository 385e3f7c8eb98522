/*
 * Wraps one Song entity for display, reading most values from it and its related name entities on
 * each get; only the title and its editing flag can be set, and both setters raise a Cinch change
 * notification.
 */
using Cinch;

namespace MusicManager.ViewModels
{
    public class SongViewModel : ViewModelBase
    {
        private Song _song;
        private bool _IsTitleEditing;

        public SongViewModel(Song song)
        {
            _song = song;
        }

        # region Properties

        /// <summary>
        /// The wrapped song, for removing it.
        /// </summary>
        public Song Song
        {
            get { return _song; }
        }

        public string FileName
        {
            get{ return _song.Path; }
        }

        public string Album
        {
            get { return _song.Album.Name; }
        }

        public string Interpret
        {
            get { return _song.Interpret.Name; }
        }
        
        public string Genre
        {
            get { return _song.Genre.Name; }
        }

        public string Title
        {
            get { return _song.Title; }
            set
            {
                // Writes into the Song entity itself, so any other holder of that same Song sees
                // the new title.
                _song.Title = value;
                base.NotifyPropertyChanged("Title");
            }
        }

        public bool IsTitleEditing
        {
            get { return _IsTitleEditing; }
            set
            {
                // This is UI editing state only and is not stored on the Song.
                _IsTitleEditing = value;
                base.NotifyPropertyChanged("IsTitleEditing");
            }
        }

        public int BPM
        {
            get { return _song.BPM; }
        }

        public string Riddim
        {
            get
            {
                // A song without a riddim yields an empty string instead of null for binding.
                if(_song.Riddim == null)
                {
                    return "";
                }
                else
                {
                    return _song.Riddim.Name;
                }
            }
        }

        #endregion
    }
}
