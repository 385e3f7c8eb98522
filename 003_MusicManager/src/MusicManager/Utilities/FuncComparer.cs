/*
 * Wraps a delegate as an IComparer so sorting and ordered collections can take a lambda; Compare
 * passes both arguments straight to the stored delegate.
 */
using System;
using System.Collections.Generic;

namespace MusicManager.Utilities
{
    public class FuncComparer<TMetadataView> : IComparer<TMetadataView>
    {
        private Func<TMetadataView, TMetadataView, int> _orderComparer;

        public FuncComparer(Func<TMetadataView, TMetadataView, int> orderComparer)
        {
            _orderComparer = orderComparer;
        }

        public int Compare(TMetadataView x, TMetadataView y)
        {
            return _orderComparer(x, y);
        }
    }
}
