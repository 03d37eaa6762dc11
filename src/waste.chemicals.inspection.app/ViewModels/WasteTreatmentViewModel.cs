/*
 * Reads two treatment-code CSV files on a background task and groups each into sections. It then
 * publishes them as BaselItems and WsrItems on the main thread. TreatmentGroupViewModel is one
 * collapsible section, holding its heading, its codes and an IsExpanded flag.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using waste.chemicals.inspection.app.Interfaces;
using waste.chemicals.inspection.app.Mappings;
using waste.chemicals.inspection.app.Models;
using waste.chemicals.inspection.app.Services;

namespace waste.chemicals.inspection.app.ViewModels
{
    /// <summary>
    /// The Basel and the WSR treatment codes, each grouped into disposal (D) and recovery (R)
    /// operations for the two tabs.
    /// </summary>
    public class WasteTreatmentViewModel : BaseViewModel
    {
        private IList<TreatmentGroupViewModel> _baselItems;
        private IList<TreatmentGroupViewModel> _wsrItems;

        public void Load()
        {
            Task.Run(() =>
            {
                OnUiThread(() => IsBusy = true);

                var basel = Group("waste.chemicals.inspection.app.Data.Waste.treatment_codes.csv");
                var wsr = Group("waste.chemicals.inspection.app.Data.Waste.wsr_details.csv");

                // Both lists and the busy flag change in one queued call, so the two tabs receive
                // their data together.
                OnUiThread(() =>
                {
                    BaselItems = basel;
                    WsrItems = wsr;
                    IsBusy = false;
                });

                IsInitialized = true;
            });
        }

        /// <summary>
        /// One group per first letter of the code, in the order the letters first occur in the file.
        /// </summary>
        private static IList<TreatmentGroupViewModel> Group(string resource)
        {
            // The key is the code's first character, so "D1" and "D10" both fall in the D group
            // and "R1" goes to recovery. Any key other than "D", not only "R", is named "Recovery
            // operations", and an empty Code makes Substring throw.
            return AppService.GetRecords<TreatmentItem>(resource, typeof(TreatmentClassMap))
                .GroupBy(i => i.Code.Substring(0, 1))
                .Select(g => new TreatmentGroupViewModel
                {
                    Name = g.Key == "D" ? "Disposal operations" : "Recovery operations",
                    Items = g.ToList()
                })
                .ToList();
        }

        public IList<TreatmentGroupViewModel> BaselItems
        {
            get => _baselItems;
            set => SetField(ref _baselItems, value);
        }

        public IList<TreatmentGroupViewModel> WsrItems
        {
            get => _wsrItems;
            set => SetField(ref _wsrItems, value);
        }
    }

    public class TreatmentGroupViewModel : BaseViewModel, IExpandable
    {
        private bool _isExpanded;

        public string Name { get; set; }
        public IList<TreatmentItem> Items { get; set; }

        /// <summary>
        /// Notifies bindings so that a section opens or closes when the flag is toggled.
        /// </summary>
        public bool IsExpanded
        {
            get => _isExpanded;
            set => SetField(ref _isExpanded, value);
        }
    }
}
