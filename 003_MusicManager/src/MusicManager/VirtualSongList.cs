/*
 * Offers an exported song list that loads SongViewModel items asynchronously in pages.
 */
using System.ComponentModel.Composition;
using MusicManager.ViewModels;

namespace MusicManager
{
    [Export()]
    public class VirtualSongList : DataVirtualization.AsyncVirtualizingCollection<SongViewModel>
    {
        /// <summary>
        /// The composition container supplies the data provider; the two fixed numbers go to the
        /// base collection unchanged.
        /// </summary>
        [ImportingConstructor()]
        public VirtualSongList(IDataProvider loader)
            : base(loader, 10, 100) { }
    }
}
