/*
 * Typed descriptors and the per-object store of property values. A PropertyInfo<T> names a
 * property and its value type. PropertyCollection keeps one value per descriptor, keyed by
 * instance identity, in the order the values were first set. Values are wrapped in
 * PropertyValue<T>, which has a shared per-type cache for small repeated values. Callers read
 * through IPropertyValue.RawValue when the type is unknown, or through the typed Value.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Quest.Schema.Common.Interfaces.ObjectProperties.PropertyValues;

namespace Quest.Schema.Common.Interfaces.ObjectProperties
{
    /// <summary>Describes a typed property of model objects.</summary>
    public abstract class PropertyInfo
    {
        protected PropertyInfo(string name, bool isTypeExtension)
        {
            Name = name;
            IsTypeExtension = isTypeExtension;
        }

        public string Name { get; }

        /// <summary>True for the properties whose value completes the type index (sub type, define).</summary>
        public bool IsTypeExtension { get; }

        public abstract Type ValueType { get; }

        public override string ToString()
        {
            return Name;
        }
    }

    public sealed class PropertyInfo<T> : PropertyInfo
    {
        /// <summary>
        /// isTypeExtension defaults to false, so only a property declared with true counts toward
        /// the type index.
        /// </summary>
        public PropertyInfo(string name, bool isTypeExtension = false)
            : base(name, isTypeExtension)
        {
        }

        public override Type ValueType
        {
            get { return typeof(T); }
        }
    }

    /// <summary>The property values of one model object, in the order they were set.</summary>
    public sealed class PropertyCollection : IEnumerable<KeyValuePair<PropertyInfo, IPropertyValue>>
    {
        /// <summary>
        /// A list, not a dictionary, so enumeration keeps insertion order; each lookup scans it
        /// linearly.
        /// </summary>
        private readonly List<KeyValuePair<PropertyInfo, IPropertyValue>> m_values = new List<KeyValuePair<PropertyInfo, IPropertyValue>>();

        /// <summary>The value of the property, or null when it has none.</summary>
        public IPropertyValue<T> GetProperty<T>(PropertyInfo<T> info)
        {
            int index = IndexOf(info);
            // A value stored through the untyped Set under this info must implement
            // IPropertyValue<T>, otherwise this cast throws InvalidCastException.
            return index < 0 ? null : (IPropertyValue<T>)m_values[index].Value;
        }

        public bool TryGetProperty<T>(PropertyInfo<T> info, out IPropertyValue<T> value)
        {
            value = GetProperty(info);
            return value != null;
        }

        /// <summary>True when the property is there and its value is not null.</summary>
        public bool TryGetNotNullProperty<T>(PropertyInfo<T> info, out IPropertyValue<T> value)
        {
            value = GetProperty(info);
            // Returns false both when the property is absent and when it is present with a null
            // value; value is still assigned in the second case.
            return value != null && value.Value != null;
        }

        public void SetProperty<T>(PropertyInfo<T> info, T value)
        {
            // Allocates a new wrapper on every call; use GetCached for shared instances.
            SetProperty(info, new PropertyValue<T>(value));
        }

        public void SetProperty<T>(PropertyInfo<T> info, PropertyValue<T> value)
        {
            Set(info, value);
        }

        /// <summary>Sets a value that a property loader returned; null removes the property.</summary>
        public void Set(PropertyInfo info, IPropertyValue value)
        {
            // A new property is appended, and an existing one is replaced in its old position:
            // setting A, then B, then A again leaves the order A, B. Passing null for an absent
            // property does nothing.
            int index = IndexOf(info);
            if (value == null)
            {
                if (index >= 0)
                    m_values.RemoveAt(index);
            }
            else if (index < 0)
                m_values.Add(new KeyValuePair<PropertyInfo, IPropertyValue>(info, value));
            else
                m_values[index] = new KeyValuePair<PropertyInfo, IPropertyValue>(info, value);
        }

        public bool RemoveProperty<T>(PropertyInfo<T> info)
        {
            int index = IndexOf(info);
            if (index < 0)
                return false;
            m_values.RemoveAt(index);
            return true;
        }

        private int IndexOf(PropertyInfo info)
        {
            // Compares instances, not names, so two descriptors with the same name are separate
            // properties.
            return m_values.FindIndex(pair => ReferenceEquals(pair.Key, info));
        }

        public IEnumerator<KeyValuePair<PropertyInfo, IPropertyValue>> GetEnumerator()
        {
            // Enumerates a copy, so a caller may Set or Remove properties of this collection while
            // looping over it.
            return m_values.ToList().GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }
}

namespace Quest.Schema.Common.Interfaces.ObjectProperties.PropertyValues
{
    /// <summary>A property value of any type.</summary>
    public interface IPropertyValue
    {
        object RawValue { get; }
    }

    public interface IPropertyValue<out T> : IPropertyValue
    {
        T Value { get; }
    }

    public class PropertyValue<T> : IPropertyValue<T>
    {
        /// <summary>
        /// Each closed type PropertyValue&lt;T&gt; has its own cache. Entries are matched by T's
        /// equality and are never removed, so the cache grows with each distinct value.
        /// </summary>
        private static readonly Dictionary<T, PropertyValue<T>> ms_cache = new Dictionary<T, PropertyValue<T>>();

        public PropertyValue(T value)
        {
            Value = value;
        }

        public T Value { get; }

        public object RawValue
        {
            get { return Value; }
        }

        /// <summary>A shared instance for a small value (enums, flags, sub types).</summary>
        public static PropertyValue<T> GetCached(T value)
        {
            // A null key is not allowed in the dictionary, so a null value gets a fresh, uncached
            // instance each time.
            if (value == null)
                return new PropertyValue<T>(value);
            // The cache is static and shared, so lookups and inserts run under a lock.
            lock (ms_cache)
            {
                PropertyValue<T> result;
                if (!ms_cache.TryGetValue(value, out result))
                {
                    result = new PropertyValue<T>(value);
                    ms_cache.Add(value, result);
                }
                return result;
            }
        }

        public static implicit operator PropertyValue<T>(T value)
        {
            // The conversion is not cached: each conversion creates a new instance.
            return new PropertyValue<T>(value);
        }

        public override string ToString()
        {
            // Convert.ToString returns an empty string for a null value.
            return Convert.ToString(Value);
        }
    }

    public static class PropertyValue
    {
        /// <summary>
        /// Lets type inference pick T: PropertyValue.GetCached(5) instead of
        /// PropertyValue&lt;int&gt;.GetCached(5).
        /// </summary>
        public static PropertyValue<T> GetCached<T>(T value)
        {
            return PropertyValue<T>.GetCached(value);
        }
    }
}
