/*
 * Builds the page's two tabs in code, Basel and WSR. Each tab is a ContentPage whose scroll view
 * holds a one-cell grid with an accordion and a busy spinner. A page-level dictionary is set first
 * so that the group template's FindResource can find TreatmentItemTemplate when cells are created.
 * The two tabs differ only in title and in the items path they bind, BaselItems or WsrItems.
 */
using waste.chemicals.inspection.app.Resources;

using Xamarin.Forms;

namespace waste.chemicals.inspection.app.Views
{
    public partial class WasteTreatmentView : BaseWasteTreatmentView
    {
        /// <summary>
        /// Builds both tabs in code; each tab's spinner shares one IsBusy binding and overlays its
        /// list in a single-cell grid.
        /// </summary>
        private void InitializeTabs()
        {
            // Assigning a new dictionary replaces any page resources that were already there, so
            // afterwards the page level holds only this key, and templates built later check it
            // before application resources. One TreatmentItemTemplate instance serves as the
            // factory for every item cell.
            Resources = new ResourceDictionary
            {
                { "TreatmentItemTemplate", new DataTemplate(new TreatmentItemTemplate().LoadDataTemplate) }
            };
            Title = StringResources.WasteTreatmentCodes;
            // The indexer throws when the key is missing, and the cast throws when the value is
            // not a Color.
            BackgroundColor = (Color)Xamarin.Forms.Application.Current.Resources["WasteAccentColor"];

            // The as double? pattern turns a value of any other type into 0: a spacing stored as a
            // boxed int, say 2, is not a double, so the spacing becomes 0. Each header cell gets a
            // new CategoryCellTemplate whose only parent is this page.
            var baselAccordion = new waste.chemicals.inspection.app.Controls.Accordion
            {
                HorizontalOptions = LayoutOptions.Center,
                Spacing = Xamarin.Forms.Application.Current.Resources["DefaultAccordionSpacing"] as double? ?? default(double),
                HeaderTemplate = new DataTemplate(() => new CategoryCellTemplate()
                {
                    parentValues = new object[] { this }
                }.LoadDataTemplate()),
                ContentTemplate = CreateTreatmentGroupTemplate(),
            };
            // Only the path is set here; the source is whatever BindingContext the page passes
            // down.
            baselAccordion.SetBinding(Controls.Accordion.ItemsSourceProperty, "BaselItems");

            var baselActivityIndicator = new ActivityIndicator()
            {
                HeightRequest = Xamarin.Forms.Application.Current.Resources["ActivityIndicatorSize"] as double? ?? default(double),
                WidthRequest = Xamarin.Forms.Application.Current.Resources["ActivityIndicatorSize"] as double? ?? default(double),
                Color = (Color)Xamarin.Forms.Application.Current.Resources["ActivityIndicatorColor"],
                HorizontalOptions = LayoutOptions.Center,
                VerticalOptions = LayoutOptions.Center
            };
            // IsRunning and IsVisible share IsBusy, so the spinner is hidden whenever it is not
            // running.
            baselActivityIndicator.SetBinding(ActivityIndicator.IsRunningProperty, "IsBusy");
            baselActivityIndicator.SetBinding(VisualElement.IsVisibleProperty, "IsBusy");

            // With no row or column definitions, both children land in the grid's single cell, and
            // the indicator, added second, is drawn over the accordion. Only UWP gets the
            // WindowsScrollViewPatch margin; every other platform gets zero.
            Children.Add(new ContentPage()
            {
                Title = "Basel",
                BackgroundColor = (Color)Xamarin.Forms.Application.Current.Resources["WasteAccentColor"],
                Content = new ScrollView()
                {
                    Padding = (Thickness)Xamarin.Forms.Application.Current.Resources["DefaultScrollViewPadding"],
                    Margin = Device.RuntimePlatform == Device.UWP
                        ? (Thickness)Xamarin.Forms.Application.Current.Resources["WindowsScrollViewPatch"]
                        : new Thickness(0),
                    Content = new Grid()
                    {
                        Children =
                        {
                            baselAccordion,
                            baselActivityIndicator
                        }
                    }
                }
            });

            var wsrAccordion = new waste.chemicals.inspection.app.Controls.Accordion
            {
                HorizontalOptions = LayoutOptions.Center,
                Spacing = Xamarin.Forms.Application.Current.Resources["DefaultAccordionSpacing"] as double? ?? default(double),
                HeaderTemplate = new DataTemplate(() => new CategoryCellTemplate()
                {
                    parentValues = new object[] { this }
                }.LoadDataTemplate()),
                ContentTemplate = CreateTreatmentGroupTemplate(),
            };
            // The WSR tab repeats the Basel setup, and this path is what differs. It has its own
            // accordion and templates, so no view is shared between the tabs.
            wsrAccordion.SetBinding(Controls.Accordion.ItemsSourceProperty, "WsrItems");

            var wsrActivityIndicator = new ActivityIndicator()
            {
                HeightRequest = Xamarin.Forms.Application.Current.Resources["ActivityIndicatorSize"] as double? ?? default(double),
                WidthRequest = Xamarin.Forms.Application.Current.Resources["ActivityIndicatorSize"] as double? ?? default(double),
                Color = (Color)Xamarin.Forms.Application.Current.Resources["ActivityIndicatorColor"],
                HorizontalOptions = LayoutOptions.Center,
                VerticalOptions = LayoutOptions.Center
            };
            // This binds the same IsBusy as the Basel spinner, so both tabs show loading at the
            // same time.
            wsrActivityIndicator.SetBinding(ActivityIndicator.IsRunningProperty, "IsBusy");
            wsrActivityIndicator.SetBinding(VisualElement.IsVisibleProperty, "IsBusy");

            Children.Add(new ContentPage()
            {
                Title = "WSR",
                BackgroundColor = (Color)Xamarin.Forms.Application.Current.Resources["WasteAccentColor"],
                Content = new ScrollView()
                {
                    Padding = (Thickness)Xamarin.Forms.Application.Current.Resources["DefaultScrollViewPadding"],
                    Margin = Device.RuntimePlatform == Device.UWP
                        ? (Thickness)Xamarin.Forms.Application.Current.Resources["WindowsScrollViewPatch"]
                        : new Thickness(0),
                    Content = new Grid()
                    {
                        Children =
                        {
                            wsrAccordion,
                            wsrActivityIndicator
                        }
                    }
                }
            });
        }
    }
}
