/*
 * Tests Cache through CacheBuilder, and each test uses its own temporary folder named by a fresh
 * GUID. xUnit makes a new instance per test and calls Dispose afterwards, which deletes that
 * folder. Together the tests cover persistence across instances, isolation between regions,
 * removal and logging of stale entries, and the JSON settings the builder passes on.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;
using Plugin.App.Cache;
using Serilog;
using Serilog.Core;
using Serilog.Events;
using Xunit;

namespace Plugin.Tests {
    public class CacheTests : IDisposable {
        private readonly string _folderPath = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());

        public void Dispose() {
            if (Directory.Exists(_folderPath)) {
                Directory.Delete(_folderPath, true);
            }
        }

        private CacheBuilder Builder(string regionName) {
            return new CacheBuilder().SetFolderPath(_folderPath).SetRegionName(regionName);
        }

        [Fact]
        public void ValuesSetAreReadBackByALaterCacheAndRemoveDropsOne() {
            var cache = Builder("region").GetCache<string>();
            cache.Set("a", "1");
            // This key holds path and drive characters; it works because keys are stored inside
            // the JSON rather than used as file names.
            cache.Set("b/c:?", "0");
            cache.Set("b/c:?", "2");
            cache.Remove("a");

            // A second instance proves values come from the file, not from memory.
            var later = Builder("region").GetCache<string>();
            Assert.False(later.Contains("a"));
            Assert.Equal("2", later.Get("b/c:?"));
            Assert.Null(later.Get("absent"));
        }

        [Fact]
        public void WholeRegionIsSeenAndClearedWhileAnotherRegionKeepsItsOwn() {
            var cache = Builder("one").GetCache<string>();
            var other = Builder("two").GetCache<string>();
            cache.Set("a", "1");
            cache.Set("b", "2");
            other.Set("a", "other");

            Assert.Equal(new Dictionary<string, string> { ["a"] = "1", ["b"] = "2" }, cache.GetAll());
            // This relies on keys being read back in the order they were written to the file.
            Assert.Equal(new[] { "a", "b" }, cache.GetKeys());
            Assert.True(cache.Contains(value => value == "2"));
            Assert.False(cache.Contains(value => value == "other"));

            cache.Clear();
            Assert.Empty(cache.GetKeys());
            // Clear touched only one.json, so two.json still holds its entry.
            Assert.Equal("other", other.Get("a"));
        }

        [Fact]
        public void StaleEntryIsDeletedAndLoggedWhileTheDefaultIntervalKeepsIt() {
            var events = new Events();
            var kept = Builder("region").GetCache<string>();
            // Both instances share one file, but only this one has the 50 ms interval and the
            // logger that collects events.
            var cleaned = Builder("region").SetCleanInterval(TimeSpan.FromMilliseconds(50))
                .SetLogger(new LoggerConfiguration().WriteTo.Sink(events).CreateLogger()).GetCache<string>();
            kept.Set("a", "1");
            Thread.Sleep(200);

            // The sleep makes the entry 200 ms old, which the instance without a set interval is
            // expected to keep.
            Assert.Equal("1", kept.Get("a"));
            Assert.Null(cleaned.Get("a"));
            // One stale key gives exactly one log event.
            Assert.Single(events);
            // The other instance sees the entry gone because cleaned rewrote the shared file.
            Assert.False(kept.Contains("a"));
        }

        [Fact]
        public void BuilderJsonSettingsReachStoredValues() {
            var cache = Builder("region").GetCache<Filled>();
            cache.Set("a", new Filled { Items = new List<int> { 7 } });

            // This passes only if the builder's settings make Json.NET replace the list the
            // constructor fills; with Json.NET's default reuse, the read-back list would be 1, 2,
            // 7.
            Assert.Equal(new[] { 7 }, cache.Get("a").Items);
        }

        public class Filled {
            public List<int> Items { get; set; } = new List<int> { 1, 2 };
        }

        /// <summary>
        /// This sink keeps every Serilog event in memory so the test can count them.
        /// </summary>
        private class Events : List<LogEvent>, ILogEventSink {
            public void Emit(LogEvent logEvent) => Add(logEvent);
        }
    }
}
