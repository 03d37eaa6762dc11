/*
 * Calls DocumentService.Open on an asset id and checks the text Phone.Output returns, which is a
 * toast, a permission request or a viewer intent. Three tests change static switches
 * (ContextCompat.Answer, Build.VERSION.SdkInt, Context.NoActivityFound) and reset them in finally,
 * because those statics would otherwise carry over to later tests.
 */
using Android.OS;
using Android.Support.V4.Content;
using waste.chemicals.inspection.app.Droid.Services;
using Xunit;
using Permission = Android.Content.PM.Permission;

namespace waste.chemicals.inspection.app.Tests
{
    public class DocumentServiceTests
    {
        [Fact]
        public void AnIdWithNoAssetAsksForAReinstall()
        {
            var output = Phone.Output(() => new DocumentService().Open("no_such_document.pdf", "pdf"));

            Assert.Equal("toast: Could not open document. Please reinstall the application\n", output);
        }

        [Fact]
        public void WithoutStoragePermissionItIsRequestedAndNothingOpens()
        {
            ContextCompat.Answer = Permission.Denied;
            try
            {
                var output = Phone.Output(() => new DocumentService().Open("basel_convention.pdf", "pdf"));

                // Both storage permissions are requested in one call, and no viewer intent
                // follows.
                Assert.Equal("request android.permission.READ_EXTERNAL_STORAGE android.permission.WRITE_EXTERNAL_STORAGE\n", output);
            }
            finally
            {
                ContextCompat.Answer = Permission.Granted;
            }
        }

        [Fact]
        public void BeforeApi23NoPermissionIsChecked()
        {
            ContextCompat.Answer = Permission.Denied;
            // API level 22 is below 23, so the denied permission is never checked and the viewer
            // still starts.
            Build.VERSION.SdkInt = (BuildVersionCodes)22;
            try
            {
                var output = Phone.Output(() => new DocumentService().Open("basel_convention.pdf", "pdf"));

                Assert.StartsWith("start android.intent.action.VIEW application/pdf", output);
            }
            finally
            {
                ContextCompat.Answer = Permission.Granted;
                // SdkInt is set back to P, not to a saved earlier value.
                Build.VERSION.SdkInt = BuildVersionCodes.P;
            }
        }

        [Fact]
        public void WithNoViewerInstalledItSaysSo()
        {
            Android.Content.Context.NoActivityFound = true;
            try
            {
                var output = Phone.Output(() => new DocumentService().Open("basel_convention.pdf", "pdf"));

                Assert.Equal("toast: No Application Available to View PDF\n", output);
            }
            finally
            {
                Android.Content.Context.NoActivityFound = false;
            }
        }
    }
}
