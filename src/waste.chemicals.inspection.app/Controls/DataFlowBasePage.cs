/*
 * Builds one DataFlowItemView tab for each entry of the view model's Items, binding the tab to
 * that entry and colouring it with the view model's AccentColor. Index reads and selects the
 * current tab by its position, and the view model is initialized again each time the page appears.
 */
using waste.chemicals.inspection.app.ViewModels;
using waste.chemicals.inspection.app.Views;

namespace waste.chemicals.inspection.app.Controls
{
    /// <summary>
    /// Guidance page with one DataFlowItemView tab per category; Index is the tab shown first.
    /// </summary>
    public class DataFlowBasePage<T> : GenericTabbedPage<T> where T : BaseDataFlowViewModel, new()
    {
        public DataFlowBasePage()
        {
            // The base constructor has already created ViewModel. Tabs come from Items as it
            // stands now, before Initialize first runs on appearing, and later changes to Items
            // add no tabs.
            foreach (var flow in ViewModel.Items)
            {
                Children.Add(new DataFlowItemView { BindingContext = flow, BackgroundColor = ViewModel.AccentColor });
            }
        }

        public int Index
        {
            // Gives -1 when CurrentPage is not one of the tabs; the setter throws for a position
            // outside the tabs.
            get => Children.IndexOf(CurrentPage);
            set => CurrentPage = Children[value];
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();
            ViewModel.Initialize();
        }
    }
}
