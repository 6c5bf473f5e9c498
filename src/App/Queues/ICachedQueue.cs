/*
 * Describes a queue of class-typed items with peeking and predicate-based lookup.
 */
using System;

namespace Plugin.App.Queues {
    public interface ICachedQueue<T> where T : class {
        bool Contains(Func<T, bool> func);
        T Dequeue();
        void Enqueue(T item);
        T Peek();
    }
}
