using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Linq;
using System.Threading;

namespace DataVirtualization
{
    /// <summary>
    /// A read-only list that holds only the pages of items that were read lately. Count and pages
    /// are fetched from the provider on a worker thread; CollectionChanged (Reset) is raised on the
    /// thread that made the collection when they arrive. An item whose page is still being fetched
    /// reads as null.
    /// </summary>
    public class AsyncVirtualizingCollection<T> : IList<T>, IList, INotifyCollectionChanged, INotifyPropertyChanged where T : class
    {
        private readonly IItemsProvider<T> itemsProvider;
        private readonly int pageSize;
        private readonly long pageTimeout;
        private readonly SynchronizationContext synchronizationContext;
        /// <summary>
        /// Held while the provider is called, so that it serves one fetch at a time.
        /// </summary>
        private readonly object fetchLock = new object();

        /// <summary>
        /// Pages by index; null while a page is being fetched.
        /// </summary>
        private readonly Dictionary<int, IList<T>> pages = new Dictionary<int, IList<T>>();
        private readonly Dictionary<int, DateTime> pageTouchTimes = new Dictionary<int, DateTime>();

        /// <summary>
        /// -1 until the count is fetched.
        /// </summary>
        private int count = -1;
        private int loading;
        /// <summary>
        /// Raised on each refresh, so that fetches started before it are dropped when they arrive.
        /// </summary>
        private int generation;

        /// <param name="pageTimeout">Seconds after which a page that was not read is dropped.</param>
        public AsyncVirtualizingCollection(IItemsProvider<T> itemsProvider, int pageSize, int pageTimeout)
        {
            this.itemsProvider = itemsProvider;
            this.pageSize = pageSize;
            this.pageTimeout = pageTimeout;
            synchronizationContext = SynchronizationContext.Current ?? new SynchronizationContext();
            itemsProvider.PropertyChanged += ItemsProvider_PropertyChanged;
        }

        public event NotifyCollectionChangedEventHandler CollectionChanged;
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// True while the count or a page is being fetched.
        /// </summary>
        public bool IsLoading
        {
            get { return loading > 0; }
        }

        public int Count
        {
            get
            {
                if (count == -1)
                    LoadCount();
                return count;
            }
        }

        public T this[int index]
        {
            get
            {
                int pageIndex = index / pageSize;
                int pageOffset = index % pageSize;
                RequestPage(pageIndex);
                CleanUpPages();

                IList<T> page = pages[pageIndex];
                return page != null && pageOffset < page.Count ? page[pageOffset] : null;
            }
            set { throw new NotSupportedException(); }
        }

        /// <summary>
        /// Drops the count and every page, and fetches the count anew.
        /// </summary>
        private void ItemsProvider_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName != "Count")
                return;
            generation++;
            pages.Clear();
            pageTouchTimes.Clear();
            LoadCount();
        }

        /// <summary>
        /// Count reads as 0 until the provider's count arrives.
        /// </summary>
        private void LoadCount()
        {
            count = 0;
            Load(() => itemsProvider.Count, fetched =>
            {
                count = fetched;
                FirePropertyChanged("Count");
            });
        }

        private void RequestPage(int pageIndex)
        {
            pageTouchTimes[pageIndex] = DateTime.Now;
            if (pages.ContainsKey(pageIndex))
                return;
            pages.Add(pageIndex, null);
            Load(() =>
            {
                int overallCount;
                return itemsProvider.FetchRange(pageIndex * pageSize, pageSize, out overallCount);
            }, page =>
            {
                if (pages.ContainsKey(pageIndex))
                    pages[pageIndex] = page;
            });
        }

        private void CleanUpPages()
        {
            DateTime now = DateTime.Now;
            foreach (int pageIndex in pageTouchTimes.Keys.ToList())
            {
                if ((now - pageTouchTimes[pageIndex]).TotalSeconds > pageTimeout)
                {
                    pages.Remove(pageIndex);
                    pageTouchTimes.Remove(pageIndex);
                }
            }
        }

        /// <summary>
        /// Runs fetch on a worker thread, one fetch at a time, then hands its result to apply on the
        /// collection's own thread and raises Reset, unless a refresh came in between.
        /// </summary>
        private void Load<TResult>(Func<TResult> fetch, Action<TResult> apply)
        {
            int startedIn = generation;
            if (loading++ == 0)
                FirePropertyChanged("IsLoading");
            ThreadPool.QueueUserWorkItem(state =>
            {
                TResult result;
                lock (fetchLock)
                    result = fetch();
                synchronizationContext.Post(s =>
                {
                    if (--loading == 0)
                        FirePropertyChanged("IsLoading");
                    if (startedIn != generation)
                        return;
                    apply(result);
                    FireCollectionReset();
                }, null);
            });
        }

        private void FireCollectionReset()
        {
            NotifyCollectionChangedEventHandler handler = CollectionChanged;
            if (handler != null)
                handler(this, new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Reset));
        }

        private void FirePropertyChanged(string propertyName)
        {
            PropertyChangedEventHandler handler = PropertyChanged;
            if (handler != null)
                handler(this, new PropertyChangedEventArgs(propertyName));
        }

        /// <summary>
        /// Searches the pages that are loaded; an item on no loaded page gives -1.
        /// </summary>
        public int IndexOf(T item)
        {
            foreach (KeyValuePair<int, IList<T>> page in pages)
            {
                int offset = page.Value == null ? -1 : page.Value.IndexOf(item);
                if (offset >= 0)
                    return page.Key * pageSize + offset;
            }
            return -1;
        }

        public bool Contains(T item)
        {
            return IndexOf(item) >= 0;
        }

        public IEnumerator<T> GetEnumerator()
        {
            for (int i = 0; i < Count; i++)
                yield return this[i];
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

        public bool IsReadOnly
        {
            get { return true; }
        }

        #region Changes and copies are not supported

        public void Add(T item) { throw new NotSupportedException(); }
        public void Clear() { throw new NotSupportedException(); }
        public void Insert(int index, T item) { throw new NotSupportedException(); }
        public bool Remove(T item) { throw new NotSupportedException(); }
        public void RemoveAt(int index) { throw new NotSupportedException(); }
        public void CopyTo(T[] array, int arrayIndex) { throw new NotSupportedException(); }

        #endregion

        #region IList

        object IList.this[int index]
        {
            get { return this[index]; }
            set { throw new NotSupportedException(); }
        }

        int IList.Add(object value) { throw new NotSupportedException(); }
        bool IList.Contains(object value) { return Contains(value as T); }
        int IList.IndexOf(object value) { return IndexOf(value as T); }
        void IList.Insert(int index, object value) { throw new NotSupportedException(); }
        void IList.Remove(object value) { throw new NotSupportedException(); }
        bool IList.IsFixedSize { get { return false; } }
        void ICollection.CopyTo(Array array, int index) { throw new NotSupportedException(); }
        bool ICollection.IsSynchronized { get { return false; } }
        object ICollection.SyncRoot { get { return this; } }

        #endregion
    }
}
