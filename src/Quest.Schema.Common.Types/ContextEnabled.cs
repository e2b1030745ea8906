using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Quest.Schema.Common.Interfaces;
using Quest.Schema.Common.Interfaces.Declarations;
using Quest.Schema.Common.Interfaces.ObjectProperties;
using Quest.Schema.Common.Interfaces.Types;

namespace Quest.Schema.Common.ObjectProperties
{
    /// <summary>Whether a property of an object is there for the comparison.</summary>
    public enum PropertyPresence
    {
        /// <summary>The property is there and compared.</summary>
        Present,

        /// <summary>The property may be missing: a missing value is not a difference.</summary>
        Optional,

        /// <summary>The property does not apply to this object (as a length does not apply to an int column).</summary>
        NotPresent
    }

    /// <summary>Decides, from an object's other properties, whether one of its properties is there.</summary>
    public delegate PropertyPresence ContextEnabledMethod<THolderContext>(IPropertyHolder holder, THolderContext context);

    /// <summary>The platform-independent presence rules.</summary>
    public static class ContextEnabledMethods<THolderContext>
    {
        public static readonly ContextEnabledMethod<THolderContext> NotPresent = (holder, context) => PropertyPresence.NotPresent;

        public static readonly ContextEnabledMethod<THolderContext> Optional = (holder, context) => PropertyPresence.Optional;

        /// <summary>Optional when the object has no value for the property, present otherwise.</summary>
        public static ContextEnabledMethod<THolderContext> OptionalIfNull<T>(PropertyInfo<T> property)
        {
            return (holder, context) =>
            {
                Interfaces.ObjectProperties.PropertyValues.IPropertyValue<T> value;
                return holder.Properties.TryGetNotNullProperty(property, out value) ? PropertyPresence.Present : PropertyPresence.Optional;
            };
        }
    }
}

namespace Quest.Schema.Common.ObjectProperties.Collection.Common
{
    using Quest.Schema.Common.ObjectProperties;

    /// <summary>The property declarations of an item type, with the presence rules of its properties.</summary>
    public sealed class PropertyDeclarationCollection<TProperty, THolderContext> : IEnumerable<TProperty>
    {
        private readonly List<TProperty> m_properties;
        private readonly Dictionary<PropertyInfo, ContextEnabledMethod<THolderContext>> m_contextEnabled;

        public PropertyDeclarationCollection(IEnumerable<TProperty> properties, IDictionary<PropertyInfo, ContextEnabledMethod<THolderContext>> contextEnabled)
        {
            m_properties = properties.ToList();
            m_contextEnabled = new Dictionary<PropertyInfo, ContextEnabledMethod<THolderContext>>(contextEnabled);
        }

        public int Count
        {
            get { return m_properties.Count; }
        }

        /// <summary>Whether the property is there for the object; a property with no rule is present.</summary>
        public PropertyPresence GetPresence(PropertyInfo property, IPropertyHolder holder, THolderContext context)
        {
            ContextEnabledMethod<THolderContext> method;
            return m_contextEnabled.TryGetValue(property, out method) ? method(holder, context) : PropertyPresence.Present;
        }

        /// <summary>A collection of the properties that pass the filter, with their presence rules.</summary>
        public PropertyDeclarationCollection<TProperty, THolderContext> Where(System.Func<TProperty, bool> filter)
        {
            return new PropertyDeclarationCollection<TProperty, THolderContext>(m_properties.Where(filter), m_contextEnabled);
        }

        public IEnumerator<TProperty> GetEnumerator()
        {
            return m_properties.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }
}

namespace Quest.Schema.Common.Types.Interfaces.Properties.Strategy.ContextEnabledMethod
{
    using Quest.Schema.Common.ObjectProperties;

    /// <summary>Gives the presence rule declarations of a main type.</summary>
    public interface IPropertySetGeneratorWithContextEnabled<TDvsr, THolderContext>
    {
        IContextEnabledSetter<TDvsr, THolderContext> GetSetter(TypeInfo type);
    }

    public interface IContextEnabledSetter<TDvsr, THolderContext>
    {
        /// <summary>The rule of a property of every item type of the main type.</summary>
        void AddContextEnabledMethod<T>(Condition<TDvsr> condition, PropertyInfo<T> property, ContextEnabledMethod<THolderContext> method);

        /// <summary>The rule of a property of one item type.</summary>
        void AddContextEnabledMethod<T>(Condition<TDvsr> condition, PropertyInfo<T> property, ContextEnabledMethod<THolderContext> method, int itemTypeIndex);
    }
}
