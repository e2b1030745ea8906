/*
 * Builds and queries an in-memory tree of model items for one database, with a level-1 root named
 * after the friendly name and children whose level is always one more than their parent's. Loaders
 * add items either under an explicit parent or under the item marked current for a level; marking
 * an item current clears every deeper level, so level-based adds always follow the latest branch.
 * Every added item gets a fresh link, so it can be found or dropped by link later. References are
 * resolved from the current item just above their first level, and unresolved ones can be turned
 * into whole paths that start at the server level.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Quest.Schema.Common.Interfaces;
using Quest.Schema.Common.Interfaces.Messaging;
using Quest.Schema.Common.Interfaces.Model;
using Quest.Schema.Common.Interfaces.Model.Dependencies;
using Quest.Schema.Common.Interfaces.ObjectProperties;
using Quest.Schema.Common.Interfaces.Tree;
using Quest.Schema.Common.Interfaces.Tree.Search;
using Quest.Schema.Common.Interfaces.Types;

namespace Quest.Schema.Common.Model
{
    /// <summary>What a platform tells the model about its types.</summary>
    public abstract class ModelContext
    {
        /// <summary>The main type of a type index, or null when the platform has no such type.</summary>
        public abstract TypeInfo GetMainType(int typeIndex);
    }

    /// <summary>The model of one database: a tree of items (server, database, ...) with their properties and dependencies.</summary>
    public class SingleModel<TDivisor, THolderContext> : ILoadModel<THolderContext>, IDependLoadModel<THolderContext>
    {
        /// <summary>
        /// Levels count from 1 at the root, so items added directly under the root sit at level 2,
        /// the level where whole paths begin.
        /// </summary>
        private const byte RootLevel = 1;

        private readonly ModelItem m_root;
        /// <summary>
        /// Holds at most one current item per level; after SetCurrent no level deeper than the item
        /// just set remains.
        /// </summary>
        private readonly Dictionary<byte, ModelItem> m_current = new Dictionary<byte, ModelItem>();
        /// <summary>
        /// Holds every item added through Add, keyed by its link; the root is never in it.
        /// </summary>
        private readonly Dictionary<int, ModelItem> m_links = new Dictionary<int, ModelItem>();
        private readonly List<Message> m_loadMessages = new List<Message>();
        /// <summary>
        /// Incremented before use, so the first added item gets link 1 and link 0 stays the root's
        /// alone.
        /// </summary>
        private int m_lastLink;

        public SingleModel(TDivisor divisor, FriendlyName friendlyName, ModelContext modelContext, THolderContext holderContext, bool storeInMemory)
        {
            Divisor = divisor;
            FriendlyName = friendlyName;
            ModelContext = modelContext;
            HolderContext = holderContext;
            StoreInMemory = storeInMemory;
            // The root has type index 0 and link 0, and its case-insensitive comparer passes down
            // to its children unless an Add call gives another.
            m_root = new ModelItem(SetCurrent, null, RootLevel, 0, friendlyName?.Name, StringComparer.InvariantCultureIgnoreCase, 0);
            // Registering the root as current lets Add(RootLevel, ...) work before any item has
            // been marked current.
            m_current[RootLevel] = m_root;
        }

        public TDivisor Divisor { get; }

        public FriendlyName FriendlyName { get; }

        public ModelContext ModelContext { get; }

        public THolderContext HolderContext { get; }

        /// <summary>The host asked to keep the objects in memory; this model always does.</summary>
        public bool StoreInMemory { get; }

        public ITreeItem<string> Tree
        {
            get { return m_root; }
        }

        public IEnumerable<Message> LoadMessages
        {
            get { return m_loadMessages; }
        }

        public ITreeItem<string> GetCurrentByLevel(byte level)
        {
            ModelItem item;
            return m_current.TryGetValue(level, out item) ? item : null;
        }

        private void SetCurrent(ModelItem item)
        {
            // The deeper levels are removed so that a later Add by level cannot attach to an item
            // of the branch left behind. ToList copies the keys first, because removing entries
            // while enumerating the dictionary would throw.
            m_current[item.Level] = item;
            foreach (var level in m_current.Keys.Where(level => level > item.Level).ToList())
                m_current.Remove(level);
        }

        #region Adding and dropping

        public ILoadModelObject Add(byte level, int typeIndex, string name)
        {
            return Add(level, typeIndex, name, null);
        }

        /// <summary>Adds an item under the current item of <paramref name="level"/>.</summary>
        public ILoadModelObject Add(byte level, int typeIndex, string name, IEqualityComparer<string> childrenComparer)
        {
            // The parent is the current item of the given level, so Add(2, ...) under a current
            // server creates a level-3 item. The new item does not become current until
            // SetCurrentForLevel is called on it.
            var parent = GetCurrentByLevel(level);
            if (parent == null)
                throw new InvalidOperationException(string.Format("No current item of level {0} to add '{1}' to", level, name));
            return Add(parent, typeIndex, name, childrenComparer);
        }

        public ILoadModelObject Add(ITreeItem<string> parent, int typeIndex, string name)
        {
            return Add(parent, typeIndex, name, null);
        }

        /// <summary>Adds an item under <paramref name="parent"/>; its children's names compare as its parent's do unless a comparer is given.</summary>
        public ILoadModelObject Add(ITreeItem<string> parent, int typeIndex, string name, IEqualityComparer<string> childrenComparer)
        {
            if (parent == null)
                throw new ArgumentNullException("parent", string.Format("No parent to add '{0}' to", name));
            // The parent must be a ModelItem; any other ITreeItem implementation makes this cast
            // throw.
            var parentItem = (ModelItem)parent;
            // The level is the parent's plus one. A null comparer takes over the comparer of the
            // parent's children, so name comparison stays the same down the tree.
            var item = new ModelItem(SetCurrent, parentItem, (byte)(parentItem.Level + 1), typeIndex, name,
                childrenComparer ?? parentItem.Children.Comparer, ++m_lastLink);
            parentItem.Children.Add(item);
            // Registering by link is what lets GetObjectByLink and DropByLink find the item later.
            m_links.Add(item.Link, item);
            return item;
        }

        /// <summary>Gives an object the type index its properties complete.</summary>
        internal void SetTypeIndex(ILoadModelObject obj, int typeIndex)
        {
            ((ModelItem)obj).TypeIndex = typeIndex;
        }

        /// <summary>Removes the object (and its children) from the model.</summary>
        public void DropByLink(int link)
        {
            ModelItem item;
            // An unknown link, including the root's link 0, is ignored.
            if (!m_links.TryGetValue(link, out item))
                return;
            // Every item in m_links came from Add and so has a parent.
            item.ParentItem.Children.Remove(item);
            Forget(item);
        }

        private void Forget(ModelItem item)
        {
            m_links.Remove(item.Link);
            // The current entry is removed only if it is this item. Current descendants are
            // cleared by the recursive calls below, so no dropped item stays current.
            if (GetCurrentByLevel(item.Level) == item)
                m_current.Remove(item.Level);
            foreach (ModelItem child in item.Children)
                Forget(child);
        }

        #endregion

        #region Finding

        public ILoadModelObject GetObject(ITreeItem<string> item)
        {
            return (ModelItem)item;
        }

        public ILoadModelObject GetObject(SearchLevels levels)
        {
            return (ModelItem)GetTreeItem(levels);
        }

        public ILoadModelObject GetObjectByLink(int link)
        {
            ModelItem item;
            return m_links.TryGetValue(link, out item) ? item : null;
        }

        /// <summary>The item a reference names, or null when it is not in the model.</summary>
        public ITreeItem<string> GetTreeItem(SearchLevels levels)
        {
            if (levels == null)
                return null;
            var path = levels.Path;
            // The walk starts at the current item one level above the reference's first level; a
            // path that begins at level 2 starts at the root. If any step finds no child, the
            // method returns null.
            var current = GetCurrentByLevel((byte)(path.BeginTreeLevel - 1));
            foreach (var level in path)
            {
                if (current == null)
                    return null;
                current = current.Children.FindItem(level);
            }
            return current;
        }

        /// <summary>
        /// A link to the item a reference names; a reference to an item that is not in the model gives a link that keeps
        /// its whole path when <paramref name="keepUnresolved"/> is set, and null otherwise.
        /// </summary>
        public SearchLink GetSearchLink(SearchLevels levels, bool keepUnresolved)
        {
            var item = GetTreeItem(levels);
            if (item != null)
                return item.GetSearchLink();
            // The unresolved link keeps the whole path together with the strong type index of the
            // reference's last level.
            return keepUnresolved && levels != null ? new SearchLink(GetWholePath(levels.Path), levels.LastLevelStrongTypeIndex) : null;
        }

        public DirectLink GetDirectLink(SearchLevels levels, bool keepUnresolved)
        {
            var item = GetTreeItem(levels);
            if (item != null)
                return new DirectLink(item, item.GetSearchLevels());
            return keepUnresolved && levels != null ? new DirectLink(null, GetWholePath(levels.Path)) : null;
        }

        public SearchLevels<string> ResolveLevels(SearchLevels levels, bool keepUnresolved)
        {
            var item = GetTreeItem(levels);
            if (item != null)
                return item.GetSearchLevels();
            return keepUnresolved && levels != null ? GetWholePath(levels.Path) : null;
        }

        /// <summary>The path from the server down: the current items above the reference's first level, then its own levels.</summary>
        private SearchLevels<string> GetWholePath(SearchLevels<string> path)
        {
            // A path that already begins at or above the server level is whole as it is.
            if (path.BeginTreeLevel <= ModelItem.PathBeginLevel)
                return path;
            var above = GetCurrentByLevel((byte)(path.BeginTreeLevel - 1));
            // With no current item above the path, or only the root above it, there is nothing to
            // prefix. Example: with current database db1 (level 3) under server srv, a path that
            // begins at level 4 with [dbo] becomes [srv, db1, dbo] starting at level 2.
            if (above == null || above.Level < ModelItem.PathBeginLevel)
                return path;
            var result = above.GetSearchLevels();
            foreach (var level in path)
                result.Add(level);
            return result;
        }

        /// <summary>The items found by going down from the current item of <paramref name="level"/> through each step of the path.</summary>
        public IEnumerable<ITreeItem<string>> GetAllItems(byte level, params ItemsIndex[] path)
        {
            // When the level has no current item, the sequence starts empty, so the result is
            // empty. An empty path returns the current item alone.
            IEnumerable<ITreeItem<string>> items = new[] { GetCurrentByLevel(level) }.Where(item => item != null);
            foreach (var step in path)
            {
                // Each step expands every item of the previous step into its children of that
                // step, and the list is built at once.
                items = items.SelectMany(item => item.Children.GetItems(step)).ToList();
            }
            return items;
        }

        #endregion

        public void AddLoadMessage(Message message)
        {
            m_loadMessages.Add(message);
        }
    }

    /// <summary>The model of one database with the divisor of its dependency pass.</summary>
    public class SingleModel<TDivisor, TDependDivisor, THolderContext> : SingleModel<TDivisor, THolderContext>
    {
        public SingleModel(TDivisor divisor, TDependDivisor dependDivisor, FriendlyName friendlyName, ModelContext modelContext,
            THolderContext holderContext, bool storeInMemory)
            : base(divisor, friendlyName, modelContext, holderContext, storeInMemory)
        {
            DependDivisor = dependDivisor;
        }

        public TDependDivisor DependDivisor { get; }
    }

    /// <summary>An item of the model tree and the object behind it.</summary>
    internal sealed class ModelItem : ITreeItem<string>, ILoadModelObject
    {
        /// <summary>The level where whole paths start: the server.</summary>
        internal const byte PathBeginLevel = 2;

        /// <summary>
        /// Supplied by the owning model, so that SetCurrentForLevel updates that model's current
        /// items.
        /// </summary>
        private readonly Action<ModelItem> m_setCurrent;

        public ModelItem(Action<ModelItem> setCurrent, ModelItem parent, byte level, int typeIndex, string name, IEqualityComparer<string> childrenComparer, int link)
        {
            m_setCurrent = setCurrent;
            ParentItem = parent;
            Level = level;
            TypeIndex = typeIndex;
            Index = name;
            Children = new TreeItemChildren<string>(childrenComparer);
            Link = link;
            // The content is built from the link, so it carries the same key the model uses in
            // m_links.
            Content = new TreeItemContent(link);
        }

        public ModelItem ParentItem { get; }

        public string Index { get; }

        public string Name
        {
            get { return Index; }
        }

        /// <summary>
        /// Settable inside the assembly because a loader completes the type index after the item is
        /// added.
        /// </summary>
        public int TypeIndex { get; internal set; }

        public byte Level { get; }

        public int Link { get; }

        public TreeItemContent Content { get; }

        public TreeItemChildren<string> Children { get; }

        public PropertyCollection Properties { get; } = new PropertyCollection();

        public DependCollection Depends { get; } = new DependCollection();

        public TreeItemStatus TreeItemStatus { get; set; }

        ITreeItem<string> ITreeItem<string>.Parent
        {
            get { return ParentItem; }
        }

        ILoadModelObject ILoadModelObject.Parent
        {
            get { return ParentItem; }
        }

        public ITreeItem<string> Item
        {
            get { return this; }
        }

        /// <summary>The objects are kept in memory: their changes need no saving.</summary>
        public void SaveProperties()
        {
        }

        public void SaveDepends()
        {
        }

        public SearchLevels<string> GetSearchLevels()
        {
            var levels = new List<SearchLevel<string>>();
            // Walks up to the server level and stops before the root. Inserting at the front keeps
            // the levels in top-down order; an item at level 4 gives three levels: server, level-3
            // item, itself.
            for (var item = this; item != null && item.Level >= PathBeginLevel; item = item.ParentItem)
                levels.Insert(0, new SearchLevel<string>(item.Index, item.TypeIndex));
            return new SearchLevels<string>(PathBeginLevel, levels.ToArray());
        }

        public SearchLink GetSearchLink()
        {
            return new SearchLink(GetSearchLevels(), TypeIndex);
        }

        public DirectLink GetDirectLink()
        {
            return new DirectLink(this, GetSearchLevels());
        }

        public IEnumerable<ILoadModelObject> GetChildren(int[] typeMasks)
        {
            // A child is kept when its type index matches any of the masks, so an empty mask array
            // gives no children. The list is built at once.
            return Children.Where(child => typeMasks.Any(mask => TypeInfo.Matches(mask, child.TypeIndex))).Cast<ILoadModelObject>().ToList();
        }

        public void SetCurrentForLevel()
        {
            // Calls back into the owning model, which makes this item current for its level and
            // clears all deeper levels.
            m_setCurrent(this);
        }

        public override string ToString()
        {
            return Index;
        }
    }
}
