using System.Linq;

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
        public string HsCodesAsString => AsString(HsCode);
        public string HsCodePureAsString => AsString(HsCodePure);
        public string CasNumbersAsString => AsString(CasNumbers);
        public string FootNoteAsString => AsString(FootNote);
        public string AdditionalInformationAsString => AsString(AdditionalInformation);

        /// <summary>
        /// A cell may hold several values separated by ";": they are shown one per line. An empty
        /// cell shows "-", so a detail heading never stands alone.
        /// </summary>
        internal static string AsString(string value) =>
            string.IsNullOrEmpty(value) ? "-" : string.Join("\n", value.Split(';').Select(v => v.Trim()));
    }
}
