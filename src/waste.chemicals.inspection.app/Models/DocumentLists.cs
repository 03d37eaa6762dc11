using System.Xml.Serialization;

namespace waste.chemicals.inspection.app.Models
{
    /// <summary>
    /// Root of Data/Documents/Documents.xml: one category per tab of the documents page.
    /// </summary>
    [XmlRoot("Documents")]
    public class DocumentLists
    {
        [XmlElement("Category")] public DocumentCategory[] Category { get; set; }
    }

    public class DocumentCategory
    {
        [XmlAttribute] public string Title { get; set; }
        [XmlElement("Doc")] public Doc[] Doc { get; set; }
    }
}
