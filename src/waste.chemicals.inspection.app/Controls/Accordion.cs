/*
 * Builds a vertical list of collapsible sections, one per item of ItemsSource, each made from
 * HeaderTemplate and ContentTemplate. Setting ItemsSource, or any of the template-related
 * properties, rebuilds every child through Fill. Each SectionView shows its header, and a tap on
 * the header creates the content view and raises Opening. The accordion handles Opening by closing
 * every other section. Whenever a section resizes, the accordion recomputes its own HeightRequest
 * from its children.
 */
using System;
using System.Collections;
using System.Linq;
using waste.chemicals.inspection.app.Interfaces;
using Xamarin.Forms;

namespace waste.chemicals.inspection.app.Controls
{
	public partial class Accordion : StackLayout
	{
		public Accordion()
		{
			// Zero spacing keeps sections flush and makes the per-child Spacing term in
			// ViewOnSizeChanged add nothing.
			Spacing = 0;
			VerticalOptions = LayoutOptions.StartAndExpand;
		}

		/// <summary>
		/// Needs both ItemsSource and HeaderTemplate, and otherwise leaves the current children as
		/// they are. ContentTemplate may still be null here, because it is only read when a header
		/// is tapped.
		/// </summary>
		private void Fill()
		{
			if (ItemsSource == null)
				return;

			if (HeaderTemplate == null)
				return;

			Children.Clear();

			foreach (object item in ItemsSource)
			{
				// The object initializer sets BindingContext after the constructor, so it runs
				// after Draw has built the header.
				var view = new SectionView(HeaderTemplate, ContentTemplate)
				{
					BindingContext = item
				};
				
				view.Opening += ViewOnOpening;
				view.SizeChanged += ViewOnSizeChanged;

				Children.Add(view);
			}
		}

        private void ViewOnSizeChanged(object sender, EventArgs eventArgs)
		{
			// Each child adds its height plus Spacing. With Spacing 0, sections 40, 40 and 120
			// high give a HeightRequest of 200.
			HeightRequest = Children.Sum(child => child.Height + Spacing);
		}

		/// <summary>
		/// Compares by reference with the section that raised Opening. Children that are not
		/// SectionViews are skipped by the as cast.
		/// </summary>
		private void ViewOnOpening(object sender, SectionView sectionView)
		{
			// close others
			foreach (var view in Children)
				if (view != sectionView)
					(view as SectionView)?.Close();
		}

		private static void TemplateChanged(BindableObject bindable, object oldValue, object newValue)
		{
			// Rebuilds only when the property gets a different value.
			if (oldValue == newValue)
				return;

			(bindable as Accordion)?.Fill();
		}

        private static void ItemsSourcePropertyChanged(BindableObject bindable, object oldValue, object newValue)
		{
			if (oldValue == newValue)
				return;

			(bindable as Accordion)?.Fill();
		}
    }

    public partial class Accordion
	{
		/// <summary>
		/// Only assigning a new list calls Fill. Changing the same list in place does not rebuild
		/// the sections.
		/// </summary>
		public static readonly BindableProperty ItemsSourceProperty = BindableProperty.Create(nameof(ItemsSource),
			typeof(IList), typeof(SectionView), propertyChanged: ItemsSourcePropertyChanged);
		
		public IList ItemsSource
		{
			get { return (IList)GetValue(ItemsSourceProperty); }
			set { SetValue(ItemsSourceProperty, value); }
		}

		public static readonly BindableProperty HeaderTemplateProperty =
			BindableProperty.Create(nameof(HeaderTemplate), typeof(DataTemplate), typeof(SectionView),
			propertyChanged: TemplateChanged);

		public static readonly BindableProperty HeaderProperty =
			BindableProperty.Create(nameof(Header), typeof(object), typeof(SectionView),
				propertyChanged: TemplateChanged);

		public static readonly BindableProperty ContentsProperty =
			BindableProperty.Create(nameof(Contents), typeof(object), typeof(SectionView),
				propertyChanged: TemplateChanged);

        public static readonly BindableProperty ContentTemplateProperty =
			BindableProperty.Create(nameof(ContentTemplate), typeof(DataTemplate), typeof(SectionView),
			propertyChanged: TemplateChanged);
		
		public DataTemplate HeaderTemplate
		{
			get { return (DataTemplate)GetValue(HeaderTemplateProperty); }
			set { SetValue(HeaderTemplateProperty, value); }
		}

		public object Header
		{
			get { return GetValue(HeaderProperty); }
			set { SetValue(HeaderProperty, value); }
		}

		public object Contents
		{
			get { return GetValue(ContentsProperty); }
			set { SetValue(ContentsProperty, value); }
		}

		public DataTemplate ContentTemplate
		{
			get { return (DataTemplate)GetValue(ContentTemplateProperty); }
			set { SetValue(ContentTemplateProperty, value); }
		}
	}

	public partial class Accordion
	{
		/// <summary>
		/// The header stays in place. A new content view is added on each expand and removed on
		/// Close, and IsExpanded is copied to the item through IExpandable.
		/// </summary>
		public class SectionView : RelativeLayout
		{
			public event EventHandler<SectionView> Opening;
			public DataTemplate HeaderTemplate { get; set; }
			public DataTemplate ContentTemplate { get; set; }
			public static readonly BindableProperty IsExpandedProperty = BindableProperty.Create(nameof(IsExpanded), typeof(bool), typeof(SectionView), default(bool));
			/// <summary>
			/// Holds the last content cell created, and keeps it after Close.
			/// </summary>
			private ViewCell _content;

			public SectionView(DataTemplate header, DataTemplate content)
			{
				VerticalOptions = LayoutOptions.StartAndExpand;
				
				HeaderTemplate = header;
				ContentTemplate = content;

				Draw();
			}

			private void Draw()
			{
				// The template must produce a ViewCell, or the cast throws.
				var header = (ViewCell)HeaderTemplate.CreateContent();
				header.BindingContext = BindingContext;
				
				// Placed at the layout origin and stretched to the parent's width.
				Children.Add(header.View,
					widthConstraint: Constraint.RelativeToParent(layout => layout.Width));
				
				header.View.GestureRecognizers.Add(new TapGestureRecognizer
				{
					Command = new Command(() =>
					{
						if (IsExpanded)
						{
							Close();
						}
						else
						{
							// A fresh cell is created on every expand, so the content view carries
							// no state from an earlier expansion.
							_content = (ViewCell)ContentTemplate.CreateContent();
							_content.BindingContext = BindingContext;
							// Header and content share the origin, so the top margin grows by the
							// header height. A 48-high header and a template top margin of 5 give
							// 53.
							_content.View.Margin = new Thickness(_content.View.Margin.Left, _content.View.Margin.Top + header.View.Height, _content.View.Margin.Right, _content.View.Margin.Bottom);
							
							Children.Add(_content.View,
								widthConstraint: Constraint.RelativeToParent(layout => layout.Width));
							
							// Moves the content below the header in drawing order.
							LowerChild(_content.View);
							
							IsExpanded = true;
							// The bound item must implement IExpandable. Its flag is set later, on
							// the main thread.
							Device.BeginInvokeOnMainThread(() =>
							{
								(BindingContext as IExpandable).IsExpanded = true;
							});

							// Raised after expanding, so the accordion can close the other
							// sections.
							OnOpening(this);
						}
					})
				});
			}

			/// <summary>
			/// Does nothing for a section that was never opened. Exceptions from the removal are
			/// swallowed.
			/// </summary>
			public void Close()
			{
				if (_content == null)
					return;

				IsExpanded = false;
				Device.BeginInvokeOnMainThread(() =>
				{
					(BindingContext as IExpandable).IsExpanded = false;
				});

				try
				{
					_content.View.BindingContext = null;
					Children.Remove(_content.View);
				}
				catch { }
			}

			public bool IsExpanded
			{
				get { return (bool)GetValue(IsExpandedProperty); }
				set { SetValue(IsExpandedProperty, value); }
			}

			/// <summary>
			/// Passes this section as both sender and argument.
			/// </summary>
			protected virtual void OnOpening(SectionView e)
			{
				Opening?.Invoke(this, e);
			}
		}
	}
}
