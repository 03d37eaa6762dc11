/*
 * Carries a flow's contents, documents and nested items for binding, with computed flags the view
 * can test. The Contents and Documents setters announce changes to the computed properties that
 * depend on them, since those have no setters of their own.
 */
using System.Collections.Generic;
using System.Linq;
using waste.chemicals.inspection.app.Models;

namespace waste.chemicals.inspection.app.ViewModels
{
    public class FlowViewModel : BaseViewModel
    {
        private IList<Content> _contents;
        private IList<Document> _documents;
        private IList<FlowItem> _items;

        public FlowViewModel()
        {
            Items = new List<FlowItem>();
        }

        public IList<Content> Contents
        {
            get => _contents;
            set
            {
                SetField(ref _contents, value);
                OnPropertyChanged(nameof(ContentIds));
                OnPropertyChanged(nameof(HasContentIds));
                OnPropertyChanged(nameof(HasContent));
            }
        }

        public IList<Document> Documents
        {
            get => _documents;
            set
            {
                SetField(ref _documents, value);
                OnPropertyChanged(nameof(HasDocuments));
            }
        }

        public IList<FlowItem> Items
        {
            get => _items;
            set => SetField(ref _items, value);
        }

        /// <summary>
        /// Header and ShortHeader are plain properties and raise no change notification.
        /// </summary>
        public string Header { get; set; }
        public string ShortHeader { get; set; }
        /// <summary>
        /// Drops entries with a null or empty Id; yields null when Contents is null, which makes
        /// HasContentIds false.
        /// </summary>
        public IList<string> ContentIds => Contents?.Where(c => !string.IsNullOrEmpty(c.Id)).Select(c => c.Id).ToList();
        public bool HasContentIds => ContentIds?.Count > 0;
        public bool HasContent => Contents?.Count > 0;
        public bool HasDocuments => Documents?.Count > 0;
    }
}
