/*
 * Implements IDocument for Android and registers it with the Xamarin.Forms DependencyService. Open
 * copies a PDF bundled in the app assets to a fixed file at the root of external storage, then
 * asks another app to show it through a FileProvider content URI. On API 23 and later, the storage
 * permission is checked first. If it is missing, the method requests it and returns without
 * opening anything, so the caller must call Open again after the user grants it. Failures are
 * reported as short toasts rather than thrown.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Android;
using Android.Content;
using Android.Content.PM;
using Android.Net;
using Android.OS;
using Android.Support.V4.App;
using Android.Support.V4.Content;
using Java.IO;
using Plugin.CurrentActivity;
using waste.chemicals.inspection.app.Droid.Services;
using waste.chemicals.inspection.app.Interfaces;
using Xamarin.Forms;
using File = Java.IO.File;
using Permission = Android.Content.PM.Permission;

[assembly: Dependency(typeof(DocumentService))]

namespace waste.chemicals.inspection.app.Droid.Services
{
    public class DocumentService : IDocument
    {
        public void Open(string id, string type)
        {
            if (Build.VERSION.SdkInt >= BuildVersionCodes.M)
            {
                string[] PERMISSIONS = {
                    Manifest.Permission.ReadExternalStorage,
                    Manifest.Permission.WriteExternalStorage
                };
                var writeExternalStoragePermission = ContextCompat.CheckSelfPermission(Android.App.Application.Context, Manifest.Permission.WriteExternalStorage);
                // Both permissions are requested, but only the write permission decides whether to
                // continue.
                if (writeExternalStoragePermission != Permission.Granted)
                {
                    // The request is asynchronous. Its result, with request code 0, goes to the
                    // current activity, and this method does not wait for it.
                    ActivityCompat.RequestPermissions(CrossCurrentActivity.Current.Activity, PERMISSIONS, 0);
                    return;
                }
            }

            try
            {
                byte[] bytes;
                // The id is appended to the asset folder, so "guide.pdf" reads
                // "Documents/pdf/guide.pdf". A missing asset throws, which the outer catch turns
                // into a toast.
                using (Stream content = Android.App.Application.Context.Assets.Open("Documents/pdf/" + id))
                {
                    using (var stream = new MemoryStream())
                    {
                        content.CopyTo(stream);
                        bytes = stream.ToArray();
                    }
                }

                //To the permanent disk on the device
                var exportPath = Path.Combine(Android.OS.Environment.ExternalStorageDirectory.AbsolutePath, "WATCH-IT.pdf");
                // Every document is written to the same file name, which overwrites the previous
                // one on each call.
                System.IO.File.WriteAllBytes(exportPath, bytes);

                File file = new Java.IO.File(exportPath);
                file.SetReadable(true);
                // The authority is the package name plus ".provider" and must match a FileProvider
                // declared with that authority, or GetUriForFile throws.
                Android.Net.Uri uri = FileProvider.GetUriForFile(Android.App.Application.Context, Android.App.Application.Context.PackageName + ".provider", file);
                Intent intent = new Intent(Intent.ActionView);
                intent.SetDataAndType(uri, "application/pdf");
                // NewTask is needed because the activity is started from the application context,
                // not an activity. GrantReadUriPermission lets the viewer read the content URI.
                intent.SetFlags(ActivityFlags.NewTask | ActivityFlags.NewDocument | ActivityFlags.GrantReadUriPermission);
                try
                {
                    // This inner catch covers the case where no installed app accepts a PDF view
                    // intent.
                    Android.App.Application.Context.StartActivity(intent);
                }
                catch
                {
                    Android.Widget.Toast.MakeText(Android.App.Application.Context, "No Application Available to View PDF", Android.Widget.ToastLength.Short).Show();
                }
            }
            catch
            {
                Android.Widget.Toast.MakeText(Android.App.Application.Context, "Could not open document. Please reinstall the application", Android.Widget.ToastLength.Short).Show();
            }
        }
    }
}
