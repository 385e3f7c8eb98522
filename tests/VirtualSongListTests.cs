using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Linq;
using System.Threading;
using MusicManager;
using MusicManager.ViewModels;
using Xunit;

namespace WpfParts.Tests
{
    public class VirtualSongListTests
    {
        /// <summary>
        /// Serves Total songs and records each FetchRange call as (start, count).
        /// </summary>
        private sealed class RecordingProvider : IDataProvider
        {
            public int Total = 25;
            public readonly ConcurrentQueue<Tuple<int, int>> Fetches = new ConcurrentQueue<Tuple<int, int>>();
            public readonly ConcurrentDictionary<int, SongViewModel> Served = new ConcurrentDictionary<int, SongViewModel>();

            public event PropertyChangedEventHandler PropertyChanged;

            public int Count { get { return Total; } }

            public IList<SongViewModel> FetchRange(int startIndex, int pageCount, out int overallCount)
            {
                Fetches.Enqueue(Tuple.Create(startIndex, pageCount));
                overallCount = Total;
                return Enumerable.Range(startIndex, Math.Min(pageCount, Total - startIndex))
                                 .Select(i => Served[i] = new SongViewModel(null)).ToList();
            }

            public void OnCountChanged()
            {
                PropertyChanged(this, new PropertyChangedEventArgs("Count"));
            }
        }

        /// <summary>
        /// Stands for the UI thread's context: what is posted to it runs when the test says so, on
        /// the test's thread.
        /// </summary>
        private sealed class QueueContext : SynchronizationContext
        {
            private readonly BlockingCollection<Action> posted = new BlockingCollection<Action>();

            public override void Post(SendOrPostCallback callback, object state)
            {
                posted.Add(() => callback(state));
            }

            public void RunNext()
            {
                Action action;
                Assert.True(posted.TryTake(out action, 5000), "nothing was posted back");
                action();
            }
        }

        private readonly RecordingProvider provider = new RecordingProvider();
        private readonly QueueContext context = new QueueContext();
        private readonly VirtualSongList list;

        public VirtualSongListTests()
        {
            SynchronizationContext previous = SynchronizationContext.Current;
            SynchronizationContext.SetSynchronizationContext(context);
            list = new VirtualSongList(provider);
            SynchronizationContext.SetSynchronizationContext(previous);
        }

        [Fact]
        public void ReadingAnIndexFetchesItsPageOnceWhileItIsKept()
        {
            Assert.Null(list[13]);
            Assert.True(list.IsLoading);
            context.RunNext();
            Assert.False(list.IsLoading);

            Assert.Same(provider.Served[13], list[13]);
            Assert.Same(provider.Served[19], list[19]);
            Assert.Equal(new[] { Tuple.Create(10, 10) }, provider.Fetches);

            // A page not read for longer than the timeout (100 ms) is dropped and fetched anew.
            Thread.Sleep(150);
            Assert.Null(list[0]);
            context.RunNext();
            Assert.Null(list[13]);
            context.RunNext();
            Assert.Equal(new[] { Tuple.Create(10, 10), Tuple.Create(0, 10), Tuple.Create(10, 10) }, provider.Fetches);
        }

        [Fact]
        public void ACountChangeFetchesTheCountAndThePagesAnew()
        {
            // Count reads 0 until the provider's count arrives.
            int countBeforeFetch = list.Count;
            Assert.Equal(0, countBeforeFetch);
            context.RunNext();
            Assert.Equal(25, list.Count);
            Assert.Null(list[0]);
            context.RunNext();
            Assert.NotNull(list[0]);

            var resets = 0;
            list.CollectionChanged += (sender, e) => resets += e.Action == NotifyCollectionChangedAction.Reset ? 1 : 0;
            provider.Total = 30;
            provider.OnCountChanged();
            context.RunNext();
            Assert.Equal(30, list.Count);
            Assert.Equal(1, resets);
            Assert.Null(list[0]);
            context.RunNext();
            Assert.Equal(2, provider.Fetches.Count(fetch => fetch.Item1 == 0));
        }
    }
}
