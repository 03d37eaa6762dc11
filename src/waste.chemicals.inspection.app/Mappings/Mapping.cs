/*
 * Tells CsvHelper how to fill each model from CSV columns by position, not by header name. The
 * waste and treatment maps read their fields in order. The POPs map turns columns 1 to 3 into
 * flags. The two contact maps read different column layouts into the same Contact type.
 */
using CsvHelper.Configuration;
using System;
using waste.chemicals.inspection.app.Models;

namespace waste.chemicals.inspection.app.Mappings
{
    public sealed class WasteClassMap : ClassMap<WasteListItem>
    {
        public WasteClassMap()
        {

            Map(m => m.WasteCode).Index(0);
            Map(m => m.CustomCodes).Index(1);
            Map(m => m.Description).Index(2);
            Map(m => m.FootNote).Index(3);
            Map(m => m.Source).Index(4);
        }
    }

    public sealed class TreatmentClassMap : ClassMap<TreatmentItem>
    {
        public TreatmentClassMap()
        {

            Map(m => m.Code).Index(0);
            Map(m => m.TreatmentOperation).Index(1);
        }
    }

    sealed class PopsListClassMap : ClassMap<PopsListItem>
    {
        public PopsListClassMap()
        {
            Map(m => m.Name).Index(0);
            // Any non-empty cell, such as "x", gives true, and an empty cell gives false.
            Map(m => m.IsPesticide).ConvertUsing(row => !string.IsNullOrEmpty(row.GetField(1)));
            Map(m => m.IsIndustrialChemical).ConvertUsing(row => !string.IsNullOrEmpty(row.GetField(2)));
            Map(m => m.IsUnintentionalProduction).ConvertUsing(row => !string.IsNullOrEmpty(row.GetField(3)));
            Map(m => m.Annex).Index(4);
        }
    }

    sealed class OecdEftaClassMap : ClassMap<CountryItem>
    {
        public OecdEftaClassMap()
        {
            Map(m => m.Name).Index(0);
            Map(m => m.EftaCountry).Index(1);
            Map(m => m.OecdCountry).Index(2);
        }
    }

    /// <summary>
    /// Reads six columns: country, name, two email fields, organization and website.
    /// </summary>
    sealed class RenClassMap : ClassMap<Contact>
    {
        public RenClassMap()
        {
            Map(m => m.Country).Index(0);
            Map(m => m.Name).Index(1);
            // Surrounding whitespace is trimmed, and a null field stays null.
            Map(m => m.Email).ConvertUsing(row => row.GetField(2)?.Trim());
            Map(m => m.EmailExtra).ConvertUsing(row => row.GetField(3)?.Trim());
            Map(m => m.Organization).Index(4);
            Map(m => m.Website).ConvertUsing(row => row.GetField(5)?.Trim());
        }
    }

    /// <summary>
    /// Has no extra email column. The name spans columns 1 and 2, so the email is read from column
    /// 3.
    /// </summary>
    sealed class ImpelClassMap : ClassMap<Contact>
    {
        public ImpelClassMap()
        {
            Map(m => m.Country).Index(0);
            // Joins two columns with a space, so "A" and "B" give "A B". An empty column leaves a
            // leading or trailing space.
            Map(m => m.Name).ConvertUsing(row => $"{row.GetField(1)} {row.GetField(2)}");
            Map(m => m.Email).ConvertUsing(row => row.GetField(3)?.Trim());
            Map(m => m.Organization).Index(4);
            Map(m => m.Website).ConvertUsing(row => row.GetField(5)?.Trim());
        }
    }
}
