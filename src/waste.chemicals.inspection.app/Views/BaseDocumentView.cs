/*
 * Declares a tabbed page typed to the document view model.
 */
using waste.chemicals.inspection.app.Controls;
using waste.chemicals.inspection.app.ViewModels;

namespace waste.chemicals.inspection.app.Views
{
    public class BaseDocumentView : GenericTabbedPage<DocumentViewModel>
    {
    }
}
