/*
 * Image reference read from two XML attributes: its source and description.
 */
using System.Xml.Serialization;

namespace waste.chemicals.inspection.app.Models
{
    public class ImageItem
    {
        [XmlAttribute] public string Source { get; set; }
        [XmlAttribute] public string Description { get; set; }
    }
}
