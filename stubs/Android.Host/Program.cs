// The host's part of the stand-in phone: loads the Droid head, starts the activity marked
// MainLauncher as Android's launcher does, and prints the page then on screen.
using System;
using System.Linq;
using System.Reflection;
using Android.App;
using Xamarin.Forms;

var head = Assembly.Load("waste.chemicals.inspection.app.Droid");
var launcher = head.GetTypes().Single(t => t.GetCustomAttribute<ActivityAttribute>()?.MainLauncher == true);
Android.App.Application.Context.StartActivity(launcher);

var root = Xamarin.Forms.Application.Current.MainPage;
Console.WriteLine($"on screen: {root.GetType().Name} \"{root.Title}\"");
if (root is FlyoutPage flyout)
{
    var shown = flyout.Detail is NavigationPage navigation ? navigation.CurrentPage : flyout.Detail;
    Console.WriteLine($"detail: {shown.GetType().Name} \"{shown.Title}\"");
}
