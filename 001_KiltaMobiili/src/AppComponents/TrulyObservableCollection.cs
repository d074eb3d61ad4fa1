/*
 * Extends ObservableCollection so that property-change events from items, and from nested property
 * values that raise such events, are forwarded to one Handler delegate. The handler is attached
 * when items arrive, either through the handler-taking constructor or through NewItems in
 * CollectionChanged. It is detached through OldItems and in ClearItems. Only the three-argument
 * constructor assigns Handler. Otherwise it must be set before items are added, because items
 * already in the collection are not wired when Handler is assigned later.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.ComponentModel;

namespace KiltaMobiili.AppComponents
{
    public class TrulyObservableCollection<T> : ObservableCollection<T>
        where T : INotifyPropertyChanged
    {
        /// <summary>
        /// Subscriptions are made and removed as Handler.Invoke of the current value. A detach
        /// therefore only matches subscriptions made while Handler held the same delegate.
        /// </summary>
        public Action<object, PropertyChangedEventArgs> Handler;

        public TrulyObservableCollection()
            : base()
        {
            CollectionChanged += ItemsCollectionChanged;
        }

        public TrulyObservableCollection(IEnumerable<T> collection)
            : base()
        {
            // CopyFrom writes straight into Items, so no CollectionChanged event fires for the
            // copied items and none of them are wired.
            CopyFrom(collection);
            CollectionChanged += ItemsCollectionChanged;
        }

        public TrulyObservableCollection(IEnumerable<T> collection, Action<object, PropertyChangedEventArgs> handler)
            : base()
        {
            CopyFrom(collection);
            Handler = handler;
            // The handler argument must be non-null here, because Handler.Invoke is dereferenced
            // for each copied item.
            foreach (INotifyPropertyChanged item in Items)
            {
                item.PropertyChanged += Handler.Invoke;
                RecursivelyApplyEventHandler(item);
            }
            CollectionChanged += ItemsCollectionChanged;
        }

        /// <param name="remove">Detaches the handler instead of attaching it.</param>
        public void RecursivelyApplyEventHandler(INotifyPropertyChanged item, bool remove = false)
        {
            // Walks the item's public properties by reflection and wires or unwires every property
            // value that raises change notifications, then descends into that value. Wiring
            // reflects the values at the moment of the call, so a nested object assigned later is
            // not wired.
            var properties = item.GetType().GetProperties();
            foreach (var prop in properties)
            {
                // Convert.GetTypeCode returns Empty for null and String for strings, so null and
                // string values are skipped, as are values that raise no change notification.
                if (!prop.PropertyType.IsPrimitive && Convert.GetTypeCode(prop.GetValue(item)) == TypeCode.Object
                    && prop.GetValue(item) is INotifyPropertyChanged)
                {
                    if (remove)
                        (prop.GetValue(item) as INotifyPropertyChanged).PropertyChanged -= Handler.Invoke;
                    else
                        (prop.GetValue(item) as INotifyPropertyChanged).PropertyChanged += Handler.Invoke;
                    RecursivelyApplyEventHandler(prop.GetValue(item) as INotifyPropertyChanged, remove);
                }
            }
        }

        /// <summary>
        /// A null collection leaves the collection empty.
        /// </summary>
        private void CopyFrom(IEnumerable<T> collection)
        {
            IList<T> items = Items;
            if (collection != null)
            {
                foreach (T item in collection)
                {
                    items.Add(item);
                }
            }
        }

        /// <summary>A clear raises a reset with no old items, so the handler is detached from them here.</summary>
        protected override void ClearItems()
        {
            // Detaching has to happen before base.ClearItems, because the items are gone once it
            // returns. Nothing is done when no handler was ever set.
            if (Handler != null)
            {
                foreach (T item in Items)
                {
                    item.PropertyChanged -= Handler.Invoke;
                    RecursivelyApplyEventHandler(item, true);
                }
            }
            base.ClearItems();
        }

        /// <summary>
        /// Detaching old items before attaching new ones keeps the subscription count right for
        /// every change type. On a Move, the same item appears in both lists, so it is unwired and
        /// rewired once and ends with a single subscription.
        /// </summary>
        private void ItemsCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (Handler != null)
            {
                if (e.OldItems != null)
                {
                    foreach (T item in e.OldItems)
                    {
                        item.PropertyChanged -= Handler.Invoke;
                        RecursivelyApplyEventHandler(item, true);
                    }
                }
                if (e.NewItems != null)
                {
                    foreach (T item in e.NewItems)
                    {
                        item.PropertyChanged += Handler.Invoke;
                        RecursivelyApplyEventHandler(item);
                    }
                }
            }
        }
    }

}
