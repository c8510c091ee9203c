// Stand-in for Xam.Plugins.Settings, which the registry doesn't serve: the string settings the app
// calls, kept as JSON in settings.json under the device's data folder (FX_DEVICE_DATA, set by the
// device stand-in; the working folder when unset), so a saved value survives the next start.
using System;
using System.Collections.Generic;
using System.IO;
using Newtonsoft.Json;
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
        public static ISettings Current => new FileSettings();
    }

    class FileSettings : ISettings
    {
        static readonly object gate = new object();
        static string FilePath => Path.Combine(Environment.GetEnvironmentVariable("FX_DEVICE_DATA") ?? ".", "settings.json");

        static Dictionary<string, string> Load() =>
            File.Exists(FilePath) ? JsonConvert.DeserializeObject<Dictionary<string, string>>(File.ReadAllText(FilePath)) : new Dictionary<string, string>();

        public string GetValueOrDefault(string key, string defaultValue)
        {
            lock (gate) return Load().TryGetValue(key, out var value) ? value : defaultValue;
        }

        public bool AddOrUpdateValue(string key, string value)
        {
            lock (gate)
            {
                var values = Load();
                values[key] = value;
                Directory.CreateDirectory(Path.GetDirectoryName(Path.GetFullPath(FilePath)));
                File.WriteAllText(FilePath, JsonConvert.SerializeObject(values, Formatting.Indented));
                return true;
            }
        }
    }
}
