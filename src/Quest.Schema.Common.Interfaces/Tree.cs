using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using Quest.Schema.Common.Interfaces.Tree.Search;
using Quest.Schema.Common.Interfaces.Types;

namespace Quest.Schema.Common.Interfaces.Tree
{
    /// <summary>
    /// The values are separate bits, so they combine: Suspect | Missing is 5 and keeps both.
    /// </summary>
    [Flags]
    public enum TreeItemStatus
    {
        None = 0,
        Suspect = 1,
        Unable = 2,
        Missing = 4
    }

    /// <summary>What stands behind a tree item: the link id of its model object.</summary>
    public sealed class TreeItemContent
    {
        public TreeItemContent(int linkId)
        {
            LinkId = linkId;
        }

        public int LinkId { get; }
    }

    /// <summary>A node of the model tree: root (level 1), server (2), database (3), database children (4), ...</summary>
    public interface ITreeItem<T>
    {
        /// <summary>The name of the item among its parent's children.</summary>
        T Index { get; }

        int TypeIndex { get; }

        byte Level { get; }

        ITreeItem<T> Parent { get; }

        TreeItemChildren<T> Children { get; }

        TreeItemContent Content { get; }

        SearchLink GetSearchLink();

        SearchLevels<T> GetSearchLevels();
    }

    /// <summary>The children of a tree item, in the order they were added; names are compared with the parent's comparer.</summary>
    public sealed class TreeItemChildren<T> : IEnumerable<ITreeItem<T>>
    {
        /// <summary>
        /// Insertion order is kept and names are not checked for duplicates. With two children of
        /// the same name and type, FindItem returns the one added first.
        /// </summary>
        private readonly List<ITreeItem<T>> m_items = new List<ITreeItem<T>>();

        public TreeItemChildren(IEqualityComparer<T> comparer)
        {
            // A null comparer falls back to the default one, which for strings compares ordinally
            // and case-sensitively.
            Comparer = comparer ?? EqualityComparer<T>.Default;
        }

        public IEqualityComparer<T> Comparer { get; }

        public int Count
        {
            get { return m_items.Count; }
        }

        public void Add(ITreeItem<T> item)
        {
            m_items.Add(item);
        }

        public bool Remove(ITreeItem<T> item)
        {
            return m_items.Remove(item);
        }

        /// <summary>The child with the level's name whose type answers the level's type; null when there is none.</summary>
        public ITreeItem<T> FindItem(SearchLevel<T> level)
        {
            // This is a linear scan. The level's type goes first and the child's type second to
            // TypeInfo.Matches.
            return m_items.FirstOrDefault(item => Comparer.Equals(item.Index, level.Index) && TypeInfo.Matches(level.TypeIndex, item.TypeIndex));
        }

        public bool TryGetItem(SearchLevel<T> level, out ITreeItem<T> item)
        {
            item = FindItem(level);
            return item != null;
        }

        public IEnumerable<ITreeItem<T>> GetItems(ItemsIndex index)
        {
            // The result is returned as a list, so it stays fixed when children are added or
            // removed later.
            return m_items.Where(item => index.Matches(item.TypeIndex)).ToList();
        }

        public IEnumerable<ITreeItem<T>> GetItems(int typeIndex)
        {
            return m_items.Where(item => TypeInfo.Matches(typeIndex, item.TypeIndex)).ToList();
        }

        public IEnumerator<ITreeItem<T>> GetEnumerator()
        {
            // This enumerates a copy, so a child may be added or removed inside a foreach over
            // this collection without breaking the loop.
            return m_items.ToList().GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }
}

namespace Quest.Schema.Common.Interfaces.Tree.Search
{
    /// <summary>A reference to a tree item: a path of names (<see cref="SearchLevels{T}"/>) or a link to an item (<see cref="SearchLink"/>).</summary>
    public abstract class SearchLevels
    {
        /// <summary>The tree level where a name-only reference to an external assembly starts (database children).</summary>
        public const byte AssemblyExternalDependencyMinLevel = 4;

        /// <summary>The type index of the referenced item, as exactly as it is known.</summary>
        public abstract int LastLevelStrongTypeIndex { get; }

        /// <summary>The path of names of the reference.</summary>
        public abstract SearchLevels<string> Path { get; }

        /// <summary>
        /// Only the paths count here. A SearchLink equals a SearchLevels&lt;string&gt; with the
        /// same path, and the SearchLink's own type index is ignored.
        /// </summary>
        public override bool Equals(object obj)
        {
            var other = obj as SearchLevels;
            return !ReferenceEquals(other, null) && Path.SamePath(other.Path);
        }

        /// <summary>
        /// This agrees with Equals, because both treat names ignoring case.
        /// </summary>
        public override int GetHashCode()
        {
            return Path.PathHashCode();
        }
    }

    /// <summary>One step of a path: a name and the type (or search type) of the item.</summary>
    public sealed class SearchLevel<T>
    {
        public SearchLevel(T index, int typeIndex)
        {
            Index = index;
            TypeIndex = typeIndex;
        }

        public T Index { get; }

        public int TypeIndex { get; }

        public override string ToString()
        {
            return Convert.ToString(Index);
        }
    }

    /// <summary>A path of names whose first step is a child of the current item of level <see cref="BeginTreeLevel"/> - 1.</summary>
    public sealed class SearchLevels<T> : SearchLevels, IEnumerable<SearchLevel<T>>
    {
        private readonly List<SearchLevel<T>> m_levels = new List<SearchLevel<T>>();

        /// <summary>
        /// Paths start at level 4 unless told otherwise, so their first step is a child of the
        /// current database (level 3).
        /// </summary>
        public SearchLevels()
            : this((byte)4)
        {
        }

        /// <summary>
        /// The levels are copied into the path's own list, so the array passed in can change later
        /// without affecting the path.
        /// </summary>
        public SearchLevels(byte beginTreeLevel, params SearchLevel<T>[] levels)
        {
            BeginTreeLevel = beginTreeLevel;
            m_levels.AddRange(levels);
        }

        public SearchLevels(params SearchLevel<T>[] levels)
            : this((byte)4, levels)
        {
        }

        public byte BeginTreeLevel { get; }

        public int Count
        {
            get { return m_levels.Count; }
        }

        public SearchLevel<T> this[int index]
        {
            get { return m_levels[index]; }
        }

        /// <summary>
        /// An empty path has no last level. Reading it throws ArgumentOutOfRangeException, and so
        /// do LastLevelTypeIndex and LastLevelStrongTypeIndex.
        /// </summary>
        public SearchLevel<T> LastLevel
        {
            get { return m_levels[m_levels.Count - 1]; }
        }

        public int LastLevelTypeIndex
        {
            get { return LastLevel.TypeIndex; }
        }

        public override int LastLevelStrongTypeIndex
        {
            get { return LastLevelTypeIndex; }
        }

        public override SearchLevels<string> Path
        {
            // A string path is returned as it is, not copied, so adding to the result adds to this
            // path. Other types get a new path with their names as strings.
            get { return this as SearchLevels<string> ?? new SearchLevels<string>(BeginTreeLevel, m_levels.Select(level => new SearchLevel<string>(Convert.ToString(level.Index), level.TypeIndex)).ToArray()); }
        }

        public void Add(T index, int typeIndex)
        {
            m_levels.Add(new SearchLevel<T>(index, typeIndex));
        }

        public void Add(SearchLevel<T> level)
        {
            m_levels.Add(level);
        }

        /// <summary>The names of the path, one list per level (the name as it may be written in a body).</summary>
        public List<List<string>> GetNames()
        {
            // Each level gives a list holding its one name: [dbo].[T] gives [["dbo"], ["T"]].
            return m_levels.Select(level => new List<string> { Convert.ToString(level.Index) }).ToList();
        }

        public SearchLevels<T> Clone()
        {
            // Only the list is new. The levels themselves are shared, which their read-only
            // properties allow.
            return new SearchLevels<T>(BeginTreeLevel, m_levels.ToArray());
        }

        internal bool SamePath(SearchLevels<T> other)
        {
            // The count check matters because Zip stops at the shorter path, so a prefix would
            // otherwise match. Names are compared ignoring case, and type indexes exactly.
            return BeginTreeLevel == other.BeginTreeLevel && Count == other.Count &&
                m_levels.Zip(other.m_levels, (one, two) => string.Equals(Convert.ToString(one.Index), Convert.ToString(two.Index), StringComparison.OrdinalIgnoreCase) && one.TypeIndex == two.TypeIndex).All(same => same);
        }

        internal int PathHashCode()
        {
            // The hash starts from the begin level and folds in each name as hash * 31 + name
            // hash. For example, begin 2 with names hashing to a and b gives (2 * 31 + a) * 31 +
            // b. Type indexes are left out, which still agrees with SamePath. A null name throws
            // here.
            return m_levels.Aggregate((int)BeginTreeLevel, (hash, level) => hash * 31 + StringComparer.OrdinalIgnoreCase.GetHashCode(Convert.ToString(level.Index)));
        }

        public IEnumerator<SearchLevel<T>> GetEnumerator()
        {
            // Unlike TreeItemChildren, this enumerates the live list, so adding a level inside a
            // foreach over this path throws.
            return m_levels.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

        public override string ToString()
        {
            // For example, "[dbo].[T]".
            return string.Join(".", m_levels.Select(level => "[" + level + "]"));
        }
    }

    /// <summary>
    /// A reference kept in the model: the whole path of the referenced item from the server down, and the item itself once
    /// it is found (a granular reference may name an item that is not, or not yet, in the model).
    /// </summary>
    public sealed class SearchLink : SearchLevels
    {
        private readonly SearchLevels<string> m_path;
        private readonly int m_typeIndex;

        /// <summary>
        /// The path is kept as given, not copied. The type index is kept apart from the path's last
        /// level, and it is what LastLevelStrongTypeIndex answers.
        /// </summary>
        public SearchLink(SearchLevels<string> path, int typeIndex)
        {
            m_path = path;
            m_typeIndex = typeIndex;
        }

        public override int LastLevelStrongTypeIndex
        {
            get { return m_typeIndex; }
        }

        public override SearchLevels<string> Path
        {
            get { return m_path; }
        }

        public override string ToString()
        {
            return m_path.ToString();
        }
    }

    /// <summary>A resolved reference used by dependencies: the item, or (broken) only the path that was not found.</summary>
    public sealed class DirectLink
    {
        public DirectLink(ITreeItem<string> item, SearchLevels<string> path)
        {
            Item = item;
            Path = path;
        }

        public ITreeItem<string> Item { get; }

        public SearchLevels<string> Path { get; }

        public bool IsBroken
        {
            get { return Item == null; }
        }

        /// <summary>Links are equal when they reach the same item (or, broken, name the same path).</summary>
        public override bool Equals(object obj)
        {
            var other = obj as DirectLink;
            // A resolved link equals only a link to the very same item, whatever its path. A
            // broken link equals only a broken one with the same path. A resolved link and a
            // broken link are never equal.
            return other != null && (Item != null ? ReferenceEquals(Item, other.Item) : other.Item == null && Path.Equals(other.Path));
        }

        public override int GetHashCode()
        {
            // The identity hash matches the ReferenceEquals test in Equals, even if the item
            // overrides GetHashCode.
            return Item != null ? RuntimeHelpers.GetHashCode(Item) : Path.GetHashCode();
        }

        public override string ToString()
        {
            return Path.ToString();
        }
    }
}
