/*
 * Builds, in code, the cell for one section of the data-flow page: a rounded bordered box holding
 * a go-to header with a contents list, a documents list, and an accordion of subsections. Nested
 * templates are wired through small loader objects whose LoadDataTemplate runs when the template
 * is instantiated. Each loader carries the page, for event handlers, and a parent chain ordered
 * innermost first, which FindResource searches before application resources. Accordion items reuse
 * SectionCellLoader, so subsections nest to any depth, and each level extends the chain of the
 * level that made it.
 */
using System;
using System.Collections.Generic;
using waste.chemicals.inspection.app.Controls;
using Xamarin.Forms;
using Xamarin.Forms.Internals;

namespace waste.chemicals.inspection.app.Views
{
	public partial class DataFlowItemView : ContentPage
	{
		private sealed partial class SectionCellLoader
		{
			/// <summary>
			/// Each call builds and returns a new ViewCell with its own element tree and handler
			/// subscriptions; nothing is cached between calls.
			/// </summary>
			internal object LoadDataTemplate()
			{
				var cell = new ViewCell();
				// The cell gets its own name scope, so the name registered below belongs to this
				// cell's tree rather than the page's.
				var nameScope = new NameScope();
				NameScope.SetNameScope(cell, nameScope);
				var contentList = new StackLayoutList();
				((INameScope)nameScope).RegisterName("ContentList", contentList);
				// StyleId takes the registered name only when it is unset, so an existing
				// identifier is kept.
				if (contentList.StyleId == null)
					contentList.StyleId = "ContentList";

				var border = new RoundedBorder();
				border.Padding = new Thickness(2);
				// The value is a float literal to match the type of Frame's corner radius
				// property.
				border.SetValue(Frame.CornerRadiusProperty, 5f);
				// These lookups run before border joins any tree, so they search only the chain
				// inherited from enclosing templates, then the application resources.
				border.InnerColor = (Color)FindResource("DefaultInnerColor");
				border.OutlineColor = (Color)FindResource("DefaultBorderColor");

				// Each platform takes its margin from a resource; assigning the OnPlatform to
				// Margin yields the value for the running platform.
				var borderMargin = new OnPlatform<Thickness>();
				borderMargin.Platforms.Add(new On { Platform = new List<string> { "Android" }, Value = FindResource("AndroidFrameMargin") });
				borderMargin.Platforms.Add(new On { Platform = new List<string> { "iOS" }, Value = FindResource("IosFrameMargin") });
				borderMargin.Platforms.Add(new On { Platform = new List<string> { "UWP" }, Value = FindResource("WindowsFrameMargin") });
				border.Margin = borderMargin;

				var sectionLayout = new StackLayout();
				var innerLayout = new StackLayout();
				var contentsLayout = new StackLayout();
				// This layout wraps the go-to row with the contents list, and hides while HasContent
				// is false; the documents section beside it follows HasDocuments.
				contentsLayout.SetBinding(VisualElement.IsVisibleProperty, "HasContent");

				var headerGrid = new Grid();
				headerGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });
				headerGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });
				headerGrid.ColumnDefinitions.Add(new ColumnDefinition());

				var lookImage = new CustomImage
				{
					Margin = new Thickness(5, 5, 0, 5),
					Aspect = Aspect.AspectFit,
					HeightRequest = 24,
					HorizontalOptions = LayoutOptions.Start,
					Source = ImageSource.FromFile("look.png"),
					VerticalOptions = LayoutOptions.Center,
					WidthRequest = 24
				};
				Grid.SetColumn(lookImage, 0);
				// Binding to "." puts the whole section item in Tag, so the tap handler can tell
				// which section was tapped.
				lookImage.SetBinding(CustomImage.TagProperty, ".");
				lookImage.Tapped += root.OnLookTapped;
				headerGrid.Children.Add(lookImage);

				var goToLabel = new Label
				{
					Margin = new Thickness(5, 0),
					FontSize = 18,
					Text = "Go-to:",
					TextColor = Color.Black,
					VerticalTextAlignment = TextAlignment.Center
				};
				Grid.SetColumn(goToLabel, 1);
				goToLabel.SetBinding(VisualElement.IsVisibleProperty, "HasContentIds");
				headerGrid.Children.Add(goToLabel);

				var contentPicker = new Picker
				{
					Margin = new Thickness(0, 5, 5, 0),
					HorizontalOptions = LayoutOptions.Fill,
					TextColor = Color.Black,
					VerticalOptions = LayoutOptions.Center
				};
				Grid.SetColumn(contentPicker, 2);
				// The page handler is attached before the picker's bindings are set, so it also
				// sees the binding context arriving.
				contentPicker.BindingContextChanged += root.OnPickerBindingContextChanged;
				contentPicker.SetBinding(VisualElement.IsVisibleProperty, "HasContentIds");
				contentPicker.SetBinding(Picker.ItemsSourceProperty, "ContentIds");
				contentPicker.SelectedIndexChanged += root.OnPickerSelectedIndexChanged;
				headerGrid.Children.Add(contentPicker);
				contentsLayout.Children.Add(headerGrid);

				contentList.SetBinding(VisualElement.IsVisibleProperty, "HasContent");
				contentList.ItemTapped += root.OnItemTapped;
				contentList.SetBinding(StackLayoutList.ItemsSourceProperty, "Contents");
				var contentTemplate = new DataTemplate();
				// The chain for content rows lists their containers innermost first, from the
				// template out to the cell, followed by this loader's own chain.
				var contentLoader = new ContentCellLoader
				{
					parentValues = WithParents(contentTemplate, contentList, contentsLayout, innerLayout, sectionLayout, border, cell),
					root = root
				};
				((IDataTemplate)contentTemplate).LoadTemplate = contentLoader.LoadDataTemplate;
				contentList.SetValue(StackLayoutList.ItemTemplateProperty, contentTemplate);
				contentsLayout.Children.Add(contentList);
				innerLayout.Children.Add(contentsLayout);

				var documentsLabel = new Label
				{
					Margin = new Thickness(5, 0, 0, 0),
					FontAttributes = FontAttributes.Bold,
					FontSize = 18,
					Text = "Documents:",
					TextColor = Color.Black
				};
				documentsLabel.SetBinding(VisualElement.IsVisibleProperty, "HasDocuments");
				innerLayout.Children.Add(documentsLabel);

				var documentsList = new StackLayoutList();
				documentsList.SetBinding(VisualElement.IsVisibleProperty, "HasDocuments");
				documentsList.ItemTapped += root.OnItemTapped;
				documentsList.SetBinding(StackLayoutList.ItemsSourceProperty, "Documents");
				var documentTemplate = new DataTemplate();
				// The documents chain leaves out contentsLayout, because documentsList is a direct
				// child of innerLayout.
				var documentLoader = new DocumentCellLoader
				{
					parentValues = WithParents(documentTemplate, documentsList, innerLayout, sectionLayout, border, cell),
					root = root
				};
				((IDataTemplate)documentTemplate).LoadTemplate = documentLoader.LoadDataTemplate;
				documentsList.SetValue(StackLayoutList.ItemTemplateProperty, documentTemplate);
				innerLayout.Children.Add(documentsList);
				sectionLayout.Children.Add(innerLayout);

				var accordion = new Accordion
				{
					HorizontalOptions = LayoutOptions.FillAndExpand,
					VerticalOptions = LayoutOptions.FillAndExpand
				};
				accordion.SetBinding(Accordion.ItemsSourceProperty, "Items");
				accordion.SetValue(StackLayout.SpacingProperty, 2d);

				var headerTemplate = new DataTemplate();
				var headerLoader = new GroupHeaderLoader
				{
					parentValues = WithParents(headerTemplate, accordion, sectionLayout, border, cell),
					root = root
				};
				((IDataTemplate)headerTemplate).LoadTemplate = headerLoader.LoadDataTemplate;
				accordion.SetValue(Accordion.HeaderTemplateProperty, headerTemplate);

				var itemTemplate = new DataTemplate();
				// Accordion items are built by another SectionCellLoader, which makes the template
				// recursive; each nested loader runs only when the accordion instantiates an item.
				var itemLoader = new SectionCellLoader
				{
					parentValues = WithParents(itemTemplate, accordion, sectionLayout, border, cell),
					root = root
				};
				((IDataTemplate)itemTemplate).LoadTemplate = itemLoader.LoadDataTemplate;
				accordion.SetValue(Accordion.ContentTemplateProperty, itemTemplate);
				sectionLayout.Children.Add(accordion);

				border.SetValue(ContentView.ContentProperty, sectionLayout);
				cell.View = border;
				return cell;
			}

			/// <summary>
			/// Walks the chain innermost first and returns the first match found in any
			/// VisualElement's resources. Entries that are not VisualElements, such as
			/// DataTemplates, are skipped. On no match, the lookup falls back to the application's
			/// resource dictionary.
			/// </summary>
			private object FindResource(string key)
			{
				foreach (var parent in parentValues)
				{
					if (parent is VisualElement element && element.Resources.TryGetValue(key, out var value))
						return value;
				}
				return Application.Current.Resources[key];
			}

			/// <summary>
			/// Prepends the given objects to this loader's chain. For example, five new parents and
			/// a three-entry chain give an eight-entry array, with the new parents at indexes 0 to
			/// 4 and the old chain at 5 to 7. For the outermost loader the chain is empty, so the
			/// result is just the given objects.
			/// </summary>
			private object[] WithParents(params object[] parents)
			{
				var values = new object[parents.Length + parentValues.Length];
				Array.Copy(parents, 0, values, 0, parents.Length);
				Array.Copy(parentValues, 0, values, parents.Length, parentValues.Length);
				return values;
			}
		}

		// The loaders share the parent chain and page; ContentCellLoader, DocumentCellLoader and
		// GroupHeaderLoader hand on to the page's builders.
		private class TemplateLoader { internal object[] parentValues = new object[0]; internal DataFlowItemView root; }
		private sealed partial class SectionCellLoader : TemplateLoader { }
		private sealed class ContentCellLoader : TemplateLoader { internal object LoadDataTemplate() => root.CreateContentItemCell(); }
		private sealed class DocumentCellLoader : TemplateLoader { internal object LoadDataTemplate() => root.CreateDocumentCell(); }
		/// <summary>
		/// CreateContent is called on the page's header template each time, so every accordion
		/// header gets its own view.
		/// </summary>
		private sealed class GroupHeaderLoader : TemplateLoader { internal object LoadDataTemplate() => root.CreateGroupHeaderTemplate().CreateContent(); }
	}
}
