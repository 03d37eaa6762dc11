using System;

namespace waste.chemicals.inspection.app.Models
{
    public class MenuItem
    {
        public string Title { get; set; }
        public string IconName { get; set; }
        /// <summary>
        /// The page the entry opens; null for an entry whose page is not there yet.
        /// </summary>
        public Type TargetType { get; set; }
        public bool IsSeperator { get; set; }
        public bool IsSubMenuItem { get; set; }
    }
}
