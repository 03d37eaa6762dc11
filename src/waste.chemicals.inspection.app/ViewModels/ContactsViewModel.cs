/*
 * Merges three contact CSV resources into one list of per-country view models. The two ren files
 * use one class map and the impel file uses another. Each record is flagged by the file it came
 * from, and the merged list is grouped by country, with each contact routed into the EA or customs
 * list of its country's view model. The result is published on the UI thread in one assignment.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using waste.chemicals.inspection.app.Enums;
using waste.chemicals.inspection.app.Mappings;
using waste.chemicals.inspection.app.Models;
using waste.chemicals.inspection.app.Services;

namespace waste.chemicals.inspection.app.ViewModels
{
    public class ContactsViewModel : BaseViewModel
    {
        private IList<ContactItemViewModel> _items;

        public void Initialize()
        {
            if (IsBusy || IsInitialized)
            {
                return;
            }

            Task.Run(() =>
            {
                OnUiThread(() => IsBusy = true);

                var contacts = new List<Contact>();
                
                var ren = AppService.GetRecords<Contact>(
                    "waste.chemicals.inspection.app.Data.Contacts.ren_ea.csv",
                    typeof(RenClassMap));

                // The EA or customs flag comes only from which file a record was read from; it is
                // not taken from the CSV content.
                foreach (var c in ren)
                {
                    c.IsEa = true;
                }

                contacts.AddRange(ren);

                var customs = AppService.GetRecords<Contact>(
                    "waste.chemicals.inspection.app.Data.Contacts.ren_customs.csv",
                    typeof(RenClassMap));

                foreach (var c in customs)
                {
                    c.IsCustoms = true;
                }

                contacts.AddRange(customs);

                var impel = AppService.GetRecords<Contact>(
                    "waste.chemicals.inspection.app.Data.Contacts.impel_ea.csv",
                    typeof(ImpelClassMap));

                foreach (var c in impel)
                {
                    c.IsEa = true;
                }

                contacts.AddRange(impel);

                // Sorting before grouping keeps the groups in alphabetical country order, because
                // GroupBy keeps the order in which keys first appear. The sort is stable, so
                // within a country the contacts stay in load order: ren EA, then customs, then
                // impel.
                var groups = contacts.OrderBy(c => c.Country).GroupBy(c => c.Country);

                var itemViewModels = new List<ContactItemViewModel>();

                foreach (var group in groups)
                {
                    var vm = new ContactItemViewModel
                    {
                        Country = group.Key
                    };

                    foreach (var contact in group)
                    {
                        // The two checks are independent, so a contact carrying both flags would
                        // be listed under both EA and customs.
                        if (contact.IsEa)
                        {
                            vm.Load(contact, ContactType.Ea);
                        }

                        if (contact.IsCustoms)
                        {
                            vm.Load(contact, ContactType.Customs);
                        }
                    }
                    itemViewModels.Add(vm);
                }

                OnUiThread(() =>
                {
                    Items = itemViewModels;
                    IsBusy = false;
                });

                IsInitialized = true;
            });
        }

        public IList<ContactItemViewModel> Items
        {
            get => _items;
            set => SetField(ref _items, value);
        }
    }
}
