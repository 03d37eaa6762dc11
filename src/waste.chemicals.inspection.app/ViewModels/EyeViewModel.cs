/*
 * Exposes one flow item to a view and keeps PageTitle in step with that item's Header.
 */
using waste.chemicals.inspection.app.Models;

namespace waste.chemicals.inspection.app.ViewModels
{
    public class EyeViewModel : BaseEyeViewModel
    {
        private string _pageTitle;
        private FlowItem _data;

        public string PageTitle
        {
            get => _pageTitle;
            set => SetField(ref _pageTitle, value);
        }

        public FlowItem Data
        {
            get => _data;
            set
            {
                // PageTitle is refreshed only when SetField reports a change; assigning null
                // clears it.
                if (SetField(ref _data, value))
                {
                    PageTitle = _data?.Header;
                }
            }
        }
    }
}
