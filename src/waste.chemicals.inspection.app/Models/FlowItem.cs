/*
 * A guidance section or item bound to an Accordion section. Its IsExpanded is set through the base
 * SetField when the section opens or closes. Items starts as an empty list, so nested entries can
 * be added without a null check.
 */
using System.Collections.Generic;
using System.Linq;
using waste.chemicals.inspection.app.Interfaces;
using waste.chemicals.inspection.app.ViewModels;

namespace waste.chemicals.inspection.app.Models
{
    /// <summary>
    /// A section or item of a guidance category, opened and closed in an accordion.
    /// </summary>
    public class FlowItem : BaseViewModel, IExpandable
    {
        private bool _isExpanded;

        public FlowItem()
        {
            Items = new List<FlowItem>();
        }

        public string Header { get; set; }
        public IList<Content> Contents { get; set; }
        public IList<Document> Documents { get; set; }
        public IList<FlowItem> Items { get; set; }
        /// <summary>
        /// Built again on each read, skipping contents with a null or empty Id. Ids "a", "" and
        /// null give ["a"]. A null Contents gives null, and HasContentIds is then false.
        /// </summary>
        public IList<string> ContentIds => Contents?.Where(c => !string.IsNullOrEmpty(c.Id)).Select(c => c.Id).ToList();
        public bool HasContentIds => ContentIds?.Count > 0;
        public bool HasContent => Contents?.Count > 0;
        public bool HasDocuments => Documents?.Count > 0;

        public bool IsExpanded
        {
            get => _isExpanded;
            set => SetField(ref _isExpanded, value);
        }
    }
}
