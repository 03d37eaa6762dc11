/*
 * A waste stream's Title is an XML attribute. Description and Note are child elements, and Image
 * and the three code kinds are repeated elements. The Has flags decide which parts are shown, the
 * AsString properties give the codes one per line, and IsExpanded follows the accordion section.
 */
using System.Collections.Generic;
using System.Xml.Serialization;
using waste.chemicals.inspection.app.Interfaces;
using waste.chemicals.inspection.app.ViewModels;

namespace waste.chemicals.inspection.app.Models
{
    /// <summary>
    /// One stream of Data/Waste/waste_stream_library.xml; a part it lacks is hidden on the page.
    /// </summary>
    public class WasteStreamItem : BaseViewModel, IExpandable
    {
        private bool _isExpanded;

        [XmlAttribute] public string Title { get; set; }
        public string Description { get; set; }
        /// <summary>
        /// Unlike the code arrays, the images are read into a List of source strings.
        /// </summary>
        [XmlElement("Image")] public List<string> ImageSources { get; set; }
        [XmlElement("BaselCode")] public string[] BaselCodes { get; set; }
        [XmlElement("OecdCode")] public string[] OecdCodes { get; set; }
        [XmlElement("EuropeanWasteCode")] public string[] EuropeanWasteCodes { get; set; }
        public string Note { get; set; }

        /// <summary>
        /// Null and empty text both count as missing.
        /// </summary>
        public bool HasDescription => !string.IsNullOrEmpty(Description);
        public bool HasBaselCodes => BaselCodes?.Length > 0;
        public bool HasOecdCodes => OecdCodes?.Length > 0;
        public bool HasEuropeanWasteCodes => EuropeanWasteCodes?.Length > 0;
        public bool HasNote => !string.IsNullOrEmpty(Note);

        /// <summary>
        /// Null when there are no codes. Two codes give two lines joined by "\n".
        /// </summary>
        public string BaselCodesAsString => Join(BaselCodes);
        public string OecdCodesAsString => Join(OecdCodes);
        public string EuropeanWasteCodesAsString => Join(EuropeanWasteCodes);

        /// <summary>
        /// Set when the stream's accordion section opens or closes.
        /// </summary>
        public bool IsExpanded
        {
            get => _isExpanded;
            set => SetField(ref _isExpanded, value);
        }

        /// <summary>
        /// One code per line, as the other lists show several codes.
        /// </summary>
        private static string Join(string[] codes) => codes == null ? null : string.Join("\n", codes);
    }
}
