using System.Xml.Serialization;
using waste.chemicals.inspection.app.Interfaces;
using waste.chemicals.inspection.app.ViewModels;

namespace waste.chemicals.inspection.app.Models
{
    /// <summary>
    /// One waste list of Data/Waste/waste_lists.xml: its entries are in the CSV named by File, and
    /// its header text opens and closes in the list page's accordion.
    /// </summary>
    public class WasteList : BaseViewModel, IExpandable
    {
        private bool _isExpanded;

        [XmlAttribute] public string Id { get; set; }
        [XmlAttribute] public string File { get; set; }
        public string Text { get; set; }
        public bool HasText => !string.IsNullOrEmpty(Text);

        public bool IsExpanded
        {
            get => _isExpanded;
            set => SetField(ref _isExpanded, value);
        }
    }
}
