using System;
using System.Collections.Generic;
using waste.chemicals.inspection.app.Controls;
using Xamarin.Forms;
using Xamarin.Forms.Internals;

namespace waste.chemicals.inspection.app.Views
{
	public partial class DataFlowItemView : ContentPage
	{
		private sealed partial class ai
		{
			internal object LoadDataTemplate()
			{
				var xmRoot = new ViewCell();
				var __ns = new NameScope();
				NameScope.SetNameScope(xmRoot, __ns);
				var ContentList = new StackLayoutList();
				((INameScope)__ns).RegisterName("ContentList", ContentList);
				// A StyleId that is already set is kept, and the registered name is used only as a
				// fallback.
				if (ContentList.StyleId == null)
					ContentList.StyleId = "ContentList";

				var __frame = new RoundedBorder();
				__frame.Padding = new Thickness(2);
				__frame.SetValue(Frame.CornerRadiusProperty, 5f);
				// The resource must hold a Color, because a value of any other type makes this
				// cast throw.
				__frame.InnerColor = (Color)FindResource("DefaultInnerColor");
				__frame.OutlineColor = (Color)FindResource("DefaultBorderColor");

				// Platforms not listed here get the default Thickness, so the frame has no margin
				// there.
				var __frameMargin = new OnPlatform<Thickness>();
				__frameMargin.Platforms.Add(new On { Platform = new List<string> { "Android" }, Value = FindResource("AndroidFrameMargin") });
				__frameMargin.Platforms.Add(new On { Platform = new List<string> { "iOS" }, Value = FindResource("IosFrameMargin") });
				__frameMargin.Platforms.Add(new On { Platform = new List<string> { "UWP" }, Value = FindResource("WindowsFrameMargin") });
				__frame.Margin = __frameMargin;

				var __stackLayout3 = new StackLayout();
				var __stackLayout2 = new StackLayout();
				var __stackLayout = new StackLayout();
				// This layout wraps the go-to row with the contents list, and hides while HasContent
				// is false; the documents section beside it follows HasDocuments.
				__stackLayout.SetBinding(VisualElement.IsVisibleProperty, "HasContent");

				var __grid = new Grid();
				__grid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });
				__grid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });
				// The star column takes the remaining width, which the picker fills after the icon
				// and label keep their natural sizes.
				__grid.ColumnDefinitions.Add(new ColumnDefinition());

				var __image = new CustomImage
				{
					Margin = new Thickness(5, 5, 0, 5),
					Aspect = Aspect.AspectFit,
					HeightRequest = 24,
					HorizontalOptions = LayoutOptions.Start,
					Source = ImageSource.FromFile("look.png"),
					VerticalOptions = LayoutOptions.Center,
					WidthRequest = 24
				};
				Grid.SetColumn(__image, 0);
				// Binding to "." puts the whole item into Tag, so the tap handler receives the
				// item rather than a single property of it.
				__image.SetBinding(CustomImage.TagProperty, ".");
				__image.Tapped += root.OnLookTapped;
				__grid.Children.Add(__image);

				var __label = new Label
				{
					Margin = new Thickness(5, 0),
					FontSize = 18,
					Text = "Go-to:",
					TextColor = Color.Black,
					VerticalTextAlignment = TextAlignment.Center
				};
				Grid.SetColumn(__label, 1);
				// The label and the picker share HasContentIds, so the caption never shows without
				// the picker.
				__label.SetBinding(VisualElement.IsVisibleProperty, "HasContentIds");
				__grid.Children.Add(__label);

				var __picker = new Picker
				{
					Margin = new Thickness(0, 5, 5, 0),
					HorizontalOptions = LayoutOptions.Fill,
					TextColor = Color.Black,
					VerticalOptions = LayoutOptions.Center
				};
				Grid.SetColumn(__picker, 2);
				__picker.BindingContextChanged += root.OnPickerBindingContextChanged;
				__picker.SetBinding(VisualElement.IsVisibleProperty, "HasContentIds");
				__picker.SetBinding(Picker.ItemsSourceProperty, "ContentIds");
				__picker.SelectedIndexChanged += root.OnPickerSelectedIndexChanged;
				__grid.Children.Add(__picker);
				__stackLayout.Children.Add(__grid);

				ContentList.SetBinding(VisualElement.IsVisibleProperty, "HasContent");
				ContentList.ItemTapped += root.OnItemTapped;
				ContentList.SetBinding(StackLayoutList.ItemsSourceProperty, "Contents");
				var __contentTemplate = new DataTemplate();
				var __contentLoader = new aj
				{
					parentValues = WithParents(__contentTemplate, ContentList, __stackLayout, __stackLayout2, __stackLayout3, __frame, xmRoot),
					root = root
				};
				((IDataTemplate)__contentTemplate).LoadTemplate = __contentLoader.LoadDataTemplate;
				ContentList.SetValue(StackLayoutList.ItemTemplateProperty, __contentTemplate);
				__stackLayout.Children.Add(ContentList);
				__stackLayout2.Children.Add(__stackLayout);

				var __documentsLabel = new Label
				{
					Margin = new Thickness(5, 0, 0, 0),
					FontAttributes = FontAttributes.Bold,
					FontSize = 18,
					Text = "Documents:",
					TextColor = Color.Black
				};
				__documentsLabel.SetBinding(VisualElement.IsVisibleProperty, "HasDocuments");
				__stackLayout2.Children.Add(__documentsLabel);

				var __documentsList = new StackLayoutList();
				__documentsList.SetBinding(VisualElement.IsVisibleProperty, "HasDocuments");
				// The documents list and the contents list use the same tap handler, so it must
				// handle items from either list.
				__documentsList.ItemTapped += root.OnItemTapped;
				__documentsList.SetBinding(StackLayoutList.ItemsSourceProperty, "Documents");
				var __documentTemplate = new DataTemplate();
				var __documentLoader = new al
				{
					parentValues = WithParents(__documentTemplate, __documentsList, __stackLayout2, __stackLayout3, __frame, xmRoot),
					root = root
				};
				((IDataTemplate)__documentTemplate).LoadTemplate = __documentLoader.LoadDataTemplate;
				__documentsList.SetValue(StackLayoutList.ItemTemplateProperty, __documentTemplate);
				__stackLayout2.Children.Add(__documentsList);
				__stackLayout3.Children.Add(__stackLayout2);

				var __accordion = new Accordion
				{
					HorizontalOptions = LayoutOptions.FillAndExpand,
					VerticalOptions = LayoutOptions.FillAndExpand
				};
				__accordion.SetBinding(Accordion.ItemsSourceProperty, "Items");
				// The value is a double because SpacingProperty is typed as double, and a boxed
				// float or int would not match it.
				__accordion.SetValue(StackLayout.SpacingProperty, 2d);

				var __headerTemplate = new DataTemplate();
				var __headerLoader = new am
				{
					parentValues = WithParents(__headerTemplate, __accordion, __stackLayout3, __frame, xmRoot),
					root = root
				};
				((IDataTemplate)__headerTemplate).LoadTemplate = __headerLoader.LoadDataTemplate;
				__accordion.SetValue(Accordion.HeaderTemplateProperty, __headerTemplate);

				var __itemTemplate = new DataTemplate();
				var __itemLoader = new ai
				{
					parentValues = WithParents(__itemTemplate, __accordion, __stackLayout3, __frame, xmRoot),
					root = root
				};
				((IDataTemplate)__itemTemplate).LoadTemplate = __itemLoader.LoadDataTemplate;
				__accordion.SetValue(Accordion.ContentTemplateProperty, __itemTemplate);
				__stackLayout3.Children.Add(__accordion);

				__frame.SetValue(ContentView.ContentProperty, __stackLayout3);
				// The frame becomes the cell's view only after all of its children are attached.
				xmRoot.View = __frame;
				return xmRoot;
			}

			private object FindResource(string key)
			{
				// Resources are looked up nearest first: parentValues holds the innermost
				// container at index zero, so a key defined on a closer element shadows the same
				// key further out. Application resources are used only when no VisualElement in
				// the chain defines the key.
				foreach (var parent in parentValues)
				{
					if (parent is VisualElement element && element.Resources.TryGetValue(key, out var value))
						return value;
				}
				return Application.Current.Resources[key];
			}

			private object[] WithParents(params object[] parents)
			{
				// The new parents go in front of the inherited chain. This keeps FindResource's
				// nearest-first order for nested templates. For example, two new parents plus five
				// inherited give a seven-entry array with the new ones at indices 0 and 1.
				var values = new object[parents.Length + parentValues.Length];
				Array.Copy(parents, 0, values, 0, parents.Length);
				Array.Copy(parentValues, 0, values, parents.Length, parentValues.Length);
				return values;
			}
		}

		// The loaders share the parent chain and page; aj, al and am hand on to the page's builders.
		private class TemplateLoader { internal object[] parentValues = new object[0]; internal DataFlowItemView root; }
		private sealed partial class ai : TemplateLoader { }
		private sealed class aj : TemplateLoader { internal object LoadDataTemplate() => root.CreateContentItemCell(); }
		private sealed class al : TemplateLoader { internal object LoadDataTemplate() => root.CreateDocumentCell(); }
		private sealed class am : TemplateLoader { internal object LoadDataTemplate() => root.CreateGroupHeaderTemplate().CreateContent(); }
	}
}
