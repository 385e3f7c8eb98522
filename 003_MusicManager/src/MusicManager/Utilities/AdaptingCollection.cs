/*
 * Keeps items in a private list and exposes them through a cached view built by the overridable
 * Adapt step, so subclasses can reshape the collection while callers see only the result. Add,
 * Clear and Remove change the inner list and mark the cache stale; enumeration, Count, Contains
 * and CopyTo rebuild the view on their first use after that and reuse it otherwise.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace MusicManager.Utilities
{
    public abstract class AdaptingCollection<T> : ICollection<T>
    {
        private readonly List<T> _innerCollection = new List<T>();

        private List<T> _adaptedCollection;
        /// <summary>
        /// Starts true so the first read builds the view, even when the list is empty.
        /// </summary>
        private bool _changed = true;

        private IEnumerable<T> AdaptCore(ICollection<T> collection)
        {
            // Rebuilds once per change: after three Adds, a Count call runs Adapt a single time,
            // and later reads reuse that list.
            if (_changed)
            {
                _adaptedCollection = Adapt(collection).ToList();
                _changed = false;
            }
            return _adaptedCollection;
        }

        protected virtual IEnumerable<T> Adapt(ICollection<T> collection)
        {
            return collection;
        }

        #region Implementation of IEnumerable

        IEnumerator<T> IEnumerable<T>.GetEnumerator()
        {
            return AdaptCore(_innerCollection).GetEnumerator();
        }

        public IEnumerator GetEnumerator()
        {
            return AdaptCore(_innerCollection).GetEnumerator();
        }

        #endregion

        #region Implementation of ICollection

        public void Add(T item)
        {
            _innerCollection.Add(item);
            _changed = true;
        }

        public void Clear()
        {
            _innerCollection.Clear();
            _changed = true;
        }

        public bool Contains(T item)
        {
            return AdaptCore(_innerCollection).Contains(item);
        }

        public void CopyTo(T[] array, int arrayIndex)
        {
            AdaptCore(_innerCollection).ToArray().CopyTo(array, arrayIndex);
        }

        public int Count => AdaptCore(_innerCollection).Count();

        public bool IsReadOnly => false;

        public bool Remove(T item)
        {
            bool result = _innerCollection.Remove(item);
            _changed = true;
            return result;
        }

        #endregion
    }
}
