/*
 * Describes a keyed store of class-typed values, with lookup by key or by a predicate over values,
 * bulk reads, removal and clearing.
 */
using System;
using System.Collections.Generic;

namespace Plugin.App.Cache {
    public interface ICache<TValue> where TValue : class {
        TimeSpan CleanInterval { get; }
        string FolderPath { get; }
        string RegionName { get; }

        void Clear();
        bool Contains(Func<TValue, bool> func);
        bool Contains(string key);
        TValue Get(string key);
        IDictionary<string, TValue> GetAll();
        IEnumerable<string> GetKeys();
        void Remove(string key);
        void Set(string key, TValue value);
    }
}
