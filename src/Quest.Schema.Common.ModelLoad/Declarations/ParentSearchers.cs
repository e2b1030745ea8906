using System;
using System.Collections.Generic;
using System.Linq;
using Quest.Schema.Common.Interfaces.Model;
using Quest.Schema.Common.Interfaces.Snapshot.Data;
using Quest.Schema.Common.Interfaces.Snapshot.Data.Structure;
using Quest.Schema.Common.Interfaces.Tree;
using Quest.Schema.Common.Interfaces.Tree.Search;
using Quest.Schema.Common.Interfaces.Types;
using Quest.Schema.Common.ModelLoad.Declarations.ParentSearchers;
using Quest.Schema.Common.ModelLoad.Load.Declarations.ParentSearchers.ParentClasses;
using Quest.Schema.Common.Snapshot.Structure;

namespace Quest.Schema.Common.ModelLoad.Declarations.ParentSearchers
{
    /// <summary>The parent found for the current row of a script, kept from row to row.</summary>
    public sealed class ParentSearchContext
    {
        private readonly ISingleModel m_model;
        private ITreeItem<string> m_parent;
        private int m_orderIndex;

        public ParentSearchContext(ISingleModel model)
        {
            m_model = model;
        }

        public ITreeItem<string> Parent
        {
            get { return m_parent; }
            set
            {
                if (!ReferenceEquals(m_parent, value))
                    m_orderIndex = 0;
                m_parent = value;
            }
        }

        /// <summary>The snapshot ids the parent was found by.</summary>
        public int[] ParentIndexes { get; set; }

        /// <summary>True when the current row has another parent than the row before.</summary>
        public bool IsParentChanged { get; set; }

        public ILoadModelObject ParentObject
        {
            get { return m_parent == null ? null : m_model.GetObject(m_parent); }
        }

        /// <summary>The position (from 0) of the next child loaded under the current parent.</summary>
        public int GetNextOrderIndexForParent()
        {
            return m_orderIndex++;
        }
    }
}

namespace Quest.Schema.Common.Snapshot.Structure
{
    /// <summary>A script whose rows name their parent by its id.</summary>
    public interface IFieldIndexesWithParentId<TFieldIndexes>
    {
        Field<int, TFieldIndexes> parent_id { get; }
    }

    /// <summary>A script whose rows name their parent by its id and a minor id (a column, an index, a parameter...).</summary>
    public interface IFieldIndexesWithMinorId<TFieldIndexes> : IFieldIndexesWithParentId<TFieldIndexes>
    {
        Field<int, TFieldIndexes> minor_id { get; }
    }

    /// <summary>A script whose rows name their parent (an owner) by its name.</summary>
    public interface IFieldIndexesWithParent<TFieldIndexes>
    {
        Field<string, TFieldIndexes> parent { get; }
    }

    /// <summary>A script whose rows name their parent by its class (database, object, column, schema...), id and minor id.</summary>
    public interface IFieldIndexesWithClass<TFieldIndexes>
    {
        Field<int, TFieldIndexes> obj_class { get; }

        Field<int, TFieldIndexes> parent_id { get; }

        Field<int, TFieldIndexes> minor_id { get; }
    }
}

namespace Quest.Schema.Common.ModelLoad.Load.Declarations.ParentSearchers
{
    /// <summary>Finds the parent of the object a script's row describes.</summary>
    public abstract class ParentSearcher<TDivisor, THolderContext, TFieldIndexes, TContext>
        where TContext : LoadContext<TDivisor, THolderContext>
    {
        public abstract void GetParent(DataReader<TFieldIndexes> reader, TContext context, ParentSearchContext searchContext);

        /// <summary>The parent of the current row.</summary>
        public ITreeItem<string> GetParent(DataReader<TFieldIndexes> reader, TContext context)
        {
            var searchContext = new ParentSearchContext(context.Model);
            GetParent(reader, context, searchContext);
            return searchContext.Parent;
        }

        protected static void SetParent(ParentSearchContext searchContext, ITreeItem<string> parent)
        {
            searchContext.IsParentChanged = !ReferenceEquals(searchContext.Parent, parent);
            searchContext.Parent = parent;
        }
    }

    /// <summary>The parent is the current item of a tree level (2: the server, 3: the database).</summary>
    public class ParentSearcherByTreeLevel<TDivisor, THolderContext, TFieldIndexes, TContext> : ParentSearcher<TDivisor, THolderContext, TFieldIndexes, TContext>
        where TContext : LoadContext<TDivisor, THolderContext>
    {
        private readonly byte m_level;

        public ParentSearcherByTreeLevel(byte level)
        {
            m_level = level;
        }

        public override void GetParent(DataReader<TFieldIndexes> reader, TContext context, ParentSearchContext searchContext)
        {
            SetParent(searchContext, context.Model.GetCurrentByLevel(m_level));
        }
    }

    /// <summary>The parent is the object of a type with the ids that the row's fields give.</summary>
    public class ParentSearcherByFields<TDivisor, THolderContext, TFieldIndexes, TContext> : ParentSearcher<TDivisor, THolderContext, TFieldIndexes, TContext>
        where TContext : LoadContext<TDivisor, THolderContext>
    {
        private readonly TypeInfo m_parentType;
        private readonly List<Field<int, TFieldIndexes>> m_fields = new List<Field<int, TFieldIndexes>>();

        public ParentSearcherByFields(TypeInfo parentType)
        {
            m_parentType = parentType;
        }

        protected Field<int, TFieldIndexes>[] FieldsArray
        {
            get { return m_fields.ToArray(); }
        }

        public void Add(Field<int, TFieldIndexes> field)
        {
            m_fields.Add(field);
        }

        public void AddFieldIndex(Field<int, TFieldIndexes> field)
        {
            Add(field);
        }

        /// <summary>Looks the parent up when the row's ids differ from those of the row before.</summary>
        public override void GetParent(DataReader<TFieldIndexes> reader, TContext context, ParentSearchContext searchContext)
        {
            int[] indexes = ReadIndexes(reader, FieldsArray);
            searchContext.IsParentChanged = searchContext.ParentIndexes == null || !CheckEquals(indexes, searchContext.ParentIndexes);
            if (searchContext.IsParentChanged)
            {
                searchContext.ParentIndexes = indexes;
                searchContext.Parent = InternalGetParent(context, indexes);
            }
        }

        protected virtual ITreeItem<string> InternalGetParent(TContext context, int[] indexes)
        {
            return InternalGetParent(context, indexes, m_parentType.Index);
        }

        protected virtual ITreeItem<string> InternalGetParent(TContext context, int[] indexes, int parentTypeIndex)
        {
            return context.GetObjectById(parentTypeIndex, indexes);
        }

        protected static T[] ReadIndexes<T>(DataReader<TFieldIndexes> reader, Field<T, TFieldIndexes>[] fields)
        {
            return fields.Select(reader.GetValue).ToArray();
        }

        protected static bool CheckEquals<T>(T[] one, T[] other)
        {
            return one.SequenceEqual(other);
        }
    }

    /// <summary>
    /// The parent is found by names (granular load): the row's name fields make a path of levels that starts at a tree
    /// level; a parent that is not in the model is handed to <see cref="HandleMissedGranularParent"/>.
    /// </summary>
    public class ParentSearcherByFieldsGranular<TDivisor, THolderContext, TFieldIndexes, TContext> : ParentSearcher<TDivisor, THolderContext, TFieldIndexes, TContext>
        where TContext : LoadContext<TDivisor, THolderContext>
    {
        private readonly byte m_beginTreeLevel;
        private readonly List<KeyValuePair<Field<string, TFieldIndexes>, int>> m_fields = new List<KeyValuePair<Field<string, TFieldIndexes>, int>>();

        public ParentSearcherByFieldsGranular(byte beginTreeLevel)
        {
            m_beginTreeLevel = beginTreeLevel;
        }

        public void Add(Field<string, TFieldIndexes> nameField, int typeIndex)
        {
            m_fields.Add(new KeyValuePair<Field<string, TFieldIndexes>, int>(nameField, typeIndex));
        }

        public override void GetParent(DataReader<TFieldIndexes> reader, TContext context, ParentSearchContext searchContext)
        {
            var levels = new SearchLevels<string>(m_beginTreeLevel,
                m_fields.Select(field => new SearchLevel<string>(reader.GetValue(field.Key), field.Value)).ToArray());
            var parent = context.Model.GetTreeItem(levels) ?? HandleMissedGranularParent(levels, context);
            SetParent(searchContext, parent);
        }

        /// <summary>The parent to use when the row names one that is not in the model: none.</summary>
        protected virtual ITreeItem<string> HandleMissedGranularParent(SearchLevels<string> levels, TContext context)
        {
            return null;
        }
    }

    /// <summary>The parent is a securable named by its class, id and minor id (permissions, extended properties).</summary>
    public class ParentSearcherByObjectClass<TDivisor, THolderContext, TFieldIndexes, TContext> : ParentSearcherByFields<TDivisor, THolderContext, TFieldIndexes, TContext>
        where TContext : LoadContext<TDivisor, THolderContext>
    {
        public ParentSearcherByObjectClass(IFieldIndexesWithClass<TFieldIndexes> fieldIndexes)
            : base(null)
        {
            Add(fieldIndexes.obj_class);
            Add(fieldIndexes.parent_id);
            Add(fieldIndexes.minor_id);
        }

        protected override ITreeItem<string> InternalGetParent(TContext context, int[] indexes)
        {
            return GetParent(context, indexes);
        }

        /// <summary>
        /// The securable of <c>[class, id, minor id]</c>: the class gives the types to go through, one id more for each
        /// (a column is the object's column with the minor id); a class without types is the current item of its tree level.
        /// </summary>
        public static ITreeItem<string> GetParent(TContext context, int[] indexes)
        {
            var classInfo = context.ParentClasses[indexes[0]];
            if (classInfo == null)
                return null;
            if (classInfo.SearchLevelTypes.Count == 0)
                return context.Model.GetCurrentByLevel(classInfo.BeginTreeLevel);
            ITreeItem<string> result = null;
            for (int level = 0; level < classInfo.SearchLevelTypes.Count; level++)
            {
                if (indexes.Length < level + 2)
                    return null;
                result = context.GetObjectById(classInfo.SearchLevelTypes[level], indexes.Skip(1).Take(level + 1).ToArray());
                if (result == null)
                    return null;
            }
            return result;
        }
    }
}

namespace Quest.Schema.Common.ModelLoad.Load.Declarations.ParentSearchers.ParentClasses
{
    /// <summary>A class of securables: its number, name, tree level and the types its ids go through.</summary>
    public sealed class ParentClassInfo
    {
        public ParentClassInfo(short index, string name, byte beginTreeLevel, int[] searchLevelTypes, ParentClassInfoDictionary dictionary)
        {
            Index = index;
            Name = name;
            BeginTreeLevel = beginTreeLevel;
            SearchLevelTypes = searchLevelTypes;
            dictionary.Add(this);
        }

        public short Index { get; }

        public string Name { get; }

        public byte BeginTreeLevel { get; }

        public IReadOnlyList<int> SearchLevelTypes { get; }
    }

    public sealed class ParentClassInfoDictionary
    {
        private readonly Dictionary<int, ParentClassInfo> m_classes = new Dictionary<int, ParentClassInfo>();

        public ParentClassInfoDictionary(string name)
        {
            Name = name;
        }

        public string Name { get; }

        internal void Add(ParentClassInfo info)
        {
            m_classes.Add(info.Index, info);
        }

        /// <summary>The class of the number, or null when there is none.</summary>
        public ParentClassInfo this[int index]
        {
            get
            {
                ParentClassInfo info;
                return m_classes.TryGetValue(index, out info) ? info : null;
            }
        }
    }
}
