/*
 * Two selection modes; None, being first, is the zero default.
 */
namespace waste.chemicals.inspection.app.Enums
{
    public enum SelectionMode
    {
        None,
        Single,
    }
}
