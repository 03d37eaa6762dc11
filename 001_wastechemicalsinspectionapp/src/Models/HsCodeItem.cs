namespace waste.chemicals.inspection.app.Models
{
    public class HsCodeItem
    {
        public string Name { get; set; }
        public string CasNumbers { get; set; }
        public string HsCodePure { get; set; }
        public string HsCode { get; set; }
        public string FootNote { get; set; }
        public string AdditionalInformation { get; set; }
    }
}
