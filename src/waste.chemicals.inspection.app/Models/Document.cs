namespace waste.chemicals.inspection.app.Models
{
    /// <summary>
    /// A document shown in a list; Id is the PDF file name the platform opens.
    /// </summary>
    public class Document
    {
        public string Id { get; set; }
        public string Type { get; set; }
        public string Title { get; set; }
    }
}
