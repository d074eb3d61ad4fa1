/*
 * Shows a bindable collection as stacked child views, one per item, each built from one of three
 * DataTemplates picked by the item's runtime type name. Setting ItemsSource moves the
 * CollectionChanged subscription from the old collection to the new one. Every collection change,
 * and every change of ItemTemplate, runs SetItems, which clears all children and rebuilds them.
 * Tapping a child raises Tapped with that child's item and then runs Command.
 */
using System.Collections;
using System.Collections.Specialized;
using System.Windows.Input;
using Xamarin.Forms;
using System;

namespace KiltaMobiili.CustomControls
{
    public class StackLayoutList : StackLayout
    {
        public static readonly BindableProperty ItemsSourceProperty = BindableProperty.Create(
             "ItemsSource",
             typeof(IEnumerable),
             typeof(StackLayoutList),
             default(IEnumerable),
             propertyChanged: OnItemsSourceChanged);

        /// <summary>
        /// Compared with the item's short class name, without namespace and case-sensitive;
        /// changing this property does not rebuild existing children.
        /// </summary>
        public static readonly BindableProperty ItemTemplateTypeProperty = BindableProperty.Create(
            "ItemTemplateType",
            typeof(string),
            typeof(StackLayoutList),default(string));

        public static readonly BindableProperty ItemTemplate2TypeProperty = BindableProperty.Create(
            "ItemTemplate2Type",
            typeof(string),
            typeof(StackLayoutList),default(string));

        public static readonly BindableProperty ItemTemplate3TypeProperty = BindableProperty.Create(
            "ItemTemplate3Type",
            typeof(string),
            typeof(StackLayoutList),default(string));


        public static readonly BindableProperty CommandProperty = BindableProperty.Create(
             "Command",
             typeof(ICommand),
             typeof(ActionLink),
             default(ICommand));

        /// <summary>
        /// Only this template's change callback rebuilds the list; setting ItemTemplate2 or
        /// ItemTemplate3 takes effect on the next rebuild.
        /// </summary>
        public static readonly BindableProperty TemplateProperty =
                 BindableProperty.CreateAttached("ItemTemplate", typeof(DataTemplate), typeof(StackLayoutList), default(DataTemplate),
                    propertyChanged: (bindable, oldValue, newValue) => (bindable as StackLayoutList)?.SetItems());

        public static readonly BindableProperty TemplateProperty2 =
               BindableProperty.CreateAttached("ItemTemplate2", typeof(DataTemplate), typeof(StackLayoutList), default(DataTemplate));

        public static readonly BindableProperty TemplateProperty3 =
               BindableProperty.CreateAttached("ItemTemplate3", typeof(DataTemplate), typeof(StackLayoutList), default(DataTemplate));

        /// <summary>
        /// The collection the list is currently subscribed to, set when a new non-null ItemsSource
        /// arrives.
        /// </summary>
        INotifyCollectionChanged itemsSourceCollectionChanged;

        public event EventHandler<ItemTappedEventArgs> Tapped;

        public IEnumerable ItemsSource
        {
            get { return (IEnumerable)this.GetValue(ItemsSourceProperty); }
            set { this.SetValue(ItemsSourceProperty, value); }
        }

        public DataTemplate ItemTemplate
        {
            get { return (DataTemplate)GetValue(TemplateProperty); }
            set { SetValue(TemplateProperty, value); }
        }

        public DataTemplate ItemTemplate2
        {
            get { return (DataTemplate)GetValue(TemplateProperty2); }
            set { SetValue(TemplateProperty2, value); }
        }


        public DataTemplate ItemTemplate3
        {
            get { return (DataTemplate)GetValue(TemplateProperty3); }
            set { SetValue(TemplateProperty3, value); }
        }


        public string ItemTemplateType
        {
            get { return (string)this.GetValue(ItemTemplateTypeProperty); }
            set { this.SetValue(ItemTemplateTypeProperty, value); }
        }

        public string ItemTemplate2Type
        {
            get { return (string)this.GetValue(ItemTemplate2TypeProperty); }
            set { this.SetValue(ItemTemplate2TypeProperty, value); }
        }

        public string ItemTemplate3Type
        {
            get { return (string)this.GetValue(ItemTemplate3TypeProperty); }
            set { this.SetValue(ItemTemplate3TypeProperty, value); }
        }

        public ICommand Command
        {
            get { return (ICommand)this.GetValue(CommandProperty); }
            set { this.SetValue(CommandProperty, value); }
        }

        private static void OnItemsSourceChanged(BindableObject bindable, object oldValue, object newValue)
        {
            // Unsubscribing first keeps a replaced collection from rebuilding this list when it
            // changes later.
            if (oldValue is INotifyCollectionChanged oldCollection)
                oldCollection.CollectionChanged -= ((StackLayoutList)bindable).ItemsSourceCollectionChanged_CollectionChanged;

            // A null source returns here without calling SetItems, so the children built from the
            // previous source remain.
            if (newValue == null)
                return;

            var instance = (StackLayoutList)bindable;
            // Only observable collections are accepted; a plain list or array throws, because
            // later changes could not be observed.
            if (!(instance.ItemsSource is INotifyCollectionChanged))
            {
                throw new System.Exception("Type Exception: StackLayoutList has members that doesn't implement INotifyCollectionChanged!",
                    new System.Exception("Type Exception: StackLayoutList has members that doesn't implement INotifyCollectionChanged!"));
            }

            instance.itemsSourceCollectionChanged = instance.ItemsSource as INotifyCollectionChanged;
            instance.itemsSourceCollectionChanged.CollectionChanged += instance.ItemsSourceCollectionChanged_CollectionChanged;
            instance.SetItems();
        }

        private void ItemsSourceCollectionChanged_CollectionChanged(
            object sender, NotifyCollectionChangedEventArgs e)
        {
            // Whatever the change (add, remove, move or reset), the whole list is rebuilt, not
            // just the affected items.
            SetItems();
        }

        private void SetItems()
        {
            // Clearing first means each call starts empty, so repeated rebuilds never duplicate
            // children.
            this.Children.Clear();

            if (ItemTemplate != null && ItemsSource != null)
            {
                foreach (var item in this.ItemsSource)
                {
                    var template = this.GetTemplateFor(item);

                    var content = template.CreateContent();
                    // A template may produce either a View or a ViewCell; for a ViewCell its inner
                    // View is shown.
                    View view = content as View ?? ((ViewCell)content).View;
                    if (content != null)
                    {
                        // The recognizer is attached only if Tapped already has a handler when the
                        // children are built, so Command runs only through that recognizer.
                        if (this.Tapped != null)
                        {
                            var tgr = new TapGestureRecognizer();
                            tgr.Tapped += this.tgr_Tapped;
                            view.GestureRecognizers.Add(tgr);
                        }

                        // Binding each view to its own item lets the tap handler recover the item
                        // from BindingContext.
                        view.BindingContext = item;
                        this.Children.Add(view);
                    }
                }
            }
        }

        private DataTemplate GetTemplateFor(object item)
        {
            // For example, with ItemTemplate2Type = "Event", an item of class Event gets
            // ItemTemplate2; an item of any other class, with no match on ItemTemplate3Type, gets
            // ItemTemplate.
            string Name = item.GetType().Name;

            // ItemTemplate2Type is checked before ItemTemplate3Type, so if both names are equal
            // ItemTemplate2 wins.
            if (ItemTemplate2Type != null && Name.Equals(ItemTemplate2Type))
                return ItemTemplate2;
            if (ItemTemplate3Type != null && Name.Equals(ItemTemplate3Type))
                return ItemTemplate3;

            //default
            return ItemTemplate;
        }

        private void tgr_Tapped(object sender, EventArgs e)
        {
            if (this.Tapped != null)
            {
                var control = (View)sender;
                // The group argument is null; the item is the tapped view's bound data object.
                var args = new ItemTappedEventArgs(null, control.BindingContext);
                this.Tapped(this, args);
            }

            // Command receives the tapped view itself, not its bound item.
            if (Command != null)
                this.Command.Execute(sender);
        }
    }
}
