using System.Collections.Generic;
using System.Linq;
using waste.chemicals.inspection.app.Models;

namespace waste.chemicals.inspection.app.ViewModels
{
    /// <summary>
    /// A question of a form with its options, or (IsAnswer) the answer an option leads to.
    /// </summary>
    public class QuestionViewModel : BaseViewModel
    {
        private bool _isVisible;

        public Question Data { get; set; }
        public IList<QuestionOptionViewModel> Options { get; private set; } = new List<QuestionOptionViewModel>();

        public bool IsVisible
        {
            get => _isVisible;
            set => SetField(ref _isVisible, value);
        }

        public bool IsAnswer { get; set; }
        public string Answer { get; set; }
        public string Link { get; set; }
        public bool HasLink { get; set; }
        public bool HasDocuments { get; set; }
        public IList<Doc> Documents { get; set; }

        public void Load()
        {
            Options = Data.Option?.Select(o => new QuestionOptionViewModel { Id = Data.Id, Data = o }).ToList()
                      ?? new List<QuestionOptionViewModel>();
        }
    }

    public class QuestionOptionViewModel : BaseViewModel
    {
        private bool? _isSelected;

        /// <summary>
        /// The Id of the question this option belongs to.
        /// </summary>
        public int Id { get; set; }
        public Option Data { get; set; }

        public bool? IsSelected
        {
            get => _isSelected;
            set => SetField(ref _isSelected, value);
        }
    }
}
