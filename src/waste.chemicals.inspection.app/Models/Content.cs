/*
 * Guidance content as the view binds it: body text, an optional question flow and images, with
 * presence flags.
 */
using System.Collections.Generic;

namespace waste.chemicals.inspection.app.Models
{
    public class Content
    {
        public string Id { get; set; }
        public string Body { get; set; }
        public FormFlow FormFlow { get; set; }
        public IList<ImageItem> Images { get; set; }
        /// <summary>
        /// False both for a null list and an empty one.
        /// </summary>
        public bool HasImages => Images?.Count > 0;
        public bool HasFormFlow => FormFlow != null;
    }
}
