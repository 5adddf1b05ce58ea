// Stand-in for Xamarin.Essentials' AppInfo, Launcher and FilePicker (the real package throws on desktop .NET, the work
// being the phone's): written from ZensaVik's callers; each hands its work to the phone-platform stand-in through PhoneHost.
using System;
using System.IO;
using System.Threading.Tasks;

namespace Xamarin.Essentials
{
    internal static class PhoneHost
    {
        internal static string PackageName, VersionString;
        internal static Func<Uri, Task> OpenUri;
        internal static Func<Task<string>> PickFile;
    }

    public static class AppInfo
    {
        public static string PackageName => PhoneHost.PackageName;
        public static string VersionString => PhoneHost.VersionString;
    }

    public static class Launcher
    {
        public static Task OpenAsync(Uri uri)
        {
            return PhoneHost.OpenUri(uri);
        }
    }

    public static class FilePicker
    {
        public static async Task<FileResult> PickAsync()
        {
            string path = await PhoneHost.PickFile();
            return path == null ? null : new FileResult(Path.GetFileName(path));
        }
    }

    public class FileResult
    {
        internal FileResult(string fileName)
        {
            FileName = fileName;
        }

        public string FileName { get; }
    }
}
