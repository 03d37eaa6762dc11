using CsvHelper.Configuration;
using waste.chemicals.inspection.app.Models;

namespace waste.chemicals.inspection.app.Mappings
{
    /// <summary>
    /// Maps each row of the chemicals list by column position: name, CAS numbers and the three
    /// category marks.
    /// </summary>
    sealed class ChemicalClassMap : ClassMap<ChemicalItem>
    {
        public ChemicalClassMap()
        {
            Map(m => m.Name).Index(0);
            Map(m => m.CasNumbers).Index(1);
            // As in PopsListClassMap, a mark is true whenever its cell holds any text; an empty
            // cell gives false.
            Map(m => m.IsPesticide).ConvertUsing(row => !string.IsNullOrEmpty(row.GetField(2)));
            Map(m => m.IsIndustrial).ConvertUsing(row => !string.IsNullOrEmpty(row.GetField(3)));
            Map(m => m.IsSeverelyHazardousPesticideFormulation).ConvertUsing(row => !string.IsNullOrEmpty(row.GetField(4)));
        }
    }
}
