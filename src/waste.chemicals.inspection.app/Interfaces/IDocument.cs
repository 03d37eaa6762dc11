/*
 * Contract for opening a document identified by id and type strings.
 */
namespace waste.chemicals.inspection.app.Interfaces
{
    public interface IDocument
    {
        void Open(string id, string type);
    }
}
