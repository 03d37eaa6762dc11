/*
 * XML shape of the guidance data. Categories hold sections, and sections hold items. Content
 * appears at each of these levels. A FormFlow holds questions whose options carry their own text,
 * value, link and documents.
 */
using System.Xml.Serialization;

namespace waste.chemicals.inspection.app.Models
{
    /// <summary>
    /// Root of the guidance XML (Data/Content/*.xml): categories, their sections and items.
    /// </summary>
    public class DataFlow
    {
        /// <summary>
        /// Repeated Category elements sit directly under the root, with no wrapper.
        /// </summary>
        [XmlElement("Category")] public DataFlowCategory[] Category { get; set; }
    }

    public class DataFlowCategory
    {
        [XmlAttribute] public string Title { get; set; }
        [XmlAttribute] public string ShortTitle { get; set; }
        [XmlElement("Content")] public DataFlowContent[] Content { get; set; }
        /// <summary>
        /// Content and Section elements are listed side by side under a category.
        /// </summary>
        [XmlElement("Section")] public DataFlowSection[] Section { get; set; }
    }

    public class DataFlowSection
    {
        [XmlAttribute] public string Title { get; set; }
        [XmlElement("Doc")] public Doc[] Doc { get; set; }
        [XmlElement("Content")] public DataFlowContent[] Content { get; set; }
        [XmlElement("Item")] public DataFlowItem[] Item { get; set; }
    }

    public class DataFlowItem
    {
        [XmlAttribute] public string Title { get; set; }
        [XmlElement("Doc")] public Doc[] Doc { get; set; }
        [XmlElement("Content")] public DataFlowContent[] Content { get; set; }
    }

    public class DataFlowContent
    {
        [XmlAttribute] public string Id { get; set; }
        /// <summary>
        /// Body and FormFlow are child elements, not attributes.
        /// </summary>
        public string Body { get; set; }
        public FormFlow FormFlow { get; set; }
        [XmlElement("Image")] public ImageItem[] Image { get; set; }
    }

    public class Doc
    {
        [XmlAttribute] public string Id { get; set; }
        [XmlAttribute] public string Type { get; set; }
        [XmlAttribute] public string Title { get; set; }
    }

    public class FormFlow
    {
        [XmlAttribute] public string Title { get; set; }
        [XmlElement("Question")] public Question[] Question { get; set; }
    }

    public class Question
    {
        /// <summary>
        /// Integer attributes: if one is missing it stays 0, and a non-numeric value makes
        /// deserialization throw.
        /// </summary>
        [XmlAttribute] public int Id { get; set; }
        [XmlAttribute] public string Text { get; set; }
        [XmlElement("Option")] public Option[] Option { get; set; }
    }

    public class Option
    {
        [XmlAttribute] public string Text { get; set; }
        /// <summary>
        /// When the attribute is missing, IsAnswer stays false.
        /// </summary>
        [XmlAttribute] public bool IsAnswer { get; set; }
        [XmlAttribute] public int Next { get; set; }
        public string Value { get; set; }
        [XmlAttribute] public string Link { get; set; }
        /// <summary>
        /// Without XmlArray, these Doc elements sit inside a wrapper element named Documents,
        /// unlike the unwrapped Doc elements elsewhere.
        /// </summary>
        [XmlArrayItem("Doc")] public Doc[] Documents { get; set; }
        /// <summary>
        /// False both when the Documents element is missing and when it holds no Doc.
        /// </summary>
        [XmlIgnore] public bool HasDocuments => Documents?.Length > 0;
    }
}
