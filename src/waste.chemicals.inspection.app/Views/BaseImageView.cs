/*
 * Gives image pages a content page base typed to ImageViewModel.
 */
using waste.chemicals.inspection.app.Controls;
using waste.chemicals.inspection.app.ViewModels;

namespace waste.chemicals.inspection.app.Views
{ 
    public class BaseImageView : GenericContentPage<ImageViewModel>
    {
    }
}
