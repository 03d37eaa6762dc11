// The shared controls the pages build their lists and sections from.
using System.Collections.ObjectModel;
using System.Linq;
using waste.chemicals.inspection.app.Controls;
using waste.chemicals.inspection.app.Models;
using Xamarin.Forms;
using Xunit;

namespace waste.chemicals.inspection.app.Tests
{
    public class ControlsTests
    {
        [Fact]
        public void Item_list_follows_the_collection_it_shows_whichever_property_is_set_first()
        {
            // ItemsSource is set before ItemTemplate in the initializer, yet the list still builds
            // its items and follows later Adds to the collection.
            var first = new ObservableCollection<string> { "a" };
            var list = new StackLayoutList { ItemsSource = first, ItemTemplate = new DataTemplate(() => new ViewCell { View = new Label() }) };
            first.Add("b");
            Assert.Equal(new[] { "a", "b" }, list.Children.Select(v => v.BindingContext));

            var second = new ObservableCollection<string> { "c" };
            // After the swap the list stops following the first collection: adding "d" leaves the
            // same single child in place, while "e" added to the second collection shows up.
            list.ItemsSource = second;
            var shown = list.Children.Single();
            first.Add("d");
            Assert.Same(shown, list.Children.Single());
            second.Add("e");
            Assert.Equal(new[] { "c", "e" }, list.Children.Select(v => v.BindingContext));
        }

        [Fact]
        public void Accordion_example_shows_its_items_and_empties_when_the_list_goes()
        {
            // Each item becomes one template view inside a StackLayout, bound to its item.
            var accordion = new AccordionExample(new DataTemplate(() => new Label())) { ItemsSource = new[] { "a", "b" } };
            var layout = Assert.IsType<StackLayout>(accordion.Content);
            Assert.Equal(new[] { "a", "b" }, layout.Children.Select(v => v.BindingContext));

            // Setting ItemsSource to null empties the same StackLayout rather than replacing it.
            accordion.ItemsSource = null;
            Assert.Empty(layout.Children);
        }

        [Fact]
        public void Dropdown_arrow_turns_with_its_item_and_back_when_the_item_goes()
        {
            Phone.Start();
            var arrow = new DropdownImage();
            // The arrow follows IsExpanded: an expanded item turns it to 180 degrees, and losing
            // the binding context returns it to 0.
            arrow.SetBinding(DropdownImage.IsExpandedProperty, "IsExpanded");

            arrow.BindingContext = new FlowItem { IsExpanded = true };
            Assert.Equal(180, arrow.Rotation);
            arrow.BindingContext = null;
            Assert.Equal(0, arrow.Rotation);
        }
    }
}
