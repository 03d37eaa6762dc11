/*
 * Shows one view per ItemsSource item inside a scroll view, each created from Template and bound
 * to its item. The views are stacked in an inner StackLayout with spacing 1. Assigning a different
 * ItemsSource rebuilds the list.
 */
using System.Collections;
using Xamarin.Forms;

namespace waste.chemicals.inspection.app.Controls
{
	public class AccordionExample : ScrollView
	{
		private readonly StackLayout _layout = new StackLayout { Spacing = 1 };
		private void PopulateList()
		{
			// Clearing first means a null ItemsSource leaves the list empty.
			_layout.Children.Clear();
			if (ItemsSource == null)
				return;

			foreach (object item in ItemsSource)
            {
                // Template must be set before ItemsSource and must produce a View.
                var view = (View)Template.CreateContent();
                view.BindingContext = item;

				_layout.Children.Add(view);
			}
		}

		private static void PopulateList(BindableObject bindable, object oldValue, object newValue)
		{
			if (oldValue == newValue)
				return;

			(bindable as AccordionExample)?.PopulateList();
		}

		public static readonly BindableProperty ItemsSourceProperty = BindableProperty.Create(nameof(ItemsSource),
			typeof(IList), typeof(Accordion.SectionView), propertyChanged: PopulateList);
		public DataTemplate Template { get; set; }
		public DataTemplate SubTemplate { get; set; }

		public IList ItemsSource
		{
			get { return (IList)GetValue(ItemsSourceProperty); }
			set { SetValue(ItemsSourceProperty, value); }
		}
		public AccordionExample()
		{
			Content = _layout;
		}

		public AccordionExample(DataTemplate itemTemplate) : this()
		{
			Template = itemTemplate;
		}
	}
}
