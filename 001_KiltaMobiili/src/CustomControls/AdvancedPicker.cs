/*
 * Extends the picker so it can be filled from any IEnumerable of objects and selected by object
 * rather than by index. Source objects are kept in IndexedItems at the same positions as their
 * display strings in Items, so one index serves both lists. SelectedItem and SelectedIndex follow
 * each other both ways: setting the item looks up its index, and an index change in the picker
 * sets the item. A source that raises CollectionChanged causes a full rebuild.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using Xamarin.Forms;

namespace KiltaMobiili.CustomControls
{
    public class AdvancedPicker : Picker
    {
        public AdvancedPicker()
        {
            // This subscription turns picks made in the picker UI into SelectedItem updates.
            SelectedIndexChanged += AdvancedPicker_SelectedIndexChanged;
        }

        /// <summary>
        /// Names a property that is read by reflection for each item's display text. When it is
        /// null or empty, ToString is used instead.
        /// </summary>
        public String ItemTitleProperty { get; set; }

        List<object> _indexedItems;
        List<object> IndexedItems
        {
            get
            {
                // Created on first use, so callers never see a null list.
                return _indexedItems ?? (_indexedItems = new List<object>());
            }
        }

        public static BindableProperty ItemsSourceProperty = BindableProperty.Create(
        propertyName: "ItemsSource",
        returnType: typeof(IEnumerable),
        declaringType: typeof(AdvancedPicker),
        defaultValue: null,
        propertyChanged: HandleItemsSourceChanged);

        public IEnumerable ItemsSource
        {
            get { return (IEnumerable)GetValue(ItemsSourceProperty); }
            set { SetValue(ItemsSourceProperty, value); }
        }

        /// <summary>
        /// The old collection's CollectionChanged subscription is removed and the new collection gets
        /// one. Any change rebuilds the whole list.
        /// </summary>
        static void HandleItemsSourceChanged(BindableObject bindable, object oldValue, object newValue)
        {
            var selector = (AdvancedPicker)bindable;
            var n_value = (IEnumerable)newValue;
            selector.ItemsSource = n_value;

            var oldObservable = oldValue as INotifyCollectionChanged;
            // Unsubscribing keeps a replaced collection from rebuilding this picker when it
            // changes later.
            if (oldObservable != null)
                oldObservable.CollectionChanged -= selector.ItemsSource_CollectionChanged;

            var observable = n_value as INotifyCollectionChanged;
            if (observable != null)
                observable.CollectionChanged += selector.ItemsSource_CollectionChanged;

            selector.SetItemsSource();
        }

        void ItemsSource_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            SetItemsSource();
        }

        public static BindableProperty SelectedItemProperty = BindableProperty.Create(
        propertyName: "SelectedItem",
        returnType: typeof(object),
        declaringType: typeof(AdvancedPicker),
        defaultBindingMode: BindingMode.TwoWay, defaultValue: null,
        propertyChanged: HandleSelectedItemChanged);

        public object SelectedItem
        {
            get { return GetValue(SelectedItemProperty); }
            set
            {
                SetValue(SelectedItemProperty, value);
                OnPropertyChanged("SelectedItem");
                // HandleSelectedItemChanged sends binding changes back through this setter.
                // SetSelectedItem writes the index only when it differs, which ends the round trip
                // with AdvancedPicker_SelectedIndexChanged.
                SetSelectedItem();
            }
        }

        /// <summary>
        /// Values written by a binding or by SetValue come here and go through the setter, so the
        /// picker index follows them.
        /// </summary>
        static void HandleSelectedItemChanged(BindableObject bindable, object oldValue, object newValue)
        {
            ((AdvancedPicker)bindable).SelectedItem = newValue;
        }

        public static readonly BindableProperty TextColorProperty =
            BindableProperty.Create(
              propertyName: "TextColor",
              returnType: typeof(Color),
              declaringType: typeof(AdvancedPicker),
              defaultValue: Color.Default);

        public Color TextColor
        {
            get { return (Color)this.GetValue(TextColorProperty); }
            set { this.SetValue(TextColorProperty, value); }
        }

        public static BindableProperty BorderColorProperty =
         BindableProperty.Create(
           propertyName: "BorderColor",
           returnType: typeof(Color),
           declaringType: typeof(AdvancedPicker),
           defaultValue: null);


        /// <summary>
        /// The border color of the border.
        /// </summary>
        public Color BorderColor
        {
            get { return (Color)this.GetValue(BorderColorProperty); }
            set { this.SetValue(BorderColorProperty, value); }
        }

        public static BindableProperty BorderWidthProperty =
           BindableProperty.Create(
                propertyName: "BorderWidth",
                returnType: typeof(int),
                declaringType: typeof(AdvancedPicker),
                defaultValue: null);


        /// <summary>
        /// The border width of the border.
        /// </summary>
        public int BorderWidth
        {
            get { return (int)this.GetValue(BorderWidthProperty); }
            set
            {
                this.SetValue(BorderWidthProperty, value);
            }
        }

        /// <summary>
        /// Rebuilds both lists from scratch. A null source leaves the picker empty. The selected
        /// item is selected again if the new list still holds it.
        /// </summary>
        void SetItemsSource()
        {
            var selectedItem = SelectedItem;
            // The selection is saved first so it can be restored after both lists are rebuilt.
            Items.Clear();
            IndexedItems.Clear();
            if (ItemsSource == null)
                return;

            foreach (var item in ItemsSource)
            {
                IndexedItems.Add(item);
            }

            if (IndexedItems.Any())
            {
                PropertyInfo pi = null;
                // The property is looked up once, on the first item's runtime type, and then read
                // from every item. For example, with ItemTitleProperty "Name", each item's Name
                // string is shown. If no such property is found, pi stays null and ToString is
                // used.
                if (!String.IsNullOrEmpty(ItemTitleProperty))
                    pi = IndexedItems.First().GetType().GetRuntimeProperty(ItemTitleProperty);

                foreach (var item in ItemsSource)
                {
                    string s;
                    if (pi == null)
                        s = item.ToString();
                    else
                        s = (string)pi.GetValue(item);

                    // Each display string goes to the same position as its object, so the third
                    // item is both Items[2] and IndexedItems[2].
                    Items.Add(s);
                }
            }

            // If the old selection is no longer in the list, SelectedItem is not reassigned here.
            if (IndexedItems.Contains(selectedItem))
                SelectedItem = selectedItem;
        }

        void SetSelectedItem()
        {
            // IndexOf gives -1 for an object the list lacks. If the picker was at index 2, setting
            // SelectedIndex to -1 raises SelectedIndexChanged, which sets SelectedItem to null. If
            // the index was already -1, nothing changes and the unknown object stays as
            // SelectedItem.
            var index = IndexedItems.IndexOf(SelectedItem);
            if (index != SelectedIndex)
                SelectedIndex = index;
        }

        void AdvancedPicker_SelectedIndexChanged(object sender, EventArgs e)
        {
            object item = null;
            // -1 means nothing is selected, so SelectedItem becomes null instead of indexing out
            // of range.
            if (SelectedIndex != -1)
                item = IndexedItems[SelectedIndex];
            SelectedItem = item;
        }
    }
}
