/*
 * Supplies data for an about screen: the app version, read once from Xamarin.Essentials AppInfo at
 * construction, plus fixed HTML paragraphs that each wrap one hyperlink.
 */
using System;
using Xamarin.Essentials;

namespace waste.chemicals.inspection.app.ViewModels
{
    public class AboutViewModel : BaseViewModel
    {
        public AboutViewModel()
        {
            // Read only here, so the value stays fixed for this instance unless the setter is
            // called.
            Version = AppInfo.VersionString;
        }
        /// <summary>
        /// Settable, though only the constructor assigns it.
        /// </summary>
        public string Version { get; set; }
        /// <summary>
        /// Each of these expression-bodied properties returns a constant HTML string, so the
        /// binding view must render HTML for the links to work.
        /// </summary>
        public string BelraVelWebsite=> "<p><a href='http://www.belravel.org'>www.belravel.org</a></p>";
        public string ToolkitWebsite => "<p><a href='http://www.norretix.eu/training-modules-introduction'>Link to toolkit</a></p>";
        public string ContentDeveloper => "<p>Content developer: <a href='http://www.misavio.com'>Misavio Unipessoal Lda.</a></p>";
        public string Developer => "<p>Developer: <a href='https://www.teltatia.com'>TeltaTia</a></p>";
        public string Design => "<p>Design: <a href='http://www.prilezo.no/'>GRID-Garberio</a></p>";
        public string GridWebsite => "<p><a href='http://www.prilezo.no/'>www.prilezo.no</a></p>";
    }
}
