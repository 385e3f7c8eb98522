/*
 * Contract for a source that returns one page of items plus the overall item count.
 */
using System.Collections.Generic;
using System.ComponentModel;

namespace DataVirtualization
{
    public interface IItemsProvider<T> : INotifyPropertyChanged
    {
        int Count { get; }

        IList<T> FetchRange(int startIndex, int pageCount, out int overallCount);
    }
}
