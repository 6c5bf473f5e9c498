using System;
using Plugin.App.Cache;

namespace Plugin.Example {
    /// <summary>
    /// Sets each key=value argument in the region "example" of the folder "cache", then prints
    /// every entry of the region, those of earlier runs too.
    /// </summary>
    public static class Program {
        public static void Main(string[] args) {
            var cache = new CacheBuilder().SetFolderPath("cache").SetRegionName("example").GetCache<string>();
            foreach (var arg in args) {
                var parts = arg.Split(new[] { '=' }, 2);
                if (parts.Length == 2) {
                    cache.Set(parts[0], parts[1]);
                }
            }
            foreach (var entry in cache.GetAll()) {
                Console.WriteLine(entry.Key + "=" + entry.Value);
            }
        }
    }
}
