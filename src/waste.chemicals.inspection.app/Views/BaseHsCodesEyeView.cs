/*
 * Declares a partial page class typed to HsCodeEyeViewModel through GenericContentPage, with
 * nothing of its own but an empty constructor.
 */
using Xamarin.Forms;
using waste.chemicals.inspection.app.Controls;
using waste.chemicals.inspection.app.Helpers;
using waste.chemicals.inspection.app.Interfaces;
using waste.chemicals.inspection.app.Models;
using waste.chemicals.inspection.app.Services;
using waste.chemicals.inspection.app.ViewModels;
using Xamarin.Essentials;

namespace waste.chemicals.inspection.app.Views
{
	public partial class BaseHsCodesEyeView : GenericContentPage<HsCodeEyeViewModel>
    {		
		/// <summary>
		/// Does no setup itself; the base class constructor runs first and does any construction
		/// work.
		/// </summary>
		public BaseHsCodesEyeView()
        {
        }
    }
}
