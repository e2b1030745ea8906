using System;
using System.Collections.Generic;
using System.Linq;
using Quest.Schema.Common.Interfaces;
using Quest.Schema.Common.Interfaces.Dependencies;
using Quest.Schema.Common.Interfaces.Model;
using Quest.Schema.Common.Interfaces.ObjectProperties;
using Quest.Schema.Common.Interfaces.Parser;
using Quest.Schema.Common.Interfaces.Tree;
using Quest.Schema.Common.Interfaces.Tree.Search;
using Quest.Schema.Common.ModelLoad.Dependencies.Declarations.Types;
using Quest.Schema.Common.ObjectProperties.Collection.Common;
using Quest.Schema.Common.Types.Properties.Common;
using Quest.Shared.Processing;

namespace Quest.Schema.Common.ModelLoad.Dependencies
{
    /// <summary>
    /// The dependency pass over a loaded model: each item's type gives the methods that make dependencies from its
    /// properties (references and bodies) and the item's fill method.
    /// </summary>
    public abstract class DependLoadContext<THolderContext, TSelf>
        where TSelf : DependLoadContext<THolderContext, TSelf>
    {
        /// <summary>The tree level of the objects in a database child (schema objects): an object depends on what its parts depend on.</summary>
        private const byte ObjectLevel = 5;

        private readonly PropertySet<Declarations.Types.ItemType<THolderContext, TSelf>, IProperty<THolderContext, TSelf>, PropertyDeclarationCollection<IProperty<THolderContext, TSelf>, THolderContext>> m_set;

        protected DependLoadContext(IDependLoadModel<THolderContext> model,
            PropertySet<Declarations.Types.ItemType<THolderContext, TSelf>, IProperty<THolderContext, TSelf>, PropertyDeclarationCollection<IProperty<THolderContext, TSelf>, THolderContext>> set)
        {
            Model = model;
            m_set = set;
        }

        public IDependLoadModel<THolderContext> Model { get; }

        /// <summary>The item whose property is being turned into dependencies.</summary>
        public ITreeItem<string> PropertyOwner { get; private set; }

        /// <summary>The search types the names in the body being parsed are looked up as.</summary>
        public IReadOnlyList<int> BodyIndexes { get; private set; }

        /// <summary>True for the type indexes of system objects.</summary>
        public abstract bool ObjectIsSystem(int typeIndex);

        /// <summary>The item a multi-part name in a body refers to, or null.</summary>
        public abstract ITreeItem<string> ResolveQName(QName name, int typeIndex);

        /// <summary>Makes the dependencies of every item of the model.</summary>
        public void Load(ICanceling cancel)
        {
            foreach (var item in Model.Tree.Children)
            {
                if (cancel.IsAborted)
                    return;
                FillItem(item);
            }
        }

        private void FillItem(ITreeItem<string> item)
        {
            // relative references (a one-part or two-part name) start at the current items of the levels above them
            Model.GetObject(item).SetCurrentForLevel();
            foreach (var child in item.Children)
                FillItem(child);
            Declarations.Types.ItemType<THolderContext, TSelf> itemType;
            if (!m_set.TryGetItemType(item.TypeIndex, out itemType))
                return;
            if (itemType.FillMethod != null)
                itemType.FillMethod(item, itemType, (TSelf)this);
            else
            {
                FillFromProperties(itemType, item);
                if (item.Level < ObjectLevel)
                    return;
                var owner = Model.GetObject(item);
                foreach (var child in item.Children)
                    foreach (var depend in Model.GetObject(child).Depends.Above)
                        if (!IsWithin(depend.Target.Item, item) && !owner.Depends.Above.Any(existing => existing.Target.Equals(depend.Target) && existing.Type.Equals(depend.Type)))
                            owner.Depends.Above.Add(depend);
                owner.SaveDepends();
            }
        }

        /// <summary>Whether the target is the item or one of its parts (a dependency the item has on itself).</summary>
        private static bool IsWithin(ITreeItem<string> target, ITreeItem<string> item)
        {
            for (var current = target; current != null; current = current.Parent)
                if (ReferenceEquals(current, item))
                    return true;
            return false;
        }

        /// <summary>Adds the dependencies that the item's properties make (above it, and under their targets).</summary>
        internal void FillFromProperties(Declarations.Types.ItemType<THolderContext, TSelf> itemType, ITreeItem<string> item)
        {
            var owner = Model.GetObject(item);
            PropertyOwner = item;
            BodyIndexes = itemType.BodyIndexes;
            foreach (var property in itemType.Properties)
            {
                foreach (var depend in property.LoadDepends(owner, (TSelf)this))
                    AddDepend(owner, depend);
            }
            PropertyOwner = null;
        }

        internal void AddDepend(ILoadModelObject owner, Depend depend)
        {
            if (depend.Target.Item != null && ReferenceEquals(Model.GetObject(depend.Target.Item), owner))
                return;
            if (owner.Depends.Above.Any(existing => existing.Target.Equals(depend.Target) && existing.Type.Equals(depend.Type)))
                return;
            owner.Depends.Above.Add(depend);
            owner.SaveDepends();
            if (depend.Target.Item != null)
            {
                var target = Model.GetObject(depend.Target.Item);
                target.Depends.Under.Add(new Depend(owner.GetDirectLink(), depend.Type));
                target.SaveDepends();
            }
        }
    }

    /// <summary>The methods that make dependencies from property values.</summary>
    public abstract class DependMethods<THolderContext, TContext>
        where TContext : DependLoadContext<THolderContext, TContext>
    {
        /// <summary>The link to what a reference names (a broken link when it is not in the model).</summary>
        public static DirectLink GetDirectLink(SearchLevels value, TContext context)
        {
            return context.Model.GetDirectLink(value, true);
        }

        /// <summary>The type index of what a reference names, as exactly as it is known.</summary>
        public static int GetTypeIndex(SearchLevels value, TContext context)
        {
            var item = context.Model.GetTreeItem(value);
            return item != null ? item.TypeIndex : value.LastLevelStrongTypeIndex;
        }

        public static IEnumerable<Depend> Empty<T>(T value, IPropertyHolder holder, TContext context)
        {
            return Enumerable.Empty<Depend>();
        }

        public static Func<SearchLevels, IPropertyHolder, TContext, IEnumerable<Depend>> ParseRefField(uint dependTypeFlags, PropertyInfo<SearchLevels> property)
        {
            return new Declarations.Loaders.DependFromPropertyLoader<SearchLevels, TContext>(dependTypeFlags, property, GetDirectLink).Load;
        }

        public static Func<SearchLevels, IPropertyHolder, TContext, IEnumerable<Depend>> ParseRefFieldWithoutSystem(uint dependTypeFlags, PropertyInfo<SearchLevels> property)
        {
            return new Declarations.Loaders.DependFromWithoutSystemPropertyLoader<SearchLevels, THolderContext, TContext>(dependTypeFlags, property, GetDirectLink, GetTypeIndex).Load;
        }

        public static Func<List<SearchLevels>, IPropertyHolder, TContext, IEnumerable<Depend>> ParseListOfRefField(uint dependTypeFlags, PropertyInfo<List<SearchLevels>> property)
        {
            var loader = new Declarations.Loaders.DependFromPropertyLoader<SearchLevels, TContext>(dependTypeFlags, property, GetDirectLink);
            return (value, holder, context) => value.SelectMany(item => loader.Load(item, holder, context));
        }

        public static Func<List<SearchLevels>, IPropertyHolder, TContext, IEnumerable<Depend>> ParseListOfRefFieldWithoutSystem(uint dependTypeFlags, PropertyInfo<List<SearchLevels>> property)
        {
            var loader = new Declarations.Loaders.DependFromWithoutSystemPropertyLoader<SearchLevels, THolderContext, TContext>(dependTypeFlags, property, GetDirectLink, GetTypeIndex);
            return (value, holder, context) => value.SelectMany(item => loader.Load(item, holder, context));
        }

        public static Func<SearchLevels<string>, IPropertyHolder, TContext, IEnumerable<Depend>> ParseSearchLevels(uint dependTypeFlags, PropertyInfo<SearchLevels<string>> property)
        {
            return new Declarations.Loaders.DependFromPropertyLoader<SearchLevels<string>, TContext>(dependTypeFlags, property, GetDirectLink).Load;
        }
    }

    /// <summary>The fill methods of item types.</summary>
    public abstract class ItemDependMethods<THolderContext, TContext>
        where TContext : DependLoadContext<THolderContext, TContext>
    {
        /// <summary>The item's dependencies are those of its own properties (none are taken from its children).</summary>
        public static void FillWithoutChildren(ITreeItem<string> item, Declarations.Types.ItemType<THolderContext, TContext> type, TContext context)
        {
            FillDependsFromProperties(type, context, item);
        }

        /// <summary>The item has no dependencies.</summary>
        public static void Empty(ITreeItem<string> item, Declarations.Types.ItemType<THolderContext, TContext> type, TContext context)
        {
        }

        protected static void FillDependsFromProperties(Declarations.Types.ItemType<THolderContext, TContext> type, TContext context, ITreeItem<string> item)
        {
            context.FillFromProperties(type, item);
        }

        /// <summary>Makes the owner depend on the target item (nothing when there is no target).</summary>
        protected static void AddDepend(ILoadModelObject owner, TContext context, ITreeItem<string> target, DependType type)
        {
            if (target == null)
                return;
            context.AddDepend(owner, new Depend(new DirectLink(target, target.GetSearchLevels()), type));
        }
    }
}

namespace Quest.Schema.Common.ModelLoad.Dependencies.Declarations.Loaders
{
    /// <summary>Makes the dependency on what a property value refers to.</summary>
    public class DependFromPropertyLoader<TValue, TContext>
    {
        private readonly DependType m_type;
        private readonly Func<TValue, TContext, DirectLink> m_getDirectLink;

        public DependFromPropertyLoader(uint dependTypeFlags, PropertyInfo property, Func<TValue, TContext, DirectLink> getDirectLink)
        {
            m_type = new DependType(dependTypeFlags, property);
            m_getDirectLink = getDirectLink;
        }

        public IEnumerable<Depend> Load(TValue value, IPropertyHolder holder, TContext context)
        {
            if (value == null)
                yield break;
            var link = m_getDirectLink(value, context);
            if (link != null)
                yield return new Depend(link, m_type);
        }
    }

    /// <summary>Makes the dependency on what a property value refers to, unless it is a system object.</summary>
    public sealed class DependFromWithoutSystemPropertyLoader<TValue, THolderContext, TContext> : DependFromPropertyLoader<TValue, TContext>
        where TContext : DependLoadContext<THolderContext, TContext>
    {
        private readonly Func<TValue, TContext, int> m_getTypeIndex;

        public DependFromWithoutSystemPropertyLoader(uint dependTypeFlags, PropertyInfo property, Func<TValue, TContext, DirectLink> getDirectLink,
            Func<TValue, TContext, int> getTypeIndex)
            : base(dependTypeFlags, property, getDirectLink)
        {
            m_getTypeIndex = getTypeIndex;
        }

        public new IEnumerable<Depend> Load(TValue value, IPropertyHolder holder, TContext context)
        {
            if (value == null || context.ObjectIsSystem(m_getTypeIndex(value, context)))
                return Enumerable.Empty<Depend>();
            return base.Load(value, holder, context);
        }
    }
}
