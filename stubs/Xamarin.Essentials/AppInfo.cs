// Stand-in for Xamarin.Essentials' AppInfo: the served package's netstandard build throws by
// design (its working part is per platform). The version is the calling app assembly's.
using System.Reflection;
using System.Runtime.CompilerServices;

namespace Xamarin.Essentials
{
    public static class AppInfo
    {
        public static string VersionString
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get => Assembly.GetCallingAssembly().GetName().Version.ToString(3);
        }
    }
}
