/*
 * Runs a branching questionnaire: Load builds one QuestionViewModel per question in Data and shows
 * question 1, and each option tap goes through OptionSelectedCommand. Choosing an option marks it,
 * clears its siblings and hides every later question and any answer entry, then either appends a
 * new answer entry or shows the question named by the option's Next. Answer entries are added to
 * Questions with no Data, which is how the hiding step picks them out.
 */
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows.Input;
using waste.chemicals.inspection.app.Models;
using Xamarin.Forms;

namespace waste.chemicals.inspection.app.ViewModels
{
    public class FormViewModel : BaseViewModel
    {
        private FormFlow _data;

        public FormViewModel()
        {
            OptionSelectedCommand = new Command<QuestionOptionViewModel>(OptionSelected);
            Questions = new ObservableCollection<QuestionViewModel>();
        }

        private void OptionSelected(QuestionOptionViewModel option)
        {
            option.IsSelected = true;
            // reset other options in the same question
            foreach (var opt in Questions.First(q => q.Data.Id == option.Id).Options)
            {
                // Siblings are matched by option text, so an option sharing the chosen text stays
                // selected.
                if (opt.Data.Text != option.Data.Text)
                {
                    opt.IsSelected = false;
                }
            }

            // hide other questions
            foreach (var q in Questions.Where(q => q.Data == null || q.Data != null & q.Data.Id > option.Id).ToList())
            {
                // Questions with an Id above the chosen option's Id count as later; answer
                // entries, which lack Data, are hidden as well but stay in Questions.
                q.IsVisible = false;
                // reset options to create bindings in case user returned back to question to change answer
                foreach (var opt in q.Options)
                {
                    opt.IsSelected = null;
                }
            }

            if (option.Data.IsAnswer)
            {
                OnUiThread(() =>
                {
                    var html = string.Empty;
                    if (!string.IsNullOrWhiteSpace(option.Data.Link))
                    {
                        // Link holds a label and a target split by "|": "Guide|target" gives index
                        // 5, the target substring starts at the bar, and the Replace below strips
                        // it, giving link text "Guide" pointing at "target".
                        var indexOfSeparator = option.Data.Link.IndexOf("|", System.StringComparison.Ordinal);
                        html = $"<p><a href='{option.Data.Link.Substring(indexOfSeparator, option.Data.Link.Length - indexOfSeparator)}'>{option.Data.Link.Substring(0, indexOfSeparator)}</a></p>";
                        html = html.Replace("|", null);
                    }

                    Questions.Add(new QuestionViewModel
                    {
                        IsVisible = true,
                        IsAnswer = true,
                        Answer = option.Data.Value.Trim(),
                        Link = html,
                        HasLink = !string.IsNullOrWhiteSpace(option.Data.Link),
                        HasDocuments = option.Data.HasDocuments,
                        Documents = option.Data.Documents
                    });
                });
                return;
            }

            NextQuestion(option.Data.Next);
        }

        public void Load()
        {
            foreach (var question in Data.Question)
            {
                var vm = new QuestionViewModel
                {
                    Data = question
                };
                vm.Load();
                Questions.Add(vm);
            }

            // Only the question with Id 1 starts visible; the rest appear as options are chosen.
            NextQuestion(1);
        }

        private void NextQuestion(int questionId)
        {
            var question = Questions.FirstOrDefault(q => q.Data.Id == questionId);
            // An unknown id shows nothing new and raises no error.
            if (question == null)
            {
                return;
            }

            OnUiThread(() => { question.IsVisible = true; });
        }

        public ICommand OptionSelectedCommand { get; }

        public ObservableCollection<QuestionViewModel> Questions { get; }

        public FormFlow Data
        {
            get => _data;
            set => SetField(ref _data, value);
        }
    }
}
