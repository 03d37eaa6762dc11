/*
 * Hosts the master-detail shell. Construction hands the detail NavigationPage to
 * NavigationService. While shown, the page listens for menu messages, hiding the flyout on a
 * selection and alerting on a disabled item.
 */
using System;
using waste.chemicals.inspection.app.Services;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace waste.chemicals.inspection.app.Views
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class RootPage : MasterDetailPage
	{
		public RootPage()
		{
			InitializeComponent();
			// The cast throws unless the XAML sets Detail to a NavigationPage.
			NavigationService.SetNavPage((NavigationPage)Detail);
		}

		protected override void OnAppearing()
		{
			base.OnAppearing();
			MessagingCenter.Subscribe<Models.MenuItem>(this, "SelectedMenu", OnSelectedMenu);
			MessagingCenter.Subscribe<Models.MenuItem>(this, "DisabledMenu", OnDisabledMenu);
		}

		private void OnSelectedMenu(Models.MenuItem item)
		{
			IsPresented = false;
		}

		protected override void OnDisappearing()
		{
			// Matches the subscriptions made in OnAppearing, so repeated appearances don't
			// register duplicate handlers.
			MessagingCenter.Unsubscribe<Models.MenuItem>(this, "DisabledMenu");
			MessagingCenter.Unsubscribe<Models.MenuItem>(this, "SelectedMenu");
			base.OnDisappearing();
		}

		private void OnDisabledMenu(Models.MenuItem item)
		{
			DisplayAlert("Under construction", $"The page '{item.Title}' is still under construction", "Cancel");
		}
	}
}
