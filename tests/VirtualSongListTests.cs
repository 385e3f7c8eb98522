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
        /// Serves Total songs and records each FetchRange call as (start, count), and whether two
        /// calls were ever inside it at once.
        /// </summary>
        private sealed class RecordingProvider : IDataProvider
        {
            public int Total = 25;
            public bool Overlapped;
            private int inside;
            public readonly ConcurrentQueue<Tuple<int, int>> Fetches = new ConcurrentQueue<Tuple<int, int>>();
            public readonly ConcurrentDictionary<int, SongViewModel> Served = new ConcurrentDictionary<int, SongViewModel>();

            public event PropertyChangedEventHandler PropertyChanged;

            public int Count { get { return Total; } }

            public IList<SongViewModel> FetchRange(int startIndex, int pageCount, out int overallCount)
            {
                Fetches.Enqueue(Tuple.Create(startIndex, pageCount));
                // A result above 1 means another call had entered and not yet left.
                if (Interlocked.Increment(ref inside) > 1)
                    Overlapped = true;
                // Stays inside long enough for a second call started meanwhile to meet this one.
                Thread.Sleep(50);
                Interlocked.Decrement(ref inside);
                overallCount = Total;
                // Math.Min trims the last page: with Total 25, a fetch at 20 for 10 returns only 5
                // songs.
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
                // Callbacks are only queued here, so nothing posted reaches the list until the
                // test calls RunNext.
                posted.Add(() => callback(state));
            }

            public void RunNext()
            {
                Action action;
                // The 5 second wait makes a missing post fail the test instead of hanging it.
                Assert.True(posted.TryTake(out action, 5000), "nothing was posted back");
                action();
            }
        }

        private readonly RecordingProvider provider = new RecordingProvider();
        private readonly QueueContext context = new QueueContext();
        private readonly VirtualSongList list;

        public VirtualSongListTests()
        {
            // The list is built while context is current, and the tests expect its results to come
            // back through context.RunNext.
            list = MadeOnContext(() => new VirtualSongList(provider));
        }

        private T MadeOnContext<T>(Func<T> make)
        {
            SynchronizationContext previous = SynchronizationContext.Current;
            SynchronizationContext.SetSynchronizationContext(context);
            T made = make();
            // Putting the previous context back leaves context current only while the list is
            // made.
            SynchronizationContext.SetSynchronizationContext(previous);
            return made;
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
            // Index 13 lies in the page of 10 songs starting at 10, so a single fetch (10, 10)
            // serves both 13 and 19.
            Assert.Equal(new[] { Tuple.Create(10, 10) }, provider.Fetches);

            // The list keeps its pages for 100 seconds, not 100 milliseconds: reading another page
            // later leaves this one in place.
            Thread.Sleep(150);
            Assert.Null(list[0]);
            context.RunNext();
            Assert.Same(provider.Served[13], list[13]);
            Assert.Equal(new[] { Tuple.Create(10, 10), Tuple.Create(0, 10) }, provider.Fetches);
        }

        [Fact]
        public void APageNotReadForLongerThanTheTimeoutIsFetchedAnew()
        {
            var collection = MadeOnContext(() => new DataVirtualization.AsyncVirtualizingCollection<SongViewModel>(provider, 10, 1));
            Assert.Null(collection[13]);
            context.RunNext();
            // 1100 ms outlasts the one-second timeout passed to the collection above.
            Thread.Sleep(1100);
            Assert.Null(collection[0]);
            context.RunNext();
            Assert.Null(collection[13]);
            context.RunNext();
            // The second (10, 10) shows the page at 10 was dropped and fetched again.
            Assert.Equal(new[] { Tuple.Create(10, 10), Tuple.Create(0, 10), Tuple.Create(10, 10) }, provider.Fetches);
        }

        [Fact]
        public void PagesReadTogetherAreFetchedOneAfterTheOther()
        {
            Assert.Null(list[0]);
            Assert.Null(list[13]);
            context.RunNext();
            context.RunNext();
            Assert.Equal(2, provider.Fetches.Count);
            Assert.False(provider.Overlapped);
        }

        [Fact]
        public void ACountChangeFetchesTheCountAndThePagesAnew()
        {
            // Count reads 0 until the provider's count arrives.
            int countBeforeFetch = list.Count;
            Assert.Equal(0, countBeforeFetch);
            // The first post delivers the count, and the next one delivers page 0.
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
            // The reset drops the kept pages, so index 0 must be fetched again.
            Assert.Null(list[0]);
            context.RunNext();
            Assert.Equal(2, provider.Fetches.Count(fetch => fetch.Item1 == 0));
        }
    }
}
