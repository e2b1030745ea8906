using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Quest.Schema.Common.Interfaces;
using Quest.Schema.Common.Interfaces.Declarations;
using Quest.Schema.Common.Interfaces.ObjectProperties;
using Quest.Schema.Common.Interfaces.Types;

namespace Quest.Schema.Common.Types.Properties.Common
{
    /// <summary>A concrete item type of a property set: its whole type index and the declarations of its properties.</summary>
    public sealed class ItemType<TProperty, TCollection>
    {
        public ItemType(int index, TCollection properties)
        {
            Index = index;
            Properties = properties;
        }

        public int Index { get; }

        public TCollection Properties { get; }
    }

    /// <summary>A main type of a property set: its item types and the properties that complete a type index (extensions).</summary>
    public sealed class MainType<TItemType, TProperty>
    {
        public MainType(TypeInfo index, ItemTypeCollection<TItemType> itemTypes, IEnumerable<TProperty> extensionProperties)
        {
            Index = index;
            ItemTypes = itemTypes;
            ExtensionProperties = extensionProperties.ToList();
        }

        public TypeInfo Index { get; }

        public ItemTypeCollection<TItemType> ItemTypes { get; }

        public IReadOnlyList<TProperty> ExtensionProperties { get; }
    }

    /// <summary>The item types of a main type, found by their item part (the low bits of a type index).</summary>
    public sealed class ItemTypeCollection<TItemType> : IEnumerable<TItemType>
    {
        public const int ItemTypeMask = ~TypeInfo.MainTypeMask;

        private readonly string m_mainTypeName;
        private readonly Dictionary<int, TItemType> m_items = new Dictionary<int, TItemType>();

        public ItemTypeCollection(string mainTypeName)
        {
            m_mainTypeName = mainTypeName;
        }

        internal void Add(int itemType, TItemType item)
        {
            m_items[itemType & ItemTypeMask] = item;
        }

        public bool TryGetValue(int typeIndex, out TItemType item)
        {
            return m_items.TryGetValue(typeIndex & ItemTypeMask, out item);
        }

        /// <summary>The item type of a type index (or of an item part).</summary>
        public TItemType this[int typeIndex]
        {
            get
            {
                TItemType item;
                if (!TryGetValue(typeIndex, out item))
                    throw new KeyNotFoundException(string.Format("{0} has no item type {1}", m_mainTypeName, typeIndex & ItemTypeMask));
                return item;
            }
        }

        public IEnumerator<TItemType> GetEnumerator()
        {
            return m_items.Values.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }

    /// <summary>The types of a model for one divisor value, with their item types and property declarations.</summary>
    public sealed class PropertySet<TItemType, TProperty, TCollection>
    {
        private readonly Dictionary<int, MainType<TItemType, TProperty>> m_mainTypes = new Dictionary<int, MainType<TItemType, TProperty>>();

        public PropertySet(IEnumerable<MainType<TItemType, TProperty>> mainTypes)
        {
            foreach (var mainType in mainTypes)
                m_mainTypes.Add(mainType.Index.Index, mainType);
        }

        public MainType<TItemType, TProperty> GetObject(int mainTypeIndex)
        {
            MainType<TItemType, TProperty> mainType;
            if (!m_mainTypes.TryGetValue(mainTypeIndex & TypeInfo.MainTypeMask, out mainType))
                throw new KeyNotFoundException(string.Format("The property set has no type {0}", mainTypeIndex));
            return mainType;
        }

        public MainType<TItemType, TProperty> GetObject(TypeInfo type)
        {
            return GetObject(type.Index);
        }

        public bool TryGetItemType(int typeIndex, out TItemType itemType)
        {
            MainType<TItemType, TProperty> mainType;
            if (m_mainTypes.TryGetValue(typeIndex & TypeInfo.MainTypeMask, out mainType))
                return mainType.ItemTypes.TryGetValue(typeIndex, out itemType);
            itemType = default(TItemType);
            return false;
        }
    }

    /// <summary>
    /// The declarations every type set generator holds: main types, their item types and their properties, each under the
    /// condition on the divisor for which it applies.
    /// </summary>
    public class TypeSetDeclarations<TDvsr>
    {
        private readonly List<KeyValuePair<Condition<TDvsr>, TypeInfo>> m_mainTypes = new List<KeyValuePair<Condition<TDvsr>, TypeInfo>>();
        private readonly Dictionary<TypeInfo, List<KeyValuePair<Condition<TDvsr>, int>>> m_itemTypes = new Dictionary<TypeInfo, List<KeyValuePair<Condition<TDvsr>, int>>>();
        private readonly Dictionary<TypeInfo, List<Declaration>> m_properties = new Dictionary<TypeInfo, List<Declaration>>();

        public void AddCommonObject(Condition<TDvsr> condition, TypeInfo type)
        {
            m_mainTypes.Add(new KeyValuePair<Condition<TDvsr>, TypeInfo>(condition, type));
        }

        public void AddItemType(TypeInfo type, Condition<TDvsr> condition, int itemTypeIndex)
        {
            List<KeyValuePair<Condition<TDvsr>, int>> items;
            if (!m_itemTypes.TryGetValue(type, out items))
                m_itemTypes.Add(type, items = new List<KeyValuePair<Condition<TDvsr>, int>>());
            items.Add(new KeyValuePair<Condition<TDvsr>, int>(condition, itemTypeIndex));
        }

        public Types.Interfaces.Types.IItemTypeCommonContainer<TDvsr> GetMainType(TypeInfo type)
        {
            return new TypeSetter(this, type, null);
        }

        public Types.Interfaces.Properties.Common.Setters.IPropertyTypeSetter<TDvsr> GetMainTypeSetter(TypeInfo type)
        {
            return new TypeSetter(this, type, null);
        }

        public Types.Interfaces.Properties.Common.Setters.IPropertyTypeSetter<TDvsr> GetItemTypeSetter(TypeInfo type, int itemTypeIndex)
        {
            return new TypeSetter(this, type, itemTypeIndex);
        }

        /// <summary>Declares a property of every item type (no item type given) or of one item type.</summary>
        public void AddProperty(TypeInfo type, Condition<TDvsr> condition, PropertyInfo property, int? itemTypeIndex)
        {
            List<Declaration> properties;
            if (!m_properties.TryGetValue(type, out properties))
                m_properties.Add(type, properties = new List<Declaration>());
            properties.Add(new Declaration(condition, property, itemTypeIndex));
        }

        /// <summary>The main types that apply to the divisor.</summary>
        public IEnumerable<TypeInfo> GetMainTypes(TDvsr divisor)
        {
            return m_mainTypes.Where(pair => pair.Key.IsTrue(divisor)).Select(pair => pair.Value).Distinct();
        }

        /// <summary>The item parts of a main type's item types that apply to the divisor.</summary>
        public IEnumerable<int> GetItemTypes(TypeInfo type, TDvsr divisor)
        {
            List<KeyValuePair<Condition<TDvsr>, int>> items;
            if (!m_itemTypes.TryGetValue(type, out items) || items.Count == 0)
                return new[] { 0 };
            return items.Where(pair => pair.Key.IsTrue(divisor)).Select(pair => pair.Value).Distinct();
        }

        /// <summary>The properties an item type has for the divisor, in the order they were declared.</summary>
        public IEnumerable<PropertyInfo> GetProperties(TypeInfo type, int itemTypeIndex, TDvsr divisor)
        {
            List<Declaration> properties;
            if (!m_properties.TryGetValue(type, out properties))
                return new PropertyInfo[0];
            return properties.Where(declaration => declaration.Applies(divisor, itemTypeIndex)).Select(declaration => declaration.Property).Distinct();
        }

        /// <summary>Checks that every declaration names a main type (and item type) that the divisor's set has.</summary>
        protected void CheckDeclarations(TDvsr divisor, IEnumerable<TypeInfo> mainTypes)
        {
            var types = new HashSet<TypeInfo>(mainTypes);
            foreach (var pair in m_itemTypes.Where(pair => !types.Contains(pair.Key) && pair.Value.Any(item => item.Key.IsTrue(divisor))))
                throw new InvalidOperationException(string.Format("Item types of {0} are declared for {1}, which has no such type", pair.Key, divisor));
            foreach (var pair in m_properties)
            {
                foreach (var declaration in pair.Value.Where(declaration => declaration.Condition.IsTrue(divisor)))
                {
                    if (!types.Contains(pair.Key))
                        throw new InvalidOperationException(string.Format("{0}.{1} is declared for {2}, which has no type {0}", pair.Key, declaration.Property, divisor));
                    if (declaration.ItemType.HasValue && !GetItemTypes(pair.Key, divisor).Contains(declaration.ItemType.Value))
                        throw new InvalidOperationException(string.Format("{0}.{1} is declared for item type {2}, which {3} does not have", pair.Key, declaration.Property, declaration.ItemType, divisor));
                }
            }
        }

        /// <summary>Declares the item types and properties of one main type (of one of its item types when one is given).</summary>
        protected class TypeSetter : Types.Interfaces.Types.IItemTypeCommonContainer<TDvsr>, Types.Interfaces.Properties.Common.Setters.IPropertyTypeSetter<TDvsr>
        {
            private readonly TypeSetDeclarations<TDvsr> m_declarations;
            private readonly int? m_itemType;

            public TypeSetter(TypeSetDeclarations<TDvsr> declarations, TypeInfo type, int? itemType)
            {
                m_declarations = declarations;
                Type = type;
                m_itemType = itemType;
            }

            protected TypeInfo Type { get; }

            public void AddItemType(Condition<TDvsr> condition, int itemTypeIndex)
            {
                m_declarations.AddItemType(Type, condition, itemTypeIndex);
            }

            public void AddProperty<T>(Condition<TDvsr> condition, PropertyInfo<T> property)
            {
                m_declarations.AddProperty(Type, condition, property, m_itemType);
            }
        }

        private sealed class Declaration
        {
            public Declaration(Condition<TDvsr> condition, PropertyInfo property, int? itemType)
            {
                Condition = condition;
                Property = property;
                ItemType = itemType;
            }

            public Condition<TDvsr> Condition { get; }

            public PropertyInfo Property { get; }

            public int? ItemType { get; }

            public bool Applies(TDvsr divisor, int itemType)
            {
                return (!ItemType.HasValue || ItemType.Value == itemType) && Condition.IsTrue(divisor);
            }
        }
    }
}

namespace Quest.Schema.Common.Types.Interfaces.Types
{
    /// <summary>Holds the main types of a type set.</summary>
    public interface ICommonObjectContainer<TDvsr, TType>
    {
        void AddCommonObject(Condition<TDvsr> condition, TType type);
    }

    /// <summary>Gives the item type declarations of a main type.</summary>
    public interface ITypeSetGeneratorItemTypeSetter<TDvsr>
    {
        IItemTypeCommonContainer<TDvsr> GetMainType(TypeInfo type);
    }

    public interface IItemTypeCommonContainer<TDvsr>
    {
        /// <summary>Declares an item type: the item part (sub type, language, define bits) of its type index.</summary>
        void AddItemType(Condition<TDvsr> condition, int itemTypeIndex);
    }
}

namespace Quest.Schema.Common.Types.Interfaces.Properties.Common.Generators
{
    using Quest.Schema.Common.Types.Interfaces.Properties.Common.Setters;

    /// <summary>Gives the property declarations of a main type (all its item types) or of one item type.</summary>
    public interface IPropertyTypeSetGenerator<TDvsr>
    {
        IPropertyTypeSetter<TDvsr> GetMainTypeSetter(TypeInfo type);

        IPropertyTypeSetter<TDvsr> GetItemTypeSetter(TypeInfo type, int itemTypeIndex);
    }
}

namespace Quest.Schema.Common.Types.Interfaces.Properties.Common.Setters
{
    public interface IPropertyTypeSetter<TDvsr>
    {
        void AddProperty<T>(Condition<TDvsr> condition, PropertyInfo<T> property);
    }
}
