/*
 * Builds a navigable tree of flow content from an embedded XML resource named by a subclass. The
 * constructor loads the resource at once and fills Items with one FlowViewModel per category,
 * carrying only the headers, so tabs can render before any body exists. Initialize then walks the
 * categories on a background task and maps each one into its content list and its section tree.
 * Every assignment to a bound FlowViewModel is marshalled through OnUiThread, while the mapping
 * itself runs off the UI thread. The data nests three levels deep: categories hold sections, and
 * sections hold items; items do not nest further.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using waste.chemicals.inspection.app.Models;
using waste.chemicals.inspection.app.Services;
using Xamarin.Forms;

namespace waste.chemicals.inspection.app.ViewModels
{
    public abstract class BaseDataFlowViewModel : BaseViewModel
    {
        /// <summary>
        /// Parsed resource kept from the constructor so Initialize can reuse it without reading the
        /// XML again.
        /// </summary>
        private DataFlow _dataFlow;

        /// <summary>
        /// Items must exist before BeforeInitialize runs, because that method appends to it.
        /// </summary>
        protected BaseDataFlowViewModel()
        {
            Items = new ObservableCollection<FlowViewModel>();
            // GetResource is virtual and is called here, before the subclass constructor body
            // runs, so an override must return its value without relying on fields the subclass
            // sets in its own constructor.
            BeforeInitialize();
        }

        private void BeforeInitialize()
        {
            _dataFlow = AppService.GetResourceData<DataFlow>(GetResource());

            // Headers are set here but contents and sections are left empty until Initialize runs;
            // the category order fixes the index that Initialize uses to find each FlowViewModel.
            foreach (var c in _dataFlow.Category)
            {
                var flow = new FlowViewModel
                {
                    Header = c.Title,
                    ShortHeader = c.ShortTitle
                };
                Items.Add(flow);
            }
        }

        /// <summary>
        /// The base returns null, so any subclass that is used must override this with a resource
        /// name.
        /// </summary>
        protected virtual string GetResource() => null;

        public void Initialize()
        {
            // Guards against a repeat run once the tree is built.
            if (IsBusy || IsInitialized)
            {
                return;
            }

            Task.Run(() =>
            {
                for (var i = 0; i < _dataFlow.Category.Length; i++)
                {
                    // Copies the loop counter because every lambda passed to OnUiThread may run
                    // after the loop has moved on; without the copy the lambdas would all share
                    // one counter and could write to the wrong category or past the end of Items.
                    var categoryIndex = i;

                    // Marks only this category busy, so each tab can show its own loading state
                    // while the others are still pending.
                    OnUiThread(() => Items[categoryIndex].IsBusy = true);

                    var categoryContents = new List<Content>();

                    // A category with no Content element keeps an empty list rather than null.
                    if (_dataFlow.Category[categoryIndex].Content != null)
                    {
                        foreach (var d in _dataFlow.Category[categoryIndex].Content)
                        {
                            var images = new List<ImageItem>();

                            if (d.Image != null)
                            {
                                // Each source image becomes an ImageItem that keeps its source and
                                // description; the same mapping is repeated for section and item
                                // contents below.
                                images.AddRange(d.Image.Select(image => new ImageItem {Source = image.Source, Description = image.Description }));
                            }

                            var content = new Content
                            {
                                Id = d.Id,
                                Body = d.Body,
                                FormFlow = d.FormFlow,
                                Images = images
                            };
                            
                            categoryContents.Add(content);
                        }
                    }

                    OnUiThread(() => Items[categoryIndex].Contents = categoryContents);

                    // When there are no sections, the category's Items property is not assigned at
                    // all.
                    if (_dataFlow.Category[categoryIndex].Section != null)
                    {
                        var sections = new List<FlowItem>();

                        foreach (var s in _dataFlow.Category[categoryIndex].Section)
                        {
                            var documents = new List<Document>();

                            if (s.Doc != null)
                            {
                                documents.AddRange(s.Doc.Select(doc => new Document
                                {
                                    Id = doc.Id, 
                                    Type = doc.Type, 
                                    Title = doc.Title
                                }));
                            }

                            var sectionContents = new List<Content>();

                            if (s.Content != null)
                            {
                                foreach (var c in s.Content)
                                {
                                    var images = new List<ImageItem>();

                                    if (c.Image != null)
                                    {
                                        images.AddRange(c.Image.Select(image => new ImageItem {Source = image.Source, Description = image.Description }));
                                    }

                                    var content = new Content
                                    {
                                        Id = c.Id,
                                        Body = c.Body,
                                        FormFlow = c.FormFlow,
                                        Images = images
                                    };
                                    
                                    sectionContents.Add(content);
                                }
                            }

                            // A section becomes a FlowItem holding its own contents and documents;
                            // its child items are added to sectionFlowItem.Items below, which
                            // relies on FlowItem creating that collection itself.
                            var sectionFlowItem = new FlowItem
                            {
                                Header = s.Title,
                                Contents = sectionContents,
                                Documents = documents
                            };

                            if (s.Item != null)
                            {
                                foreach (var item in s.Item)
                                {
                                    var documentItems = new List<Document>();

                                    if (item.Doc != null)
                                    {
                                        documentItems.AddRange(item.Doc.Select(doc => new Document
                                        {
                                            Id = doc.Id, 
                                            Type = doc.Type, 
                                            Title = doc.Title
                                        }));
                                    }

                                    var itemContents = new List<Content>();

                                    if (item.Content != null)
                                    {
                                        foreach (var c in item.Content)
                                        {
                                            var images = new List<ImageItem>();

                                            if (c.Image != null)
                                            {
                                                images.AddRange(c.Image.Select(image => new ImageItem {Source = image.Source, Description = image.Description }));
                                            }

                                            var content = new Content
                                            {
                                                Id = c.Id,
                                                Body = c.Body,
                                                FormFlow = c.FormFlow,
                                                Images = images
                                            };
                                            
                                            itemContents.Add(content);
                                        }
                                    }

                                    // Leaf items have the same shape as sections but carry no
                                    // child items of their own.
                                    var flowItem = new FlowItem
                                    {
                                        Header = item.Title,
                                        Contents = itemContents,
                                        Documents = documentItems
                                    };

                                    sectionFlowItem.Items.Add(flowItem);
                                }
                            }

                            sections.Add(sectionFlowItem);
                        }

                        // The whole section list is published in one assignment, so the UI sees
                        // either no sections or the full set.
                        OnUiThread(() => Items[categoryIndex].Items = sections);
                    }

                    // Cleared even when the category had no sections, so a category never stays
                    // marked busy.
                    OnUiThread(() => Items[categoryIndex].IsBusy = false);
                }

                // Set on the background thread only after every category is processed.
                IsInitialized = true;
            });
        }

        public ObservableCollection<FlowViewModel> Items { get; set; }
        /// <summary>
        /// Set by subclasses in their constructors; the base never assigns it.
        /// </summary>
        public Color AccentColor { get; set; }
    }
}
