/*
 * Two contact kinds; Ea, being first, is the zero default.
 */
namespace waste.chemicals.inspection.app.Enums
{
    public enum ContactType
    {
        Ea,
        Customs
    }
}
