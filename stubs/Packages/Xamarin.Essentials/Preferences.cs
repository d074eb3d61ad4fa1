// Stand-in for Preferences of Xamarin.Essentials (whose netstandard build throws off the phone):
// the values are kept in a JSON file of the stand-in phone, so they survive a restart. The file
// is preferences.json in the folder named by the environment variable KILTA_DEVICE_DIR, or else
// in <local application data>/KiltaMobiili/<entry assembly name>/.
using System;
using System.IO;
using System.Reflection;
using System.Text.Json;
using System.Text.Json.Nodes;

namespace Xamarin.Essentials
{
    public static class Preferences
    {
        private static readonly object Gate = new object();

        private static string FilePath
        {
            get
            {
                var dir = Environment.GetEnvironmentVariable("KILTA_DEVICE_DIR");
                if (string.IsNullOrEmpty(dir))
                {
                    dir = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData, Environment.SpecialFolderOption.Create),
                        "KiltaMobiili", Assembly.GetEntryAssembly()?.GetName().Name ?? "device");
                }
                return Path.Combine(dir, "preferences.json");
            }
        }

        public static bool ContainsKey(string key)
        {
            lock (Gate)
            {
                return Load().ContainsKey(key);
            }
        }

        public static string Get(string key, string defaultValue)
        {
            var node = Read(key);
            return node != null && node.GetValueKind() == JsonValueKind.String ? node.GetValue<string>() : defaultValue;
        }

        public static bool Get(string key, bool defaultValue)
        {
            var node = Read(key);
            if (node == null) return defaultValue;
            var kind = node.GetValueKind();
            return kind == JsonValueKind.True || kind == JsonValueKind.False ? node.GetValue<bool>() : defaultValue;
        }

        public static long Get(string key, long defaultValue)
        {
            var node = Read(key);
            return node != null && node.GetValueKind() == JsonValueKind.Number ? node.GetValue<long>() : defaultValue;
        }

        /// <summary>A date is kept as the number of DateTime.ToBinary, as Essentials keeps it.</summary>
        public static DateTime Get(string key, DateTime defaultValue)
        {
            var node = Read(key);
            return node != null && node.GetValueKind() == JsonValueKind.Number ? DateTime.FromBinary(node.GetValue<long>()) : defaultValue;
        }

        /// <summary>A null value removes the key, as Essentials does.</summary>
        public static void Set(string key, string value)
        {
            Write(key, value == null ? null : JsonValue.Create(value));
        }

        public static void Set(string key, bool value)
        {
            Write(key, JsonValue.Create(value));
        }

        public static void Set(string key, DateTime value)
        {
            Write(key, JsonValue.Create(value.ToBinary()));
        }

        private static JsonNode Read(string key)
        {
            if (key == null) throw new ArgumentNullException(nameof(key));
            lock (Gate)
            {
                return Load().TryGetPropertyValue(key, out var node) ? node?.DeepClone() : null;
            }
        }

        private static void Write(string key, JsonNode value)
        {
            if (key == null) throw new ArgumentNullException(nameof(key));
            lock (Gate)
            {
                var all = Load();
                if (value == null)
                    all.Remove(key);
                else
                    all[key] = value;

                var path = FilePath;
                Directory.CreateDirectory(Path.GetDirectoryName(path));
                var temp = path + ".tmp";
                File.WriteAllText(temp, all.ToJsonString(new JsonSerializerOptions { WriteIndented = true }));
                File.Move(temp, path, true);
            }
        }

        /// <summary>Reads the whole file; a missing or unreadable file counts as empty.</summary>
        private static JsonObject Load()
        {
            var path = FilePath;
            try
            {
                if (File.Exists(path) && JsonNode.Parse(File.ReadAllText(path)) is JsonObject obj)
                    return obj;
            }
            catch (JsonException)
            {
            }
            return new JsonObject();
        }
    }
}
