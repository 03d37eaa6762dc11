/*
 * Shows a modal page where the user can close it, scroll back to the top, or pick a font size from
 * an action sheet. The chosen label is stored on the view model's FontSize, and on UWP only a
 * throwaway toolbar item is then added and removed.
 */
using System;
using System.Threading.Tasks;
using waste.chemicals.inspection.app.ViewModels;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace waste.chemicals.inspection.app.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class HsCodesEyeView : BaseHsCodesEyeView
    {
        public HsCodesEyeView()
        {
            InitializeComponent();
        }

        void CloseOnClicked(object sender, EventArgs e)
        {
            // Not awaited, so the handler returns before the pop completes.
            Navigation.PopModalAsync();
        }

        void OnUpTopClicked(object sender, EventArgs e)
        {
            MainScroll.ScrollToAsync(0, 0, true);
        }

        async void OnFontSizeClicked(object sender, EventArgs e)
        {
            // Null comes back when the sheet is dismissed without a choice.
            var answer = await DisplayActionSheet("Set font size:", "Cancel", null, "Small", "Default", "Large", "Extra large");

            if (answer == null || answer.Equals("Cancel"))
            {
                return;
            }

            // Stores the label text unchanged, e.g. "Extra large".
            ViewModel.FontSize = answer;

            ForceUwpUpdate();
        }

        async void ForceUwpUpdate()
        {
            if (!Device.RuntimePlatform.Equals(Device.UWP))
            {
                return;
            }

            // Not awaited by the caller, so the toolbar change lands about 150 ms after FontSize
            // is set.
            await Task.Delay(150);

            var item = new ToolbarItem();
            ToolbarItems.Add(item);
            ToolbarItems.Remove(item);
        }
    }

    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class BaseHsCodesEyeView
    {
    }
}
