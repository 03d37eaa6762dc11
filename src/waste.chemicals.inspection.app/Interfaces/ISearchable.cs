/*
 * Groups a search bar's visibility flag, its query text, and a get-only command.
 */
using System.Windows.Input;

namespace waste.chemicals.inspection.app.Interfaces {

    public interface ISearchable {
        bool IsSearchBarVisible { get; set; }
        string Query { get; set; }
        ICommand SearchCommand { get; }
    }
}
