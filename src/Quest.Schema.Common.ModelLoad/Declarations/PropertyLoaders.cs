/*
 * Builds and caches, per load divisor, a property set: for every main type, its item types, and
 * for every item type one loader per declared property plus its presence rules. Load methods are
 * registered through LoadMethodSetter and presence rules through Setter; both write into per-type
 * dictionaries shared by the generator. GetSet turns those declarations into a set the first time
 * a divisor is asked for, and returns the cached set after that. Declarations must therefore be
 * complete before a divisor's first GetSet call. IProperty.LoadProperty then yields a value per
 * row, or null when the loader does not apply to that script. LoadedPropertyCollection separately
 * answers whether a given property is among those a loader fills.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Quest.Schema.Common.Interfaces;
using Quest.Schema.Common.Interfaces.Declarations;
using Quest.Schema.Common.Interfaces.ObjectProperties;
using Quest.Schema.Common.Interfaces.ObjectProperties.PropertyValues;
using Quest.Schema.Common.Interfaces.Scripts;
using Quest.Schema.Common.Interfaces.Snapshot.Data;
using Quest.Schema.Common.Interfaces.Types;
using Quest.Schema.Common.ObjectProperties;
using Quest.Schema.Common.ObjectProperties.Collection.Common;
using Quest.Schema.Common.Types.Interfaces.Properties.Common.Generators;
using Quest.Schema.Common.Types.Interfaces.Properties.Common.Setters;
using Quest.Schema.Common.Types.Interfaces.Properties.Strategy.ContextEnabledMethod;
using Quest.Schema.Common.Types.Interfaces.Types;
using Quest.Schema.Common.Types.Properties.Common;

namespace Quest.Schema.Common.ModelLoad.Declarations
{
    /// <summary>How a <see cref="LoadedPropertyCollection"/> picks the properties of an item type.</summary>
    public enum LoadedPropertyTypes
    {
        /// <summary>Only the listed properties.</summary>
        None,

        /// <summary>Every property but the listed ones (those the loader fills itself).</summary>
        Common
    }

    /// <summary>The properties a loader loads from its script, when it does not load all of them.</summary>
    public sealed class LoadedPropertyCollection
    {
        /// <summary>
        /// Built from the constructor's params array, so a property listed twice counts once.
        /// </summary>
        private readonly HashSet<PropertyInfo> m_properties;

        public LoadedPropertyCollection(LoadedPropertyTypes types, params PropertyInfo[] properties)
        {
            Types = types;
            m_properties = new HashSet<PropertyInfo>(properties);
        }

        public LoadedPropertyTypes Types { get; }

        public bool IsLoaded(PropertyInfo property)
        {
            // The membership test is flipped by the mode: with None, a listed property is loaded
            // and every other one is not. With Common, the listed properties are the ones not
            // loaded. For example, listing A under Common gives IsLoaded(A) false and IsLoaded(B)
            // true.
            return m_properties.Contains(property) == (Types == LoadedPropertyTypes.None);
        }
    }
}

namespace Quest.Schema.Common.ModelLoad.Declarations.PropertyLoaders
{
    /// <summary>Loads one property of an item type from a script's row.</summary>
    public interface IProperty<TDivisor, THolderContext, TFieldIndexes, TContext>
    {
        PropertyInfo Info { get; }

        /// <summary>The script whose rows the load method reads (null: the rows of any script that loads the object).</summary>
        ScriptInfo Script { get; }

        /// <summary>The value of the current row, or null when the row gives none.</summary>
        IPropertyValue LoadProperty(DataReader<TFieldIndexes> reader, TContext context, ScriptInfo scriptInfo);
    }

    /// <summary>A property loader bound to a load method (none for properties that object loaders set).</summary>
    internal sealed class PropertyLoader<TDivisor, THolderContext, TFieldIndexes, TContext> : IProperty<TDivisor, THolderContext, TFieldIndexes, TContext>
    {
        /// <summary>
        /// Null when the property has no load method for the item type; LoadProperty then yields
        /// null for every row.
        /// </summary>
        private readonly Func<DataReader<TFieldIndexes>, TContext, ScriptInfo, IPropertyValue> m_method;

        public PropertyLoader(PropertyInfo info, Func<DataReader<TFieldIndexes>, TContext, ScriptInfo, IPropertyValue> method, ScriptInfo script = null)
        {
            Info = info;
            m_method = method;
            Script = script;
        }

        public PropertyInfo Info { get; }

        public ScriptInfo Script { get; }

        public IPropertyValue LoadProperty(DataReader<TFieldIndexes> reader, TContext context, ScriptInfo scriptInfo)
        {
            // A loader bound to one script answers only for that script's rows and gives null for
            // rows of any other script, as an unbound loader with no method does.
            if (m_method == null || (Script != null && Script != scriptInfo))
                return null;
            return m_method(reader, context, scriptInfo);
        }
    }

    /// <summary>
    /// Generates, for a load divisor, the set of types the snapshot's objects load into: their item types, the properties of
    /// each, the load method of each property and the presence rules. Declarations are registered under conditions.
    /// </summary>
    public sealed class PropertyLoaderTypeSetGenerator<TLoadDivisor, TDivisor, THolderContext, TFieldIndexes, TContext> :
        TypeSetDeclarations<TLoadDivisor>,
        ICommonObjectContainer<TLoadDivisor, TypeInfo>,
        ITypeSetGeneratorItemTypeSetter<TLoadDivisor>,
        IPropertyTypeSetGenerator<TLoadDivisor>,
        IPropertySetGeneratorWithContextEnabled<TLoadDivisor, THolderContext>
    {
        /// <summary>
        /// Load method declarations per main type, each with its condition, property, item type
        /// filter and optional script; Generate filters them per divisor.
        /// </summary>
        private readonly Dictionary<TypeInfo, List<LoaderDeclaration>> m_loaders = new Dictionary<TypeInfo, List<LoaderDeclaration>>();
        /// <summary>
        /// Presence rule declarations per main type, filtered per divisor and item type in
        /// Generate.
        /// </summary>
        private readonly Dictionary<TypeInfo, List<ContextEnabledDeclaration>> m_contextEnabled = new Dictionary<TypeInfo, List<ContextEnabledDeclaration>>();
        /// <summary>
        /// Cache of generated sets, one per divisor, keyed by TLoadDivisor equality and guarded by
        /// locking this dictionary in GetSet.
        /// </summary>
        private readonly Dictionary<TLoadDivisor, PropertySet<ItemType<IProperty<TDivisor, THolderContext, TFieldIndexes, TContext>, PropertyDeclarationCollection<IProperty<TDivisor, THolderContext, TFieldIndexes, TContext>, THolderContext>>,
            IProperty<TDivisor, THolderContext, TFieldIndexes, TContext>, PropertyDeclarationCollection<IProperty<TDivisor, THolderContext, TFieldIndexes, TContext>, THolderContext>>> m_sets =
            new Dictionary<TLoadDivisor, PropertySet<ItemType<IProperty<TDivisor, THolderContext, TFieldIndexes, TContext>, PropertyDeclarationCollection<IProperty<TDivisor, THolderContext, TFieldIndexes, TContext>, THolderContext>>,
            IProperty<TDivisor, THolderContext, TFieldIndexes, TContext>, PropertyDeclarationCollection<IProperty<TDivisor, THolderContext, TFieldIndexes, TContext>, THolderContext>>>();

        #region Declarations

        /// <summary>
        /// Each call returns a new Setter, but every Setter writes into this generator's
        /// dictionaries. A rule added after a divisor's set has been cached does not reach that
        /// set.
        /// </summary>
        public IContextEnabledSetter<TLoadDivisor, THolderContext> GetSetter(TypeInfo type)
        {
            return new Setter(this, type);
        }

        /// <summary>Gives the load method declarations of a main type.</summary>
        public LoadMethodSetter GetLoadMethodSetter(TypeInfo type)
        {
            return new LoadMethodSetter(this, type);
        }

        /// <summary>
        /// Records load methods for a single main type into the generator's m_loaders list for that
        /// type.
        /// </summary>
        public sealed class LoadMethodSetter
        {
            private readonly PropertyLoaderTypeSetGenerator<TLoadDivisor, TDivisor, THolderContext, TFieldIndexes, TContext> m_generator;
            private readonly TypeInfo m_type;

            internal LoadMethodSetter(PropertyLoaderTypeSetGenerator<TLoadDivisor, TDivisor, THolderContext, TFieldIndexes, TContext> generator, TypeInfo type)
            {
                m_generator = generator;
                m_type = type;
            }

            /// <summary>The method that loads the property for the item types given (for all of them when none is given).</summary>
            public void AddLoadMethod<T>(Condition<TLoadDivisor> condition, PropertyInfo<T> property,
                Func<DataReader<TFieldIndexes>, TContext, ScriptInfo, PropertyValue<T>> method, params int[] itemTypeIndexes)
            {
                // A null script makes the loader answer for the rows of any script that loads the
                // object.
                AddLoadMethod(condition, null, property, method, itemTypeIndexes);
            }

            /// <summary>The method that loads the property from the rows of one script only (a script that fills objects another one made).</summary>
            public void AddLoadMethod<T>(Condition<TLoadDivisor> condition, ScriptInfo script, PropertyInfo<T> property,
                Func<DataReader<TFieldIndexes>, TContext, ScriptInfo, PropertyValue<T>> method, params int[] itemTypeIndexes)
            {
                List<LoaderDeclaration> loaders;
                // The list for a type is created on its first declaration, so GetDeclarations only
                // finds types that have at least one.
                if (!m_generator.m_loaders.TryGetValue(m_type, out loaders))
                    m_generator.m_loaders.Add(m_type, loaders = new List<LoaderDeclaration>());
                // Stores a factory rather than a loader, so each Generate call builds fresh
                // PropertyLoader instances. The inner lambda widens the typed PropertyValue<T>
                // result to the untyped IPropertyValue delegate that PropertyLoader holds.
                loaders.Add(new LoaderDeclaration(condition, property, itemTypeIndexes,
                    () => new PropertyLoader<TDivisor, THolderContext, TFieldIndexes, TContext>(property, (reader, context, scriptInfo) => method(reader, context, scriptInfo), script), script));
            }
        }

        /// <summary>
        /// Adds presence rule declarations for one main type on top of the base TypeSetter, storing
        /// them in the generator's m_contextEnabled.
        /// </summary>
        private sealed class Setter : TypeSetter, IContextEnabledSetter<TLoadDivisor, THolderContext>
        {
            private readonly PropertyLoaderTypeSetGenerator<TLoadDivisor, TDivisor, THolderContext, TFieldIndexes, TContext> m_generator;

            public Setter(PropertyLoaderTypeSetGenerator<TLoadDivisor, TDivisor, THolderContext, TFieldIndexes, TContext> generator, TypeInfo type)
                : base(generator, type, null)
            {
                m_generator = generator;
            }

            public void AddContextEnabledMethod<T>(Condition<TLoadDivisor> condition, PropertyInfo<T> property, ContextEnabledMethod<THolderContext> method)
            {
                // No item type index means the rule applies to every item type of the main type.
                AddContextEnabled(condition, property, method, null);
            }

            public void AddContextEnabledMethod<T>(Condition<TLoadDivisor> condition, PropertyInfo<T> property, ContextEnabledMethod<THolderContext> method, int itemTypeIndex)
            {
                AddContextEnabled(condition, property, method, itemTypeIndex);
            }

            private void AddContextEnabled(Condition<TLoadDivisor> condition, PropertyInfo property, ContextEnabledMethod<THolderContext> method, int? itemTypeIndex)
            {
                List<ContextEnabledDeclaration> methods;
                if (!m_generator.m_contextEnabled.TryGetValue(Type, out methods))
                    m_generator.m_contextEnabled.Add(Type, methods = new List<ContextEnabledDeclaration>());
                // Rules are only recorded here; whether each one's property exists for the item
                // type is checked later, in Generate.
                methods.Add(new ContextEnabledDeclaration(condition, property, method, itemTypeIndex));
            }
        }

        /// <summary>
        /// One load method declaration; Create is invoked at generation time to produce the loader.
        /// </summary>
        private sealed class LoaderDeclaration
        {
            private readonly int[] m_itemTypes;

            public LoaderDeclaration(Condition<TLoadDivisor> condition, PropertyInfo property, int[] itemTypes,
                Func<IProperty<TDivisor, THolderContext, TFieldIndexes, TContext>> create, ScriptInfo script)
            {
                Condition = condition;
                Property = property;
                Script = script;
                m_itemTypes = itemTypes;
                Create = create;
            }

            public Condition<TLoadDivisor> Condition { get; }

            public PropertyInfo Property { get; }

            public ScriptInfo Script { get; }

            public Func<IProperty<TDivisor, THolderContext, TFieldIndexes, TContext>> Create { get; }

            public bool IsForAllItemTypes
            {
                // Calling AddLoadMethod with no item type indexes passes an empty array, which
                // this reads as applying to every item type.
                get { return m_itemTypes.Length == 0; }
            }

            public bool Applies(TLoadDivisor divisor, int itemType)
            {
                // Matches when the item type is listed, or no item types are listed, and the
                // condition holds for the divisor. For example, with item types {1, 3}, item type
                // 2 never matches.
                return (IsForAllItemTypes || m_itemTypes.Contains(itemType)) && Condition.IsTrue(divisor);
            }
        }

        private sealed class ContextEnabledDeclaration
        {
            public ContextEnabledDeclaration(Condition<TLoadDivisor> condition, PropertyInfo property, ContextEnabledMethod<THolderContext> method, int? itemType)
            {
                Condition = condition;
                Property = property;
                Method = method;
                ItemType = itemType;
            }

            public Condition<TLoadDivisor> Condition { get; }

            public PropertyInfo Property { get; }

            public ContextEnabledMethod<THolderContext> Method { get; }

            public int? ItemType { get; }

            public bool Applies(TLoadDivisor divisor, int itemType)
            {
                // A null ItemType matches any item type; otherwise only that exact index matches,
                // and the condition must still hold.
                return (!ItemType.HasValue || ItemType.Value == itemType) && Condition.IsTrue(divisor);
            }
        }

        #endregion

        /// <summary>
        /// The set for one divisor (made once): each main type that applies, with its item types; each item type with the
        /// properties declared for it, each bound to its load method and presence rule. Fails when a declaration names a type,
        /// item type or property that the set does not have, or when a property has two load methods.
        /// </summary>
        public PropertySet<ItemType<IProperty<TDivisor, THolderContext, TFieldIndexes, TContext>, PropertyDeclarationCollection<IProperty<TDivisor, THolderContext, TFieldIndexes, TContext>, THolderContext>>,
            IProperty<TDivisor, THolderContext, TFieldIndexes, TContext>, PropertyDeclarationCollection<IProperty<TDivisor, THolderContext, TFieldIndexes, TContext>, THolderContext>> GetSet(TLoadDivisor divisor)
        {
            // The whole lookup and generation runs under the lock, so concurrent callers for one
            // divisor generate only once. Callers for different divisors wait on each other.
            lock (m_sets)
            {
                PropertySet<ItemType<IProperty<TDivisor, THolderContext, TFieldIndexes, TContext>, PropertyDeclarationCollection<IProperty<TDivisor, THolderContext, TFieldIndexes, TContext>, THolderContext>>,
                    IProperty<TDivisor, THolderContext, TFieldIndexes, TContext>, PropertyDeclarationCollection<IProperty<TDivisor, THolderContext, TFieldIndexes, TContext>, THolderContext>> set;
                if (!m_sets.TryGetValue(divisor, out set))
                {
                    // If Generate throws, nothing is cached, so a later call for the same divisor
                    // generates again and fails the same way.
                    set = Generate(divisor);
                    m_sets.Add(divisor, set);
                }
                return set;
            }
        }

        private PropertySet<ItemType<IProperty<TDivisor, THolderContext, TFieldIndexes, TContext>, PropertyDeclarationCollection<IProperty<TDivisor, THolderContext, TFieldIndexes, TContext>, THolderContext>>,
            IProperty<TDivisor, THolderContext, TFieldIndexes, TContext>, PropertyDeclarationCollection<IProperty<TDivisor, THolderContext, TFieldIndexes, TContext>, THolderContext>> Generate(TLoadDivisor divisor)
        {
            var mainTypes = GetMainTypes(divisor).ToList();
            // Validation against the selected main types runs before any item type is built.
            CheckDeclarations(divisor, mainTypes);
            var result = new List<MainType<ItemType<IProperty<TDivisor, THolderContext, TFieldIndexes, TContext>, PropertyDeclarationCollection<IProperty<TDivisor, THolderContext, TFieldIndexes, TContext>, THolderContext>>,
                IProperty<TDivisor, THolderContext, TFieldIndexes, TContext>>>();
            foreach (var type in mainTypes)
            {
                // Declarations whose condition fails for this divisor are dropped once per main
                // type, before the per-item-type matching below.
                var loaders = GetDeclarations(m_loaders, type).Where(loader => loader.Condition.IsTrue(divisor)).ToList();
                var contextEnabled = GetDeclarations(m_contextEnabled, type).Where(method => method.Condition.IsTrue(divisor)).ToList();
                var itemTypeIndexes = GetItemTypes(type, divisor).ToList();
                var itemTypes = new ItemTypeCollection<ItemType<IProperty<TDivisor, THolderContext, TFieldIndexes, TContext>, PropertyDeclarationCollection<IProperty<TDivisor, THolderContext, TFieldIndexes, TContext>, THolderContext>>>(type.Name);
                // Union of the properties of all item types of this main type, used afterwards to
                // reject load methods for undeclared properties.
                var declared = new HashSet<PropertyInfo>();
                foreach (var itemTypeIndex in itemTypeIndexes)
                {
                    var properties = GetProperties(type, itemTypeIndex, divisor).ToList();
                    declared.UnionWith(properties);
                    var propertyLoaders = new List<IProperty<TDivisor, THolderContext, TFieldIndexes, TContext>>();
                    foreach (var property in properties)
                    {
                        // one load method per script that gives the property (one for all scripts when it is not bound to one)
                        var methods = loaders.Where(loader => loader.Property == property && loader.Applies(divisor, itemTypeIndex)).ToList();
                        // Several load methods are allowed only when each is bound to a different
                        // script. For example, scripts A and B pass; A and A, or A with an unbound
                        // one, throw. A single unbound method always passes.
                        if (methods.Count > 1 && methods.GroupBy(loader => loader.Script).Any(group => group.Count() > 1 || group.Key == null))
                            throw new InvalidOperationException(string.Format("{0}.{1} (item type {2}) has {3} load methods for {4}", type, property, itemTypeIndex, methods.Count, divisor));
                        if (methods.Count == 0)
                            propertyLoaders.Add(new PropertyLoader<TDivisor, THolderContext, TFieldIndexes, TContext>(property, null));
                        // Where methods exist, one loader per script is added; a fresh instance
                        // comes from each declaration's factory.
                        propertyLoaders.AddRange(methods.Select(loader => loader.Create()));
                    }
                    // Keyed by property, so when two rules for the same property apply to an item
                    // type, the later one declared wins.
                    var rules = new Dictionary<PropertyInfo, ContextEnabledMethod<THolderContext>>();
                    foreach (var rule in contextEnabled.Where(rule => rule.Applies(divisor, itemTypeIndex)))
                    {
                        // A rule for a property this item type does not declare fails generation
                        // for the whole divisor.
                        if (!properties.Contains(rule.Property))
                            throw new InvalidOperationException(string.Format("The presence rule of {0}.{1} (item type {2}) is for a property it does not have for {3}", type, rule.Property, itemTypeIndex, divisor));
                        rules[rule.Property] = rule.Method;
                    }
                    // The item type's id is the main type's index OR'ed with the item type index.
                    // For example, 0x100 | 3 gives 0x103.
                    itemTypes.Add(itemTypeIndex, new ItemType<IProperty<TDivisor, THolderContext, TFieldIndexes, TContext>, PropertyDeclarationCollection<IProperty<TDivisor, THolderContext, TFieldIndexes, TContext>, THolderContext>>(
                        type.Index | itemTypeIndex, new PropertyDeclarationCollection<IProperty<TDivisor, THolderContext, TFieldIndexes, TContext>, THolderContext>(propertyLoaders, rules)));
                }
                // The check uses the union over all item types. It rejects a load method only when
                // no item type of this main type declares its property; the first such loader
                // throws.
                foreach (var loader in loaders.Where(loader => !declared.Contains(loader.Property)))
                    throw new InvalidOperationException(string.Format("{0}.{1} has a load method for {2} but is not declared", type, loader.Property, divisor));

                // Load methods not restricted to item types and whose property is a type extension
                // are also handed to the main type. The query is deferred, so Create runs each
                // time the sequence is enumerated.
                var extensions = loaders.Where(loader => loader.IsForAllItemTypes && loader.Property.IsTypeExtension).Select(loader => loader.Create());
                result.Add(new MainType<ItemType<IProperty<TDivisor, THolderContext, TFieldIndexes, TContext>, PropertyDeclarationCollection<IProperty<TDivisor, THolderContext, TFieldIndexes, TContext>, THolderContext>>,
                    IProperty<TDivisor, THolderContext, TFieldIndexes, TContext>>(type, itemTypes, extensions));
            }
            return new PropertySet<ItemType<IProperty<TDivisor, THolderContext, TFieldIndexes, TContext>, PropertyDeclarationCollection<IProperty<TDivisor, THolderContext, TFieldIndexes, TContext>, THolderContext>>,
                IProperty<TDivisor, THolderContext, TFieldIndexes, TContext>, PropertyDeclarationCollection<IProperty<TDivisor, THolderContext, TFieldIndexes, TContext>, THolderContext>>(result);
        }

        /// <summary>
        /// A type with no declarations yields an empty sequence rather than failing.
        /// </summary>
        private static IEnumerable<T> GetDeclarations<T>(Dictionary<TypeInfo, List<T>> declarations, TypeInfo type)
        {
            List<T> list;
            return declarations.TryGetValue(type, out list) ? list : Enumerable.Empty<T>();
        }
    }
}
