using System.Linq;

namespace waste.chemicals.inspection.app.Models
{
    public class WasteListItem
    {
        public string WasteCode { get; set; }
        public string CustomCodes { get; set; }
        public string Description { get; set; }
        public string FootNote { get; set; }
        public string Source { get; set; }
        public string CustomCodesAsString => AsString(CustomCodes);
        public string FootNoteAsString => AsString(FootNote);

        /// <summary>
        /// A cell may hold several values separated by ";": they are shown one per line, as the
        /// HS codes are. An empty cell shows "-", so a detail heading never stands alone.
        /// </summary>
        private static string AsString(string value) =>
            string.IsNullOrEmpty(value) ? "-" : string.Join("\n", value.Split(';').Select(v => v.Trim()));
    }
}
