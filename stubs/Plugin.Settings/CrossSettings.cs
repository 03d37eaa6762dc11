// Stand-in for the Xam.Plugins.Settings package (not served here): the members the app calls,
// keeping the values in a small file under the user's local application data folder.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Plugin.Settings.Abstractions;

namespace Plugin.Settings.Abstractions
{
    public interface ISettings
    {
        string GetValueOrDefault(string key, string defaultValue);
        bool AddOrUpdateValue(string key, string value);
    }
}

namespace Plugin.Settings
{
    public static class CrossSettings
    {
        static readonly Lazy<ISettings> settings = new Lazy<ISettings>(() => new FileSettings());

        public static ISettings Current => settings.Value;

        class FileSettings : ISettings
        {
            /// <summary>
            /// This stub keeps values as key=value lines in a text file, whereas the package keeps
            /// them in each platform's own preferences store.
            /// </summary>
            readonly string path = Path.Combine(
                Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData, Environment.SpecialFolderOption.Create),
                "waste.chemicals.inspection.app", "settings.txt");

            public string GetValueOrDefault(string key, string defaultValue)
            {
                lock (this)
                    return Read().TryGetValue(key, out var value) ? value : defaultValue;
            }

            public bool AddOrUpdateValue(string key, string value)
            {
                lock (this)
                {
                    var values = Read();
                    values[key] = value;
                    Directory.CreateDirectory(Path.GetDirectoryName(path));
                    File.WriteAllLines(path, values.Select(v => v.Key + "=" + v.Value));
                    return true;
                }
            }

            Dictionary<string, string> Read() =>
                File.Exists(path)
                    ? File.ReadAllLines(path).Where(l => l.Contains("="))
                        .ToDictionary(l => l.Substring(0, l.IndexOf('=')), l => l.Substring(l.IndexOf('=') + 1))
                    : new Dictionary<string, string>();
        }
    }
}
