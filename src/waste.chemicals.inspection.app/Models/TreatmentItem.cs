/*
 * A treatment operation paired with its code.
 */
namespace waste.chemicals.inspection.app.Models
{
    public class TreatmentItem
    {
        public string Code { get; set; }
        public string TreatmentOperation { get; set; }
    }
}
