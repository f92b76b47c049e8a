// Stand-in for Unity's PlayerPrefs (kept in a JSON file, PLAYERPREFS or playerprefs.json),
// Resources (assets registered by the host) and JsonUtility (handed on to System.Text.Json).
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

namespace UnityEngine
{
    public static class PlayerPrefs
    {
        class Store
        {
            public Dictionary<string, string> strings = new Dictionary<string, string>();
            public Dictionary<string, int> ints = new Dictionary<string, int>();
            public Dictionary<string, float> floats = new Dictionary<string, float>();
        }

        static Store store;
        static string Path => Environment.GetEnvironmentVariable("PLAYERPREFS") ?? "playerprefs.json";

        static Store Prefs => store ??= File.Exists(Path) ? JsonUtility.FromJson<Store>(File.ReadAllText(Path)) : new Store();

        static void Set<T>(Dictionary<string, T> into, string key, T value)
        {
            Remove(key);
            into[key] = value;
            // Every set writes the whole file at once, while Unity keeps changes in memory until
            // PlayerPrefs.Save or the application quits.
            Save();
        }

        static void Remove(string key)
        {
            Prefs.strings.Remove(key);
            store.ints.Remove(key);
            store.floats.Remove(key);
        }

        static void Save() => File.WriteAllText(Path, JsonUtility.ToJson(store));

        public static string GetString(string key, string defaultValue = "") => Prefs.strings.GetValueOrDefault(key, defaultValue);
        public static int GetInt(string key, int defaultValue = 0) => Prefs.ints.GetValueOrDefault(key, defaultValue);
        public static float GetFloat(string key, float defaultValue = 0) => Prefs.floats.GetValueOrDefault(key, defaultValue);
        public static void SetString(string key, string value) => Set(Prefs.strings, key, value);
        public static void SetInt(string key, int value) => Set(Prefs.ints, key, value);
        public static void SetFloat(string key, float value) => Set(Prefs.floats, key, value);

        public static void DeleteKey(string key)
        {
            Remove(key);
            Save();
        }

        public static void DeleteAll()
        {
            store = new Store();
            Save();
        }
    }

    public static class Resources
    {
        static readonly Dictionary<string, Object> assets = new Dictionary<string, Object>();

        /// <summary>The host's registration of an asset; a GameObject becomes a prefab outside
        /// every scene.</summary>
        public static void Add(string path, Object asset)
        {
            if (asset is GameObject go) Engine.Prefab(go);
            assets[path] = asset;
        }

        public static Object Load(string path) => assets.GetValueOrDefault(path);

        public static Object Load(string path, Type systemTypeInstance)
        {
            var asset = Load(path);
            return systemTypeInstance.IsInstanceOfType(asset) ? asset : null;
        }
    }

    public static class JsonUtility
    {
        static readonly JsonSerializerOptions options = new JsonSerializerOptions { IncludeFields = true };
        public static T FromJson<T>(string json) => JsonSerializer.Deserialize<T>(json, options);
        /// <summary>
        /// System.Text.Json also writes public properties, which Unity's JsonUtility leaves out,
        /// since it serializes fields only.
        /// </summary>
        public static string ToJson(object obj) => JsonSerializer.Serialize(obj, obj.GetType(), options);
    }
}
