using System.Collections.Generic;

namespace waste.chemicals.inspection.app.Models
{
    /// <summary>
    /// A hazard characteristic with its ADR label and, where it has them, its IMDG labels.
    /// </summary>
    public class CharacteristicItem
    {
        public string UnClass { get; set; }
        public string BaselCode { get; set; }
        public string Description { get; set; }
        public string Characteristic { get; set; }
        public IList<ImageItem> AdrImages { get; set; }
        public IList<ImageItem> ImdgImages { get; set; }
        public bool HasImdgImages => ImdgImages?.Count > 0;
    }
}
