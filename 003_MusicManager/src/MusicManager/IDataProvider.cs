/*
 * Item provider of song view models that can be told its count changed.
 */
using DataVirtualization;
using MusicManager.ViewModels;

namespace MusicManager
{
    public interface IDataProvider : IItemsProvider<SongViewModel>
    {
        void OnCountChanged();
    }
}
