/*
 * One entry of a chemicals list: its name, three category flags and its annex.
 */
namespace waste.chemicals.inspection.app.Models
{
    public class PopsListItem
    {
        public string Name { get; set; }
        public bool IsPesticide { get; set; }
        public bool IsIndustrialChemical { get; set; }
        public bool IsUnintentionalProduction { get; set; }
        public string Annex { get; set; }
    }
}
