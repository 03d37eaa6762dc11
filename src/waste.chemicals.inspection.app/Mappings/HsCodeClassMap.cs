/*
 * Tells CsvHelper how to fill an HsCodeItem from one CSV row, taking six columns by position and
 * trimming each value.
 */
using CsvHelper.Configuration;
using waste.chemicals.inspection.app.Models;

namespace waste.chemicals.inspection.app.Mappings
{
    sealed class HsCodeClassMap : ClassMap<HsCodeItem>
    {
        public HsCodeClassMap()
        {
            // Columns are read by index 0 to 5, not by header name, so the file's column order
            // must match this order.
            Map(m => m.Name).ConvertUsing(row => row.GetField(0).Trim());
            Map(m => m.CasNumbers).ConvertUsing(row => row.GetField(1).Trim());
            Map(m => m.HsCodePure).ConvertUsing(row => row.GetField(2).Trim());
            Map(m => m.HsCode).ConvertUsing(row => row.GetField(3).Trim());
            Map(m => m.FootNote).ConvertUsing(row => row.GetField(4).Trim());
            Map(m => m.AdditionalInformation).ConvertUsing(row => row.GetField(5).Trim());
        }
    }
}
