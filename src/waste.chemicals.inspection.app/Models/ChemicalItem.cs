namespace waste.chemicals.inspection.app.Models
{
    /// <summary>
    /// A chemical of the chemicals list and the categories it is listed under.
    /// </summary>
    public class ChemicalItem
    {
        public string Name { get; set; }
        public string CasNumbers { get; set; }
        public bool IsPesticide { get; set; }
        public bool IsIndustrial { get; set; }
        public bool IsSeverelyHazardousPesticideFormulation { get; set; }
    }
}
