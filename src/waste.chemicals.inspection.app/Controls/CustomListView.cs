using Xamarin.Forms;

namespace waste.chemicals.inspection.app.Controls
{
    /// <summary>
    /// ListView whose selector drawable (LocalStyle) and scroll bar the platform renderer sets.
    /// Nothing reads CustomSelectionMode; ItemSelected is raised in every mode.
    /// </summary>
    public class CustomListView : ListView
    {
        public static readonly BindableProperty VerticalScrollBarIsVisibleProperty =
            BindableProperty.Create(nameof(VerticalScrollBarIsVisible), typeof(bool), typeof(CustomListView), true);

        public string LocalStyle { get; set; }

        public Enums.SelectionMode CustomSelectionMode { get; set; }

        public bool VerticalScrollBarIsVisible
        {
            get => (bool)GetValue(VerticalScrollBarIsVisibleProperty);
            set => SetValue(VerticalScrollBarIsVisibleProperty, value);
        }
    }
}
