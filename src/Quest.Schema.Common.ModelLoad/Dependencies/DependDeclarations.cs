/*
 * Declares, for each main type and under conditions on a divisor, which methods turn property
 * values into dependencies, which fill method to use instead, and which search types the names in
 * bodies are looked up as. It then builds those declarations into a per-divisor set of item types
 * and caches that set. Callers get a CommonMainType from DependSetGenerator.GetCommonObject and
 * register on it. Those calls only store declarations until GetSet first runs for a divisor.
 * GetSet filters the declarations by type, condition and item-type masks and caches the result, so
 * anything registered later does not reach a divisor already built. The body parser is one such
 * method: it gets the multi-part names of a body from the platform's parser, resolves each against
 * the context's body search types, and yields one dependency per distinct item found.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Quest.Schema.Common.Interfaces;
using Quest.Schema.Common.Interfaces.Declarations;
using Quest.Schema.Common.Interfaces.Dependencies;
using Quest.Schema.Common.Interfaces.Model;
using Quest.Schema.Common.Interfaces.ObjectProperties;
using Quest.Schema.Common.Interfaces.Parser;
using Quest.Schema.Common.Interfaces.Tree;
using Quest.Schema.Common.Interfaces.Tree.Search;
using Quest.Schema.Common.Interfaces.Types;
using Quest.Schema.Common.ObjectProperties.Collection.Common;
using Quest.Schema.Common.Parser;
using Quest.Schema.Common.Types.Interfaces.Properties.Common.Generators;
using Quest.Schema.Common.Types.Interfaces.Properties.Common.Setters;
using Quest.Schema.Common.Types.Interfaces.Types;
using Quest.Schema.Common.Types.Properties.Common;
using Quest.Shared;

namespace Quest.Schema.Common.ModelLoad.Dependencies.Declarations.Types
{
    /// <summary>Makes the dependencies of one property of an item type.</summary>
    public interface IProperty<THolderContext, TContext>
    {
        PropertyInfo Info { get; }

        /// <summary>
        /// Called with the item's model object and the pass context; the result holds the
        /// dependencies made from this property's value.
        /// </summary>
        IEnumerable<Depend> LoadDepends(ILoadModelObject owner, TContext context);
    }

    /// <summary>
    /// Binds a typed property to the method that turns its value into dependencies.
    /// </summary>
    internal sealed class DependProperty<T, THolderContext, TContext> : IProperty<THolderContext, TContext>
    {
        private readonly PropertyInfo<T> m_info;
        private readonly Func<T, IPropertyHolder, TContext, IEnumerable<Depend>> m_method;

        public DependProperty(PropertyInfo<T> info, Func<T, IPropertyHolder, TContext, IEnumerable<Depend>> method)
        {
            m_info = info;
            m_method = method;
        }

        public PropertyInfo Info
        {
            get { return m_info; }
        }

        public IEnumerable<Depend> LoadDepends(ILoadModelObject owner, TContext context)
        {
            Interfaces.ObjectProperties.PropertyValues.IPropertyValue<T> value;
            // When the owner has no value, or only a null value, for the property, the method is
            // never called and nothing is made.
            if (!owner.Properties.TryGetNotNullProperty(m_info, out value))
                return Enumerable.Empty<Depend>();
            // ToList runs the method once, here, so enumerating the result again does not run it
            // again.
            return m_method(value.Value, owner, context).ToList();
        }
    }

    /// <summary>An item type of the dependency pass: the properties that make dependencies, the fill method, the body search types.</summary>
    public sealed class ItemType<THolderContext, TContext>
    {
        /// <summary>
        /// Both sequences are copied into lists, so later changes to the passed sequences do not
        /// alter the item type.
        /// </summary>
        internal ItemType(int index, IEnumerable<IProperty<THolderContext, TContext>> properties,
            Action<ITreeItem<string>, ItemType<THolderContext, TContext>, TContext> fillMethod, IEnumerable<int> bodyIndexes)
        {
            // CreateMainType passes the main type's index OR-ed with the item-type bits; masks are
            // tested against this combined value.
            Index = index;
            Properties = properties.ToList();
            FillMethod = fillMethod;
            BodyIndexes = bodyIndexes.ToList();
        }

        public int Index { get; }

        public IReadOnlyList<IProperty<THolderContext, TContext>> Properties { get; }

        /// <summary>How the item's dependencies are made; null: from its properties and its children's.</summary>
        public Action<ITreeItem<string>, ItemType<THolderContext, TContext>, TContext> FillMethod { get; }

        /// <summary>
        /// The search type values from the body index declarations that apply, with duplicates
        /// removed.
        /// </summary>
        public IReadOnlyList<int> BodyIndexes { get; }
    }

    /// <summary>The dependency declarations of a main type.</summary>
    public sealed class CommonMainType<TDvsr, THolderContext, TContext>
    {
        private readonly DependSetGenerator<TDvsr, THolderContext, TContext> m_generator;
        private readonly TypeInfo m_type;

        /// <summary>
        /// A handle with no state of its own: each call passes the fixed type and its arguments to
        /// the generator.
        /// </summary>
        internal CommonMainType(DependSetGenerator<TDvsr, THolderContext, TContext> generator, TypeInfo type)
        {
            m_generator = generator;
            m_type = type;
        }

        public void SetMethod<T>(PropertyInfo<T> property, Func<T, IPropertyHolder, TContext, IEnumerable<Depend>> method)
        {
            // A null condition and no masks make the declaration apply to every item type of the
            // main type, under every divisor.
            SetMethod(null, property, method);
        }

        /// <summary>The method that makes the property's dependencies (for the item types of the masks; all when none is given).</summary>
        public void SetMethod<T>(PropertyInfo<T> property, Func<T, IPropertyHolder, TContext, IEnumerable<Depend>> method, params int[] masks)
        {
            SetMethod(null, property, method, masks);
        }

        public void SetMethod<T>(Condition<TDvsr> condition, PropertyInfo<T> property, Func<T, IPropertyHolder, TContext, IEnumerable<Depend>> method, params int[] masks)
        {
            // A factory is stored, not an instance: a new DependProperty is made for each item
            // type the declaration applies to when a set is built.
            m_generator.AddMethod(m_type, condition, property, masks, () => new DependProperty<T, THolderContext, TContext>(property, method));
        }

        public void SetFillMethod(Action<ITreeItem<string>, ItemType<THolderContext, TContext>, TContext> method)
        {
            SetFillMethod(null, method);
        }

        public void SetFillMethod(Condition<TDvsr> condition, Action<ITreeItem<string>, ItemType<THolderContext, TContext>, TContext> method)
        {
            // When several fill methods apply to one item type, CreateMainType keeps the last one
            // registered.
            m_generator.AddFillMethod(m_type, condition, method);
        }

        /// <summary>A search type the names in the type's bodies are looked up as.</summary>
        public void SetBodyIndexes(Condition<TDvsr> condition, int typeMask)
        {
            // The mask is stored as the declaration's value, not used as a filter; the declaration
            // has no masks, so it applies to every item type of the type whenever its condition
            // holds.
            m_generator.AddBodyIndex(m_type, condition, typeMask);
        }
    }

    /// <summary>Generates the set of the dependency pass for a depend divisor (types, properties, dependency methods).</summary>
    public sealed class DependSetGenerator<TDvsr, THolderContext, TContext> : TypeSetDeclarations<TDvsr>,
        ICommonObjectContainer<TDvsr, TypeInfo>, ITypeSetGeneratorItemTypeSetter<TDvsr>, IPropertyTypeSetGenerator<TDvsr>
    {
        /// <summary>
        /// All three lists keep registration order, which decides the order of property methods and
        /// which fill method wins.
        /// </summary>
        private readonly List<Declaration<Func<IProperty<THolderContext, TContext>>>> m_methods = new List<Declaration<Func<IProperty<THolderContext, TContext>>>>();
        private readonly List<Declaration<Action<ITreeItem<string>, ItemType<THolderContext, TContext>, TContext>>> m_fillMethods = new List<Declaration<Action<ITreeItem<string>, ItemType<THolderContext, TContext>, TContext>>>();
        private readonly List<Declaration<int>> m_bodyIndexes = new List<Declaration<int>>();
        /// <summary>
        /// One built set per divisor; it is read and written only inside the lock in GetSet.
        /// </summary>
        private readonly Dictionary<TDvsr, PropertySet<ItemType<THolderContext, TContext>, IProperty<THolderContext, TContext>, PropertyDeclarationCollection<IProperty<THolderContext, TContext>, THolderContext>>> m_sets =
            new Dictionary<TDvsr, PropertySet<ItemType<THolderContext, TContext>, IProperty<THolderContext, TContext>, PropertyDeclarationCollection<IProperty<THolderContext, TContext>, THolderContext>>>();

        public CommonMainType<TDvsr, THolderContext, TContext> GetCommonObject(TypeInfo type)
        {
            return new CommonMainType<TDvsr, THolderContext, TContext>(this, type);
        }

        internal void AddMethod(TypeInfo type, Condition<TDvsr> condition, PropertyInfo property, int[] masks, Func<IProperty<THolderContext, TContext>> create)
        {
            // The property is kept so CreateMainType can drop methods for properties the item type
            // does not have under the divisor.
            m_methods.Add(new Declaration<Func<IProperty<THolderContext, TContext>>>(type, condition, create, masks, property));
        }

        internal void AddFillMethod(TypeInfo type, Condition<TDvsr> condition, Action<ITreeItem<string>, ItemType<THolderContext, TContext>, TContext> method)
        {
            m_fillMethods.Add(new Declaration<Action<ITreeItem<string>, ItemType<THolderContext, TContext>, TContext>>(type, condition, method, new int[0], null));
        }

        internal void AddBodyIndex(TypeInfo type, Condition<TDvsr> condition, int typeMask)
        {
            m_bodyIndexes.Add(new Declaration<int>(type, condition, typeMask, new int[0], null));
        }

        /// <summary>The set of the divisor (made once): each item type with the dependency methods of its declared properties.</summary>
        public PropertySet<ItemType<THolderContext, TContext>, IProperty<THolderContext, TContext>, PropertyDeclarationCollection<IProperty<THolderContext, TContext>, THolderContext>> GetSet(TDvsr divisor)
        {
            // The lock makes concurrent first calls for one divisor build and add the set only
            // once; later calls return the cached set.
            lock (m_sets)
            {
                PropertySet<ItemType<THolderContext, TContext>, IProperty<THolderContext, TContext>, PropertyDeclarationCollection<IProperty<THolderContext, TContext>, THolderContext>> set;
                if (!m_sets.TryGetValue(divisor, out set))
                {
                    // One MainType per main type of the divisor, each with all its item types.
                    set = new PropertySet<ItemType<THolderContext, TContext>, IProperty<THolderContext, TContext>, PropertyDeclarationCollection<IProperty<THolderContext, TContext>, THolderContext>>(
                        GetMainTypes(divisor).Select(type => CreateMainType(type, divisor)).ToList());
                    m_sets.Add(divisor, set);
                }
                return set;
            }
        }

        private MainType<ItemType<THolderContext, TContext>, IProperty<THolderContext, TContext>> CreateMainType(TypeInfo type, TDvsr divisor)
        {
            var itemTypes = new ItemTypeCollection<ItemType<THolderContext, TContext>>(type.Name);
            foreach (var itemType in GetItemTypes(type, divisor))
            {
                // For example, main type index 0x0100 and item type 0x0006 give 0x0106; a mask of
                // 0x0006 then applies, while a mask of 0x0009 does not.
                var typeIndex = type.Index | itemType;
                var properties = GetProperties(type, itemType, divisor).ToList();
                // Each applying declaration whose property this item type has under the divisor
                // yields a fresh IProperty. Two declarations for the same property both stay.
                var methods = m_methods.Where(method => method.Applies(type, divisor, typeIndex) && properties.Contains(method.Property)).Select(method => method.Value()).ToList();
                // A null result leaves FillMethod null, so the context makes the item's
                // dependencies from its properties and its children's.
                var fill = m_fillMethods.LastOrDefault(method => method.Applies(type, divisor, typeIndex));
                // The same search type declared twice is kept once.
                var bodyIndexes = m_bodyIndexes.Where(index => index.Applies(type, divisor, typeIndex)).Select(index => index.Value).Distinct();
                itemTypes.Add(itemType, new ItemType<THolderContext, TContext>(typeIndex, methods, fill == null ? null : fill.Value, bodyIndexes));
            }
            // No properties are given at the main-type level: every dependency method sits on an
            // item type.
            return new MainType<ItemType<THolderContext, TContext>, IProperty<THolderContext, TContext>>(type, itemTypes, Enumerable.Empty<IProperty<THolderContext, TContext>>());
        }

        /// <summary>
        /// One registration: the value, plus the type, condition, masks and property that decide
        /// where it applies.
        /// </summary>
        private sealed class Declaration<TValue>
        {
            private readonly TypeInfo m_type;
            private readonly Condition<TDvsr> m_condition;
            private readonly int[] m_masks;

            public Declaration(TypeInfo type, Condition<TDvsr> condition, TValue value, int[] masks, PropertyInfo property)
            {
                m_type = type;
                m_condition = condition;
                Value = value;
                m_masks = masks;
                Property = property;
            }

            public TValue Value { get; }

            public PropertyInfo Property { get; }

            public bool Applies(TypeInfo type, TDvsr divisor, int typeIndex)
            {
                // The TypeInfo must match, a null condition always holds, and an empty mask array
                // accepts every item type. Otherwise one mask must have all its bits set in
                // typeIndex: with typeIndex 0x0106, mask 0x0102 matches and 0x0109 does not.
                return m_type == type && (m_condition == null || m_condition.IsTrue(divisor)) &&
                    (m_masks.Length == 0 || m_masks.Any(mask => (typeIndex & mask) == mask));
            }
        }
    }
}

namespace Quest.Schema.Common.ModelLoad.Dependencies.Declarations.BodyParsers
{
    using Quest.Schema.Common.ModelLoad.Dependencies;

    /// <summary>Makes the dependencies of a SQL body: on the objects its multi-part names refer to.</summary>
    public abstract class BodyParser<THolderContext, TContext>
        where TContext : DependLoadContext<THolderContext, TContext>
    {
        /// <summary>
        /// Selects which platform's ParserService reads the body text.
        /// </summary>
        private readonly ProviderPlatforms m_platform;

        protected BodyParser(ProviderPlatforms platform)
        {
            m_platform = platform;
        }

        /// <summary>The flags of the dependencies on the objects a body names.</summary>
        protected virtual uint DependTypeFlags
        {
            // ParseBody passes this value for every body; subclasses can override it.
            get { return 11u; }
        }

        public IEnumerable<Depend> ParseBody(string value, IPropertyHolder holder, TContext context)
        {
            // Each found item becomes a direct link built from the item and its own search levels.
            // The ToList runs the lookups now, while the context holds the current owner's body
            // search types.
            return ParseBodyObjects(value, holder, context, DependTypeFlags).Select(pair => new Depend(new DirectLink(pair.Key, pair.Key.GetSearchLevels()), pair.Value)).ToList();
        }

        /// <summary>The dependencies of the body on objects that are not system objects.</summary>
        public IEnumerable<Depend> ParseBodyWithoutSystem(string value, IPropertyHolder holder, TContext context)
        {
            // Target.Item is the resolved item here, so its TypeIndex decides whether the
            // dependency is dropped as a system object.
            return ParseBody(value, holder, context).Where(depend => !context.ObjectIsSystem(depend.Target.Item.TypeIndex)).ToList();
        }

        /// <summary>The items the body's names refer to (each name is looked up as each body search type of the owner, in turn).</summary>
        protected virtual IEnumerable<KeyValuePair<ITreeItem<string>, DependType>> ParseBodyObjects(string value, IPropertyHolder holder, TContext context, uint dependFlags)
        {
            // One DependType, with no property attached, is shared by every dependency of the
            // body.
            var type = new DependType(dependFlags, null);
            var found = new List<ITreeItem<string>>();
            foreach (var name in GetObjectIdentifiers(context, holder, value))
            {
                // Search types are tried in order and the first one that resolves wins, so a name
                // matching several types binds to the earliest. With no body search types, nothing
                // is found.
                foreach (var typeIndex in context.BodyIndexes)
                {
                    var item = ResolveQName(context, name, typeIndex);
                    if (item != null)
                    {
                        // A name used twice, or two names that resolve to the same item, give only
                        // one dependency.
                        if (!found.Contains(item))
                            found.Add(item);
                        break;
                    }
                }
            }
            // Pairs come out in the order their items were first found.
            return found.Select(item => new KeyValuePair<ITreeItem<string>, DependType>(item, type)).ToList();
        }

        /// <summary>The multi-part names of the objects the text refers to, from the platform's parser.</summary>
        protected virtual IEnumerable<QName> GetObjectIdentifiers(TContext context, IPropertyHolder holder, string text)
        {
            // The default ignores the context and the holder; overrides can use them to choose or
            // filter names.
            return GlobalServices.Get<ParserService>(m_platform).GetObjectIdentifiers(text);
        }

        protected virtual ITreeItem<string> ResolveQName(TContext context, QName name, int typeIndex)
        {
            // The default leaves resolution to the context's ResolveQName; overrides can resolve
            // names another way.
            return context.ResolveQName(name, typeIndex);
        }
    }
}
