/*
 * Checks that a subclass of AdaptingCollection enumerates and counts only what its Adapt override
 * returns, including after a later Add.
 */
using System.Collections.Generic;
using System.Linq;
using MusicManager.Utilities;
using Xunit;

namespace WpfParts.Tests
{
    public class AdaptingCollectionTests
    {
        private sealed class EvenNumbers : AdaptingCollection<int>
        {
            protected override IEnumerable<int> Adapt(ICollection<int> collection)
            {
                // With 1, 2, 3 and 4 stored, the adapted view is 2 and 4.
                return collection.Where(i => i % 2 == 0);
            }
        }

        [Fact]
        public void CountIsThatOfTheAdaptedItems()
        {
            var numbers = new EvenNumbers { 1, 2, 3, 4 };
            Assert.Equal(new[] { 2, 4 }, numbers);
            Assert.Equal(2, numbers.Count);

            // 6 is even, so Count goes from 2 to 3, which shows the count is taken from the
            // adapted items after the change.
            numbers.Add(6);
            Assert.Equal(3, numbers.Count);
        }
    }
}
