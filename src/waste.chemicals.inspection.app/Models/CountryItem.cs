namespace waste.chemicals.inspection.app.Models
{
    /// <summary>
    /// A country and the lists it belongs to; a non-empty EftaCountry or OecdCountry cell means
    /// it is on that list.
    /// </summary>
    public class CountryItem
    {
        public string Name { get; set; }
        public string EftaCountry { get; set; }
        public string OecdCountry { get; set; }
    }
}
