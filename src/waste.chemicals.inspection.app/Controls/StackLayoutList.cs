/*
 * Shows each entry of a bound list as a view built from a data template, stacked in this layout,
 * and raises events when an item is tapped and after the last view is added. Setting ItemsSource
 * or ItemTemplate rebuilds all children once both are set. A source that raises collection-change
 * notifications causes a full rebuild on every change.
 */
using System;
using System.Collections;
using System.Collections.Specialized;
using System.Linq;
using Xamarin.Forms;

namespace waste.chemicals.inspection.app.Controls
{
    public class StackLayoutList : StackLayout
    {
        /// <summary>
        /// Changes reach OnItemsSourceChanged, which rebuilds and moves the change subscription
        /// from the old collection to the new one.
        /// </summary>
        public static readonly BindableProperty ItemsSourceProperty = BindableProperty.Create(
            nameof(ItemsSource), 
            typeof(IList), 
            typeof(StackLayoutList),
            default(IList), 
            BindingMode.OneWay, 
            null,
            OnItemsSourceChanged);

        public IList ItemsSource
        {
            get => (IList)GetValue(ItemsSourceProperty);
            set => SetValue(ItemsSourceProperty, value);
        }

        public static readonly BindableProperty ItemTemplateProperty = BindableProperty.Create(
            nameof(ItemTemplate),
            typeof(DataTemplate),
            typeof(StackLayoutList),
            default(DataTemplate),
            BindingMode.OneWay,
            null,
            OnItemTemplateChanged);

        public DataTemplate ItemTemplate
        {
            get => (DataTemplate)GetValue(ItemTemplateProperty);
            set => SetValue(ItemTemplateProperty, value);
        }

        static void OnItemTemplateChanged(BindableObject bindable, object oldValue, object newValue)
        {
            if (!(bindable is StackLayoutList list)) return;
            if(list.ItemsSource != null)
                list.BuildLayout();
        }

        static void OnItemsSourceChanged(BindableObject bindable, object oldValue, object newValue)
        {
            if (!(bindable is StackLayoutList list)) return;
            if (list.ItemTemplate != null)
            {
                list.BuildLayout();
            }
            // The list stops following the collection it replaces.
            if (oldValue is INotifyCollectionChanged)
            {
                (oldValue as INotifyCollectionChanged).CollectionChanged -= list.OnCollectionChanged;
            }
            if (newValue is INotifyCollectionChanged)
            {
                (newValue as INotifyCollectionChanged).CollectionChanged -= list.OnCollectionChanged;
                (newValue as INotifyCollectionChanged).CollectionChanged += list.OnCollectionChanged;
            }
        }

        void OnCollectionChanged(object sender, NotifyCollectionChangedEventArgs notifyCollectionChangedEventArgs)
        {
            // Before a template is set there is nothing to build the items with.
            if (ItemTemplate != null)
                BuildLayout();
        }
        
        public void BuildLayout()
        {
            // Existing children are dropped even when ItemsSource is null, so clearing the source
            // empties the layout.
            Children.Clear();
            
            if (ItemsSource == null)
                return;
            foreach (var item in ItemsSource)
            {
                // The template must produce a ViewCell, or this cast throws; each item gets a
                // freshly created cell.
                var cell = (ViewCell)ItemTemplate.CreateContent();

                cell.View.BindingContext = item;

                cell.View.GestureRecognizers.Add(new TapGestureRecognizer
                {
                    Command = new Command(() =>
                    {
                        // The index is looked up at tap time, so it follows later reorders;
                        // IndexOf returns the first equal entry, so duplicates report the first
                        // position.
                        OnTapped(new ItemTappedEventArgs(ItemsSource, item, ItemsSource.IndexOf(item)));
                    })
                });

                Children.Add(cell.View);
            }

            // For three items, LastChildAdded fires once with the third view; an empty source
            // raises nothing.
            if (ItemsSource.Count > 0)
            {
                OnLastChildAdded(Children.Last());
            }
        }

        public event EventHandler<ItemTappedEventArgs> ItemTapped;
        public event EventHandler<Element> LastChildAdded;

        protected virtual void OnTapped(ItemTappedEventArgs e)
        {
            ItemTapped?.Invoke(this, e);
        }

        protected virtual void OnLastChildAdded(Element e)
        {
            LastChildAdded?.Invoke(this, e);
        }
    }
}
