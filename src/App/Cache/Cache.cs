/*
 * Stores values in one JSON file per region at FolderPath/RegionName.json, each value wrapped with
 * the UTC time it was set. Every public member except Clear starts with Load, which reads the
 * whole file, drops stale entries and rewrites the file if any were dropped. Writing members then
 * change that dictionary and Save replaces the whole file. Nothing is kept in memory between
 * calls, so instances on the same folder and region see each other's writes.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Newtonsoft.Json;
using Serilog;

namespace Plugin.App.Cache {
    /// <summary>
    /// Keeps each region in one JSON file under FolderPath. An entry not set again within
    /// CleanInterval is stale and is deleted the next time its region is read.
    /// </summary>
    public class Cache<TValue> : ICache<TValue> where TValue : class {
        public TimeSpan CleanInterval { get; set; }
        public string FolderPath { get; set; }
        public string RegionName { get; set; }
        public JsonSerializerSettings JsonSerializerSettings { get; set; }
        public ILogger Logger { get; set; }

        /// <summary>
        /// RegionName goes into the file name unchanged, while keys live only inside the JSON, so
        /// keys may hold any characters.
        /// </summary>
        private string RegionPath => Path.Combine(FolderPath, RegionName + ".json");

        public void Clear() {
            // An empty object is written rather than the file deleted, so later loads parse it and
            // return nothing.
            Save(new Dictionary<string, Entry>());
        }
        public bool Contains(Func<TValue, bool> func) {
            return Load().Values.Any(entry => func(entry.Value));
        }
        public bool Contains(string key) {
            return Load().ContainsKey(key);
        }
        public TValue Get(string key) {
            // A missing key, a stale key and a stored null all give null.
            return Load().TryGetValue(key, out var entry) ? entry.Value : null;
        }
        public IDictionary<string, TValue> GetAll() {
            return Load().ToDictionary(pair => pair.Key, pair => pair.Value.Value);
        }
        public IEnumerable<string> GetKeys() {
            return Load().Keys;
        }
        public void Remove(string key) {
            var entries = Load();
            // The file is rewritten only when the key was present.
            if (entries.Remove(key)) {
                Save(entries);
            }
        }
        public void Set(string key, TValue value) {
            var entries = Load();
            // Setting again resets SetAt, so an entry stays fresh only while it keeps being set;
            // reads do not extend it.
            entries[key] = new Entry { SetAt = DateTime.UtcNow, Value = value };
            Save(entries);
        }

        private Dictionary<string, Entry> Load() {
            if (!File.Exists(RegionPath)) {
                return new Dictionary<string, Entry>();
            }
            var entries = JsonConvert.DeserializeObject<Dictionary<string, Entry>>(File.ReadAllText(RegionPath), JsonSerializerSettings);
            // With CleanInterval at 50 ms, an entry set 200 ms ago is stale because 200 > 50; an
            // age exactly equal to the interval is kept.
            var staleKeys = entries.Where(pair => DateTime.UtcNow - pair.Value.SetAt > CleanInterval).Select(pair => pair.Key).ToList();
            foreach (var key in staleKeys) {
                entries.Remove(key);
                Logger?.Information("Deleted stale entry {Key} of cache region {RegionName}", key, RegionName);
            }
            // Plain reads leave the file untouched unless something was dropped.
            if (staleKeys.Count > 0) {
                Save(entries);
            }
            return entries;
        }
        private void Save(Dictionary<string, Entry> entries) {
            // Creating the folder here lets the first Set work in a folder that does not exist
            // yet.
            Directory.CreateDirectory(FolderPath);
            File.WriteAllText(RegionPath, JsonConvert.SerializeObject(entries, JsonSerializerSettings));
        }

        private class Entry {
            public DateTime SetAt { get; set; }
            public TValue Value { get; set; }
        }
    }
}
