/*
 * Contact details of one country. The constructor builds the mail and website commands, which read
 * the properties only when they run, so values set after construction are used.
 */
using System;
using System.Windows.Input;
using Xamarin.Forms;

namespace waste.chemicals.inspection.app.Models
{
    /// <summary>
    /// A contact of a country: competent authority (IsEa) or customs (IsCustoms).
    /// </summary>
    public class Contact
    {
        public Contact()
        {
            // Email is read when the command runs, not when it is built.
            MailCommand = new Command(() => Device.OpenUri(new Uri("mailto:" + Email)));
            MailExtraCommand = new Command(() => Device.OpenUri(new Uri("mailto:" + EmailExtra)));
            WebsiteCommand = new Command(() => Device.OpenUri(new Uri(Website.StartsWith("http") ? Website : "http://" + Website)));
        }

        public string Country { get; set; }
        public string Name { get; set; }
        public string Email { get; set; }
        public string EmailExtra { get; set; }
        public string Organization { get; set; }
        public string Website { get; set; }
        public bool IsEa { get; set; }
        public bool IsCustoms { get; set; }
        /// <summary>
        /// Null, empty and whitespace-only values all count as absent, so the view hides that part.
        /// </summary>
        public bool HasOrganization => !string.IsNullOrWhiteSpace(Organization);
        public bool HasEmail => !string.IsNullOrWhiteSpace(Email);
        public bool HasEmailExtra => !string.IsNullOrWhiteSpace(EmailExtra);
        public bool HasWebsite => !string.IsNullOrWhiteSpace(Website);
        public ICommand MailCommand { get; }
        public ICommand MailExtraCommand { get; }
        public ICommand WebsiteCommand { get; }
    }
}
