/*
 * Fills a fixed Images collection once from a supplied list and tracks which image is selected.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using waste.chemicals.inspection.app.Models;

namespace waste.chemicals.inspection.app.ViewModels
{
    public class ImageViewModel : BaseViewModel
    {
        private ImageItem _selectedItem;

        public ImageViewModel()
        {
            Images = new ObservableCollection<ImageItem>();
        }

        public void Initialize(IList<ImageItem> imageItems)
        {
            // A null list returns without setting IsInitialized, so a later call with real images
            // can still fill the collection; after a successful fill, further lists are ignored.
            if (imageItems == null)
            {
                return;
            }

            if (IsInitialized)
            {
                return;
            }

            Images.Clear();
            foreach (var imageItem in imageItems)
            {
                Images.Add(imageItem);
            }
            IsInitialized = true;
        }

        public ObservableCollection<ImageItem> Images { get; }

        public ImageItem SelectedItem
        {
            get => _selectedItem;
            set => SetField(ref _selectedItem, value);
        }
    }
}
