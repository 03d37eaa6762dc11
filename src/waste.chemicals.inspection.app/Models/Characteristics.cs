/*
 * XML shape of the characteristics data: repeated Item elements with UnClass, BaselCode and Name
 * attributes, a Description child, one AdrImage and repeated ImdgImage elements.
 */
using System.Xml.Serialization;

namespace waste.chemicals.inspection.app.Models
{
    /// <summary>
    /// Root of Data/Safety/Characteristics.xml: the hazard characteristics and their labels.
    /// </summary>
    public class Characteristics
    {
        /// <summary>
        /// The Item elements sit directly under the root, with no wrapper element.
        /// </summary>
        [XmlElement("Item")] public CharacteristicsItem[] Item { get; set; }
    }

    public class CharacteristicsItem
    {
        [XmlAttribute] public string UnClass { get; set; }
        [XmlAttribute] public string BaselCode { get; set; }
        [XmlAttribute] public string Name { get; set; }
        public string Description { get; set; }
        public ImageItem AdrImage { get; set; }
        [XmlElement("ImdgImage")] public ImageItem[] ImdgImage { get; set; }
    }
}
