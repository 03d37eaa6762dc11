// Starts the app on the stand-in phone as the host does, and acts on its pages as a user would.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading.Tasks;
using Android.App;
using waste.chemicals.inspection.app.Droid;
using waste.chemicals.inspection.app.Views;
using Xamarin.Forms;
using Xamarin.Forms.Internals;
using Xunit;

// Forms keeps its state in statics: one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace waste.chemicals.inspection.app.Tests
{
    public static class Phone
    {
        /// <summary>
        /// Launches the activity marked MainLauncher, as the phone's launcher does: the splash
        /// screen starts MainActivity, which loads a new App. Gives the page then on screen.
        /// </summary>
        public static RootPage Start()
        {
            var launcher = typeof(SplashScreenActivity).Assembly.GetTypes()
                .Single(t => t.GetCustomAttribute<ActivityAttribute>()?.MainLauncher == true);
            Android.App.Application.Context.StartActivity(launcher);
            return (RootPage)Xamarin.Forms.Application.Current.MainPage;
        }

        /// <summary>
        /// What the phone prints while the action runs: started intents, toasts, opened addresses.
        /// </summary>
        public static string Output(Action action)
        {
            var console = Console.Out;
            var output = new StringWriter();
            Console.SetOut(output);
            try
            {
                action();
            }
            finally
            {
                Console.SetOut(console);
            }
            return output.ToString();
        }

        /// <summary>
        /// Answers the next action sheet the app shows by choosing the given button.
        /// </summary>
        public static void AnswerActionSheet(string button)
        {
            var user = new object();
            MessagingCenter.Subscribe<Page, ActionSheetArguments>(user, "Xamarin.ShowActionSheet", (page, sheet) =>
            {
                MessagingCenter.Unsubscribe<Page, ActionSheetArguments>(user, "Xamarin.ShowActionSheet");
                sheet.SetResult(button);
            });
        }

        /// <summary>
        /// Waits for work the app does in the background, failing after the time-out.
        /// </summary>
        public static async Task Until(Func<bool> condition, int timeoutMs = 5000)
        {
            var watch = Stopwatch.StartNew();
            while (!condition())
            {
                if (watch.ElapsedMilliseconds > timeoutMs)
                    throw new TimeoutException("condition not met in time");
                await Task.Delay(10);
            }
        }

        /// <summary>
        /// Chooses an entry of the menu; gives the page then shown in the detail.
        /// </summary>
        public static T OpenFromMenu<T>(RootPage root, string title) where T : Page
        {
            var menu = ((NavigationView)root.Master).ListView;
            menu.SelectedItem = ((IEnumerable<Models.MenuItem>)menu.ItemsSource).Single(m => m.Title == title);
            return Assert.IsType<T>(((NavigationPage)root.Detail).CurrentPage);
        }

        /// <summary>
        /// A single tap or, with taps 2, a double tap on the view.
        /// </summary>
        public static void Tap(View view, int taps = 1) =>
            view.GestureRecognizers.OfType<TapGestureRecognizer>().First(r => r.NumberOfTapsRequired == taps).SendTapped(view);

        /// <summary>
        /// Clicks the page's toolbar item that has the text.
        /// </summary>
        public static void Click(Page page, string toolbarItem) =>
            ((IMenuItemController)page.ToolbarItems.Single(t => t.Text == toolbarItem)).Activate();

        /// <summary>
        /// The page shown in the modal navigation page on top.
        /// </summary>
        public static Page Modal => ((NavigationPage)Xamarin.Forms.Application.Current.MainPage.Navigation.ModalStack.Last()).CurrentPage;
    }
}
