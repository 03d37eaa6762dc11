/*
 * Groups the contacts for one country into EA and customs lists, and tracks whether the row is
 * expanded.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using waste.chemicals.inspection.app.Enums;
using waste.chemicals.inspection.app.Interfaces;
using waste.chemicals.inspection.app.Models;

namespace waste.chemicals.inspection.app.ViewModels
{
    public class ContactItemViewModel : BaseViewModel, IExpandable
    {
        public ContactItemViewModel()
        {
            EaContacts = new List<Contact>();
            CustomsContacts = new List<Contact>();
        }

        /// <summary>
        /// The type decides which list receives the contact; any value other than Ea or Customs
        /// throws ArgumentOutOfRangeException.
        /// </summary>
        public void Load(Contact contact, ContactType type)
        {
            switch (type)
            {
                case ContactType.Ea:
                    EaContacts.Add(contact);
                    break;
                case ContactType.Customs:
                    CustomsContacts.Add(contact);
                    break;
                default:
                    throw new ArgumentOutOfRangeException(nameof(type), type, null);
            }
        }

        public string Country { get; set; }

        public IList<Contact> EaContacts { get; }
        public IList<Contact> CustomsContacts { get; }

        /// <summary>
        /// Computed on each read and never raised as a change, so bindings read it when the item is
        /// bound rather than after later Load calls.
        /// </summary>
        public bool HasCustoms
        {
            get => CustomsContacts.Any();
        }

        public bool HasEa
        {
            get => EaContacts.Any();
        }

        private bool _isExpanded;

        public bool IsExpanded
        {
            get => _isExpanded;
            set => SetField(ref _isExpanded, value);
        }
    }
}
