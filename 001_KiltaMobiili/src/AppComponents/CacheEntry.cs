/*
 * Pairs an untyped data object with the DateTime it was created; both properties are freely
 * settable.
 */
using System;

namespace KiltaMobiili.AppComponents
{
    /// <summary>Cache entry object.</summary>
    public class CacheEntry
    {
        public CacheEntry()
        {
        }

        public DateTime Created { get; set; }
        public object Data { get; set; }
    }
}
