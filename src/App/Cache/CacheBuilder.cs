/*
 * Collects cache settings through chained setters and turns them into a new Cache<T> each time
 * GetCache is called. Defaults are a "cache" folder, a fresh GUID region name, a two-day clean
 * interval and JSON settings that serialize reference loops and replace existing objects on
 * deserialization. The logger stays null unless SetLogger is called.
 */
using System;
using Newtonsoft.Json;
using Serilog;

namespace Plugin.App.Cache {
    public class CacheBuilder {
        private string _folderPath;
        private string _regionName;
        private TimeSpan _cleanInterval;
        private ILogger _logger;
        private JsonSerializerSettings _jsonSerializerSettings;

        public CacheBuilder() {
            _folderPath = "cache";
            // Without SetRegionName, each builder gets its own random GUID string, so separate
            // builders do not share a region name by default.
            _regionName = Guid.NewGuid().ToString();
            _cleanInterval = TimeSpan.FromDays(2);
            _jsonSerializerSettings = new JsonSerializerSettings() {
                ReferenceLoopHandling = ReferenceLoopHandling.Serialize,
                ObjectCreationHandling = ObjectCreationHandling.Replace
            };
        }

        public CacheBuilder SetFolderPath(string folderPath) {
            _folderPath = folderPath;
            return this;
        }
        public CacheBuilder SetRegionName(string regionName) {
            _regionName = regionName;
            return this;
        }
        public CacheBuilder SetCleanInterval(TimeSpan cleanInterval) {
            _cleanInterval = cleanInterval;
            return this;
        }
        public CacheBuilder SetLogger(ILogger logger) {
            _logger = logger;
            return this;
        }
        public CacheBuilder SetJsonSerializerSettings(JsonSerializerSettings jsonSerializerSettings) {
            _jsonSerializerSettings = jsonSerializerSettings;
            return this;
        }
        /// <summary>
        /// Every cache built here gets the same JsonSerializerSettings instance, so later changes
        /// to that object reach all of them.
        /// </summary>
        public ICache<T> GetCache<T>() where T : class {
            return new Cache<T>() {
                FolderPath = _folderPath,
                RegionName = _regionName,
                CleanInterval = _cleanInterval,
                JsonSerializerSettings = _jsonSerializerSettings,
                Logger = _logger
            };
        }
    }
}
