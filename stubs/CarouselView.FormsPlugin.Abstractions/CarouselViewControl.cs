// Stand-in for the CarouselView.FormsPlugin package (not served here): shows the item at
// Position through ItemTemplate and raises PositionSelected when Position changes.
using System;
using System.Collections;
using System.Linq;
using Xamarin.Forms;

namespace CarouselView.FormsPlugin.Abstractions
{
    public class PositionSelectedEventArgs : EventArgs
    {
        public int NewValue { get; set; }
    }

    public class CarouselViewControl : ContentView
    {
        public static readonly BindableProperty ItemsSourceProperty =
            BindableProperty.Create(nameof(ItemsSource), typeof(IEnumerable), typeof(CarouselViewControl), null,
                propertyChanged: (b, o, n) => ((CarouselViewControl)b).ShowItem());

        public static readonly BindableProperty ItemTemplateProperty =
            BindableProperty.Create(nameof(ItemTemplate), typeof(DataTemplate), typeof(CarouselViewControl), null,
                propertyChanged: (b, o, n) => ((CarouselViewControl)b).ShowItem());

        public static readonly BindableProperty PositionProperty =
            BindableProperty.Create(nameof(Position), typeof(int), typeof(CarouselViewControl), 0, BindingMode.TwoWay,
                propertyChanged: (b, o, n) =>
                {
                    var carousel = (CarouselViewControl)b;
                    carousel.ShowItem();
                    carousel.PositionSelected?.Invoke(carousel, new PositionSelectedEventArgs { NewValue = (int)n });
                });

        /// <summary>
        /// ShowArrows, ShowIndicators and the two tint colours are only stored in this stub,
        /// whereas the package's control draws arrows and page indicators from them.
        /// </summary>
        public static readonly BindableProperty ShowArrowsProperty =
            BindableProperty.Create(nameof(ShowArrows), typeof(bool), typeof(CarouselViewControl), false);

        public static readonly BindableProperty ShowIndicatorsProperty =
            BindableProperty.Create(nameof(ShowIndicators), typeof(bool), typeof(CarouselViewControl), false);

        public static readonly BindableProperty IndicatorsTintColorProperty =
            BindableProperty.Create(nameof(IndicatorsTintColor), typeof(Color), typeof(CarouselViewControl), Color.Default);

        public static readonly BindableProperty CurrentPageIndicatorTintColorProperty =
            BindableProperty.Create(nameof(CurrentPageIndicatorTintColor), typeof(Color), typeof(CarouselViewControl), Color.Default);

        public event EventHandler<PositionSelectedEventArgs> PositionSelected;

        public IEnumerable ItemsSource { get => (IEnumerable)GetValue(ItemsSourceProperty); set => SetValue(ItemsSourceProperty, value); }
        public DataTemplate ItemTemplate { get => (DataTemplate)GetValue(ItemTemplateProperty); set => SetValue(ItemTemplateProperty, value); }
        public int Position { get => (int)GetValue(PositionProperty); set => SetValue(PositionProperty, value); }
        public bool ShowArrows { get => (bool)GetValue(ShowArrowsProperty); set => SetValue(ShowArrowsProperty, value); }
        public bool ShowIndicators { get => (bool)GetValue(ShowIndicatorsProperty); set => SetValue(ShowIndicatorsProperty, value); }
        public Color IndicatorsTintColor { get => (Color)GetValue(IndicatorsTintColorProperty); set => SetValue(IndicatorsTintColorProperty, value); }
        public Color CurrentPageIndicatorTintColor { get => (Color)GetValue(CurrentPageIndicatorTintColorProperty); set => SetValue(CurrentPageIndicatorTintColorProperty, value); }

        /// <summary>
        /// This stub shows only the item at Position as the whole Content and rebuilds it from the
        /// template on each change, whereas the package's control lays out all items for swiping.
        /// </summary>
        void ShowItem()
        {
            var item = ItemsSource?.Cast<object>().ElementAtOrDefault(Position);
            if (item == null || ItemTemplate == null)
            {
                Content = null;
                return;
            }
            var view = (View)ItemTemplate.CreateContent();
            view.BindingContext = item;
            Content = view;
        }
    }
}
