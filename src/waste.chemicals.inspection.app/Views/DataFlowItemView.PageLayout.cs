/*
 * Builds the page in code: a contents and documents panel, an accordion of sections, and a busy
 * indicator.
 */
using System;
using waste.chemicals.inspection.app.Controls;
using waste.chemicals.inspection.app.ViewModels;
using Xamarin.Forms;

namespace waste.chemicals.inspection.app.Views
{
    public partial class DataFlowItemView : ContentPage
	{
        ScrollView MainScroll;
        StackLayoutList ContentList;

        void InitializeComponent()
        {
            SetBinding(TitleProperty, new Binding("ShortHeader"));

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
            lookImage.SetBinding(CustomImage.TagProperty, new Binding("."));
            lookImage.Tapped += OnLookTapped;

            var goToLabel = new Label
            {
                Margin = new Thickness(5, 0),
                FontSize = 18,
                Text = "Go-to:",
                TextColor = Color.Black,
                VerticalTextAlignment = TextAlignment.Center
            };
            Grid.SetColumn(goToLabel, 1);
            goToLabel.SetBinding(IsVisibleProperty, new Binding("HasContentIds"));

            var contentPicker = new Picker
            {
                Margin = new Thickness(0, 5, 5, 0),
                HorizontalOptions = LayoutOptions.Fill,
                TextColor = Color.Black,
                VerticalOptions = LayoutOptions.Center
            };
            Grid.SetColumn(contentPicker, 2);
            contentPicker.BindingContextChanged += OnPickerBindingContextChanged;
            contentPicker.SetBinding(IsVisibleProperty, new Binding("HasContentIds"));
            contentPicker.SetBinding(Picker.ItemsSourceProperty, new Binding("ContentIds"));
            contentPicker.SelectedIndexChanged += OnPickerSelectedIndexChanged;

            var headerGrid = new Grid();
            headerGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });
            headerGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });
            headerGrid.ColumnDefinitions.Add(new ColumnDefinition());
            headerGrid.Children.Add(lookImage);
            headerGrid.Children.Add(goToLabel);
            headerGrid.Children.Add(contentPicker);

            ContentList = new StackLayoutList();
            ContentList.SetBinding(IsVisibleProperty, new Binding("HasContent"));
            ContentList.ItemTapped += OnItemTapped;
            ContentList.SetBinding(StackLayoutList.ItemsSourceProperty, new Binding("Contents"));
            ContentList.SetValue(StackLayoutList.ItemTemplateProperty, new DataTemplate(CreateContentItemCell));

            var contentsLayout = new StackLayout();
            contentsLayout.Children.Add(headerGrid);
            contentsLayout.Children.Add(ContentList);

            var documentsLabel = new Label
            {
                Margin = new Thickness(5, 0, 0, 0),
                FontAttributes = FontAttributes.Bold,
                FontSize = 18,
                Text = "Documents:",
                TextColor = Color.Black
            };
            documentsLabel.SetBinding(IsVisibleProperty, new Binding("HasDocuments"));

            var documentsList = new StackLayoutList();
            documentsList.SetBinding(IsVisibleProperty, new Binding("HasDocuments"));
            documentsList.ItemTapped += OnItemTapped;
            documentsList.SetBinding(StackLayoutList.ItemsSourceProperty, new Binding("Documents"));
            documentsList.SetValue(StackLayoutList.ItemTemplateProperty, new DataTemplate(CreateDocumentCell));

            var innerLayout = new StackLayout();
            innerLayout.Children.Add(contentsLayout);
            innerLayout.Children.Add(documentsLabel);
            innerLayout.Children.Add(documentsList);

            var border = new RoundedBorder
            {
                Padding = new Thickness(0),
                CornerRadius = 5f,
                InnerColor = (Color)Application.Current.Resources["DefaultInnerColor"],
                OutlineColor = (Color)Application.Current.Resources["DefaultBorderColor"],
                Content = innerLayout
            };
            border.SetBinding(IsVisibleProperty, new Binding("HasContent"));

            var accordion = new Accordion
            {
                HorizontalOptions = LayoutOptions.Center,
                Spacing = 20
            };
            Grid.SetRow(accordion, 1);
            accordion.SetBinding(Accordion.ItemsSourceProperty, new Binding("Items"));
            accordion.SetValue(Accordion.HeaderTemplateProperty, CreateGroupHeaderTemplate());
            accordion.SetValue(Accordion.ContentTemplateProperty, new DataTemplate(new SectionCellLoader { root = this }.LoadDataTemplate));

            var activityIndicator = new ActivityIndicator
            {
                HeightRequest = (double)Application.Current.Resources["ActivityIndicatorSize"],
                HorizontalOptions = LayoutOptions.Center,
                VerticalOptions = LayoutOptions.Center,
                WidthRequest = (double)Application.Current.Resources["ActivityIndicatorSize"],
                Color = (Color)Application.Current.Resources["ActivityIndicatorColor"]
            };
            Grid.SetRow(activityIndicator, 0);
            Grid.SetRowSpan(activityIndicator, 2);
            activityIndicator.SetBinding(ActivityIndicator.IsRunningProperty, new Binding("IsBusy"));
            activityIndicator.SetBinding(IsVisibleProperty, new Binding("IsBusy"));

            var mainGrid = new Grid();
            mainGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
            mainGrid.RowDefinitions.Add(new RowDefinition());
            mainGrid.Children.Add(border);
            mainGrid.Children.Add(accordion);
            mainGrid.Children.Add(activityIndicator);

            MainScroll = new ScrollView
            {
                Padding = new Thickness(20),
                Margin = Device.RuntimePlatform == Device.UWP ? new Thickness(20, 0, -20, 0) : new Thickness(0),
                Content = mainGrid
            };

            Content = MainScroll;
        }

        /// <summary>
        /// InitializeComponent must have run first, or MainScroll and ContentList are null.
        /// </summary>
        void OnScrollToContentsTapped(object sender, EventArgs e) => MainScroll.ScrollToAsync(ContentList, ScrollToPosition.Start, true);
    }
}
