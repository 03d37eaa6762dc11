/*
 * Loads the hazard characteristics XML on a background task and turns it into two bound lists.
 * Items holds one CharacteristicItem per entry, and Images flattens every label image across all
 * entries. Both lists are published together on the UI thread, and Initialize does nothing if a
 * load is running or has already finished.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using waste.chemicals.inspection.app.Models;
using waste.chemicals.inspection.app.Services;

namespace waste.chemicals.inspection.app.ViewModels
{
    public class CharacteristicsViewModel : BaseViewModel
    {
        private IList<CharacteristicItem> _items;
        private IList<ImageItem> _images;

        public void Initialize()
        {
            if (IsBusy || IsInitialized)
            {
                return;
            }

            Task.Run(() =>
            {
                OnUiThread(() => IsBusy = true);

                var characteristics = AppService.GetResourceData<Characteristics>(
                    "waste.chemicals.inspection.app.Data.Safety.Characteristics.xml");

                // Capacity matches the entry count because exactly one CharacteristicItem is added
                // per XML entry.
                var items = new List<CharacteristicItem>(characteristics.Item.Length);
                // One flat list of every label image, ADR first and then IMDG for each entry,
                // which the Symbols tab lists.
                var images = new List<ImageItem>();

                foreach (var c in characteristics.Item)
                {
                    // Every entry is assumed to have exactly one ADR image, since AdrImage is
                    // dereferenced without a null check; each image's description is the
                    // characteristic name rather than any text taken from the image.
                    var item = new CharacteristicItem
                    {
                        UnClass = c.UnClass,
                        BaselCode = c.BaselCode,
                        Description = c.Description.Trim(),
                        Characteristic = c.Name,
                        AdrImages = new List<ImageItem>(1) {new ImageItem {Source = c.AdrImage.Source, Description = c.Name}}
                    };
                    
                    images.AddRange(item.AdrImages);

                    // IMDG images are optional; when they are absent, ImdgImages is not assigned.
                    if (c.ImdgImage != null)
                    {
                        var imdgImages = new List<ImageItem>(c.ImdgImage.Length);
                        imdgImages.AddRange(c.ImdgImage.Select(image => new ImageItem {Source = image.Source, Description = c.Name}));

                        item.ImdgImages = imdgImages;

                        images.AddRange(imdgImages);
                    }

                    items.Add(item);
                }

                // Items, Images and the busy flag change in a single UI callback, so a view never
                // sees one list without the other.
                OnUiThread(() =>
                {
                    Items = items;
                    Images = images;
                    IsBusy = false;
                });

                IsInitialized = true;
            });
        }

        public IList<CharacteristicItem> Items
        {
            get => _items;
            set => SetField(ref _items, value);
        }

        public IList<ImageItem> Images
        {
            get => _images;
            set => SetField(ref _images, value);
        }
    }
}
