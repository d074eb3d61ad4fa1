/*
 * A list whose GetNextItem hands out items in order and wraps back to the first after the last.
 */
using System;
using System.Collections.Generic;

namespace KiltaMobiili.AppComponents
{
    /// <summary>
    /// Helper list that can loop the items
    /// </summary>
    public class LoopingList<T> : List<T>
    {
        /// <summary>
        /// Starting at -1 makes the first call return index 0.
        /// </summary>
        private int currentIndex = -1;

        public LoopingList() : base() { }

        public LoopingList(IEnumerable<T> items) : this()
        {
            this.AddRange(items);
        }

        public T GetNextItem()
        {
            currentIndex++;

            // With three items, calls return indices 0, 1, 2, 0. On an empty list this resets to 0
            // and the indexer throws.
            if (currentIndex >= this.Count)
            {
                currentIndex = 0;
            }

            return this[currentIndex];
        }
    }
}
