/*
 * Code-behind for a home page laid out as a five-row grid, where four rows are accordion sections
 * (waste, chemicals, pops, safety) that each hold a ListView, and the fifth row stays a fixed
 * size. A tap on a section label calls DrawRows with that section's number. DrawRows sizes the
 * rows, has CollapseOthers animate any other open section shut, then toggles the tapped section
 * and animates its list height open or closed. The four expanded flags and _animationBusy are
 * shared by these methods and by the animation callbacks. Tapping the contacts label navigates
 * away, and selecting a list item runs its command.
 */
using System;
using waste.chemicals.inspection.app.Services;
using waste.chemicals.inspection.app.ViewModels;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace waste.chemicals.inspection.app.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class HomeView : BaseHomeView
    {
        /// <summary>
        /// Each flag records whether that section's list is open. DrawRows collapses any other open
        /// section before toggling one, so at most one flag is true at a time.
        /// </summary>
        bool _wasteExpanded;
        bool _chemicalsExpanded;
        bool _popsExpanded;
        bool _safetyExpanded;
        /// <summary>
        /// Set on every animation tick and cleared when an animation finishes, so LabelOnTapped
        /// ignores taps while a section is still moving.
        /// </summary>
        bool _animationBusy;
        
        public HomeView()
        {
            InitializeComponent();
        }
        
        protected override void OnAppearing()
        {
            base.OnAppearing();
            // Initialize runs only on the first appearance. Returning to this page does not reload
            // the view model.
            if (ViewModel.IsInitialized)
                return;

            ViewModel.Initialize();
        }

        void PageOnSizeChanged(object sender, EventArgs e)
        {
            // Called with no section: resizes the rows and closes any open section.
            DrawRows();
        }

        /// <summary>
        /// With the default -1, this only resizes the rows and collapses the open section. With 1
        /// to 4, it also toggles that section.
        /// </summary>
        void DrawRows(int currentRow = -1)
        {
            // Every collapsed row takes a fifth of the page height. For example, an 800-unit page
            // gives rowSize 160.
            var rowSize = Height / 5;
            
            // Expanded rows are skipped here because their height is rowSize plus the list height,
            // which the animation sets.
            if (!_wasteExpanded) Row1.Height = new GridLength(rowSize);
            if (!_chemicalsExpanded) Row2.Height = new GridLength(rowSize);
            if (!_popsExpanded) Row3.Height = new GridLength(rowSize);
            if (!_safetyExpanded) Row4.Height = new GridLength(rowSize);
            // The fifth row has no list, so it is always reset to the base size.
            Row5.Height = new GridLength(rowSize);

            // The collapse has to start before the toggle below. This keeps tapping a new section
            // from leaving two sections open.
            CollapseOthers(rowSize, currentRow);

            // currentRow is 1-based (1 waste to 4 safety); the default -1 matches no case.
            switch (currentRow)
            {
                case 1:
                    // The flag is flipped before the animation is built, so the start and end
                    // values below read the new state: 0 to full height when opening, full height
                    // to 0 when closing.
                    _wasteExpanded = !_wasteExpanded;
                    // The full height is item count times row height. For example, 5 items at
                    // RowHeight 40 animate the list from 0 to 200, and with rowSize 160 Row1 grows
                    // from 160 to 360 over 150 ms in 16 ms steps.
                    new Animation(
                        d =>
                        {
                            _animationBusy = true;
                            WasteList.HeightRequest = d;
                            // Hides the list once a collapse reaches 0, and shows it again as soon
                            // as an expand passes 0.
                            WasteList.IsVisible = WasteList.HeightRequest > 0;
                            Row1.Height = new GridLength(rowSize + d);
                        },
                        _wasteExpanded ? 0 : ViewModel.WasteItems.Count * WasteList.RowHeight,
                        _wasteExpanded ? ViewModel.WasteItems.Count * WasteList.RowHeight: 0,
                        Easing.CubicIn)
                        .Commit(this, "waste", 16, 150, null, async (d, b) =>
                        {
                            // After the animation ends, the section header is scrolled to the top
                            // of the scroll view. Only then is the busy flag cleared, which lets
                            // taps through again.
                            await MainScrollView.ScrollToAsync(WasteGrid, ScrollToPosition.Start, false);
                            _animationBusy = false;
                        });
                    break;
                case 2:
                    // Same toggle-and-animate sequence as the waste case, using the chemicals
                    // list, row and items.
                    _chemicalsExpanded = !_chemicalsExpanded;
                    new Animation(
                        d =>
                        {
                            _animationBusy = true;
                            ChemicalsList.HeightRequest = d;
                            ChemicalsList.IsVisible = ChemicalsList.HeightRequest > 0;
                            Row2.Height = new GridLength(rowSize + d);
                        },
                        _chemicalsExpanded ? 0 : ViewModel.ChemicalsItems.Count * ChemicalsList.RowHeight,
                        _chemicalsExpanded ? ViewModel.ChemicalsItems.Count * ChemicalsList.RowHeight : 0,
                        Easing.CubicIn)
                        .Commit(this, "chemicals", 16, 150, null, async (d, b) =>
                        {
                            await MainScrollView.ScrollToAsync(ChemicalsGrid, ScrollToPosition.Start, false);
                            _animationBusy = false;
                        });
                    break;
                case 3:
                    // Same sequence for the pops section.
                    _popsExpanded = !_popsExpanded;
                    new Animation(
                        d =>
                        {
                            _animationBusy = true;
                            PopsList.HeightRequest = d;
                            PopsList.IsVisible = PopsList.HeightRequest > 0;
                            Row3.Height = new GridLength(rowSize + d);
                        },
                        _popsExpanded ? 0 : ViewModel.PopsItems.Count * PopsList.RowHeight,
                        _popsExpanded ? ViewModel.PopsItems.Count * PopsList.RowHeight : 0,
                        Easing.CubicIn)
                        .Commit(this, "pops", 16, 150, null, async (d, b) =>
                        {
                            await MainScrollView.ScrollToAsync(PopsGrid, ScrollToPosition.Start, false);
                            _animationBusy = false;
                        });
                    break;
                case 4:
                    // Same sequence for the safety section.
                    _safetyExpanded = !_safetyExpanded;
                     new Animation(
                        d =>
                        {
                            _animationBusy = true;
                            SafetyList.HeightRequest = d;
                            SafetyList.IsVisible = SafetyList.HeightRequest > 0;
                            Row4.Height = new GridLength(rowSize + d);
                        },
                        _safetyExpanded ? 0 : ViewModel.SafetyItems.Count * SafetyList.RowHeight,
                        _safetyExpanded ? ViewModel.SafetyItems.Count * SafetyList.RowHeight : 0,
                        Easing.CubicIn)
                        .Commit(this, "safety", 16, 150, null, async (d, b) =>
                        {
                            await MainScrollView.ScrollToAsync(SafetyGrid, ScrollToPosition.Start, false);
                            _animationBusy = false;
                        });
                    break;
            }
        }

        /// <summary>
        /// Collapses the first open section that is not currentRow and then returns. Because at
        /// most one section is open, this closes every section that needs closing.
        /// </summary>
        void CollapseOthers(double rowSize, int currentRow)
        {
            if (_wasteExpanded && currentRow != 1)
            {
                // The flag is cleared first, so the ternaries below always give start = full
                // height and end = 0.
                _wasteExpanded = false;
                new Animation(
                        d =>
                        {
                            _animationBusy = true;
                            WasteList.HeightRequest = d;
                            WasteList.IsVisible = WasteList.HeightRequest > 0;
                            Row1.Height = new GridLength(rowSize + d);
                        },
                        _wasteExpanded ? 0 : ViewModel.WasteItems.Count * WasteList.RowHeight,
                        _wasteExpanded ? ViewModel.WasteItems.Count * WasteList.RowHeight: 0,
                        Easing.CubicIn)
                    .Commit(this, "waste", 16, 150, null, (d, b) =>
                    {
                        // Collapsing does not scroll. Only the section being toggled in DrawRows
                        // is scrolled into view.
                        _animationBusy = false;
                    });
                return;
            }

            if (_chemicalsExpanded && currentRow != 2)
            {
                _chemicalsExpanded = false;
                new Animation(
                        d =>
                        {
                            _animationBusy = true;
                            ChemicalsList.HeightRequest = d;
                            ChemicalsList.IsVisible = ChemicalsList.HeightRequest > 0;
                            Row2.Height = new GridLength(rowSize + d);
                        },
                        _chemicalsExpanded ? 0 : ViewModel.ChemicalsItems.Count * ChemicalsList.RowHeight,
                        _chemicalsExpanded ? ViewModel.ChemicalsItems.Count * ChemicalsList.RowHeight : 0,
                        Easing.CubicIn)
                    .Commit(this, "chemicals", 16, 150, null, (d, b) =>
                    {
                        _animationBusy = false;
                    });
                return;
            }

            if (_popsExpanded && currentRow != 3)
            {
                _popsExpanded = false;
                new Animation(
                        d =>
                        {
                            _animationBusy = true;
                            PopsList.HeightRequest = d;
                            PopsList.IsVisible = PopsList.HeightRequest > 0;
                            Row3.Height = new GridLength(rowSize + d);
                        },
                        _popsExpanded ? 0 : ViewModel.PopsItems.Count * PopsList.RowHeight,
                        _popsExpanded ? ViewModel.PopsItems.Count * PopsList.RowHeight : 0,
                        Easing.CubicIn)
                    .Commit(this, "pops", 16, 150, null, (d, b) =>
                    {
                        _animationBusy = false;
                    });
                return;
            }

            // This is the last check, so it needs no early return.
            if (_safetyExpanded && currentRow != 4)
            {
                _safetyExpanded = false;
                new Animation(
                        d =>
                        {
                            _animationBusy = true;
                            SafetyList.HeightRequest = d;
                            SafetyList.IsVisible = SafetyList.HeightRequest > 0;
                            Row4.Height = new GridLength(rowSize + d);
                        },
                        _safetyExpanded ? 0 : ViewModel.SafetyItems.Count * SafetyList.RowHeight,
                        _safetyExpanded ? ViewModel.SafetyItems.Count * SafetyList.RowHeight : 0,
                        Easing.CubicIn)
                    .Commit(this, "safety", 16, 150, null, (d, b) =>
                    {
                        _animationBusy = false;
                    });
            }
        }
        
        /// <summary>
        /// Builds the same open or close animation as the inline ones above from parameters,
        /// without changing any expanded flag. The caller passes the state the section is moving
        /// to.
        /// </summary>
        Animation GetAnimation(bool expanded, int itemCount, ListView listView, RowDefinition row, double rowSize)
        {
            // For example, itemCount 3 with RowHeight 40 gives 120, so expanded true runs 0 to 120
            // and false runs 120 to 0.
            var heightRequest = itemCount * listView.RowHeight;
            var start = expanded ? 0 : heightRequest;
            var end = expanded ? heightRequest: 0;
            var animation = new Animation(
                d =>
                {
                    _animationBusy = true;
                    listView.HeightRequest = d;
                    listView.IsVisible = listView.HeightRequest > 0;
                    row.Height = new GridLength(rowSize + d);
                },
                start,
                end,
                Easing.CubicIn);

            return animation;
        }

        /// <summary>
        /// Maps each section label to its 1-based row number for DrawRows. The contacts label opens
        /// the contacts page instead.
        /// </summary>
        async void LabelOnTapped(object sender, EventArgs e)
        {
            // Drops taps while a section animation is in progress, so a row cannot be toggled
            // mid-animation.
            if (_animationBusy)
                return;
            
            // Only Label senders are handled. Any other sender is ignored.
            if (!(sender is Label label))
                return;

            if (label == WasteLabel)
            {
                DrawRows(1);
                return;
            }

            if (label == ChemicalsLabel)
            {
                DrawRows(2);
                return;
            }
            
            if (label == PopsLabel)
            {
                DrawRows(3);
                return;
            }
            
            if (label == SafetyLabel)
            {
                DrawRows(4);
                return;
            }
            
            // The handler is async void because it is an event handler. Only this navigation
            // branch awaits anything.
            if (label == ContactsLabel)
                await NavigationService.NavigateTo(typeof(ContactsView));
        }

        void OnItemSelected(object sender, SelectedItemChangedEventArgs e)
        {
            // This check also catches the null selection that arrives when the selection is
            // cleared below, so clearing it does not run any command.
            if (!(e.SelectedItem is ShortCut shortcut))
            {
                return;
            }
            
            ((ListView) sender).SelectedItem = null;
            // The selection was cleared just above so that tapping the same shortcut again raises
            // a fresh selection. A shortcut with no ActionCommand does nothing.
            shortcut.ActionCommand?.Execute(null);
        }
    }
}
