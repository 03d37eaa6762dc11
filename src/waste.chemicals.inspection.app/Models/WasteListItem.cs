namespace waste.chemicals.inspection.app.Models
{
    public class WasteListItem
    {
        public string WasteCode { get; set; }
        public string CustomCodes { get; set; }
        public string Description { get; set; }
        public string FootNote { get; set; }
        public string Source { get; set; }
        // Shown as the HS codes are: one value per line, "-" for an empty cell.
        public string CustomCodesAsString => HsCodeItem.AsString(CustomCodes);
        public string FootNoteAsString => HsCodeItem.AsString(FootNote);
    }
}
