/*
 * Provides two memoizers: a holder that builds one value lazily, and a cache that builds and keeps
 * one value per key. Each calls its factory once per value when the call succeeds, and returns the
 * stored result after that.
 */
using System;
using System.Collections.Generic;

namespace Quest.Shared.Memorizing
{
    /// <summary>Creates its value once, on first use, from any thread.</summary>
    public sealed class ThreadSafeObjectHolder<T>
    {
        private readonly Lazy<T> m_value;

        public ThreadSafeObjectHolder(Func<T> factory)
        {
            // Passing true makes Lazy run the factory only once, even when several threads read it
            // for the first time together. An exception from the factory is kept and rethrown on
            // every later read.
            m_value = new Lazy<T>(factory, true);
        }

        public T Value
        {
            [System.Diagnostics.DebuggerStepThrough]
            get { return m_value.Value; }
        }

        /// <summary>Forces the creation of the value.</summary>
        public T Initialize()
        {
            return m_value.Value;
        }
    }

    /// <summary>Caches the values a factory makes for each key.</summary>
    public sealed class ObjectCache<TKey, TValue>
    {
        private readonly Func<TKey, TValue> m_factory;
        private readonly Dictionary<TKey, TValue> m_values = new Dictionary<TKey, TValue>();

        public ObjectCache(Func<TKey, TValue> factory)
        {
            m_factory = factory;
        }

        public TValue GetValue(TKey key)
        {
            // The factory runs inside the lock, so concurrent callers for any key wait for it. If
            // the factory throws, nothing is stored and the next call tries again.
            lock (m_values)
            {
                TValue value;
                if (!m_values.TryGetValue(key, out value))
                {
                    value = m_factory(key);
                    m_values.Add(key, value);
                }
                return value;
            }
        }

        public TValue this[TKey key]
        {
            get { return GetValue(key); }
        }
    }
}
