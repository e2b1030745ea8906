using System;
using System.Collections.Generic;
using System.Text;
using Quest.Schema.Common.Interfaces;
using Quest.Schema.Common.Interfaces.Model;
using Quest.Schema.Common.Interfaces.ObjectProperties.PropertyValues;
using Quest.Schema.Common.Interfaces.Scripts;
using Quest.Schema.Common.Interfaces.Snapshot;
using Quest.Schema.Common.Interfaces.Snapshot.Data;
using Quest.Schema.Common.ModelLoad.Declarations.IdLoaders;
using Quest.Schema.Common.ModelLoad.Declarations.NameLoaders;
using Quest.Schema.Common.ModelLoad.Declarations.ObjectLoaders;
using Quest.Schema.Common.ModelLoad.Declarations.ParentSearchers;
using Quest.Schema.Common.ModelLoad.Load.Declarations.ParentSearchers;
using Quest.Schema.Common.ObjectProperties.Collection.Common;
using Quest.Schema.Common.Types.Properties.Common;
using Quest.Schema.MSSQL.Interfaces.Messages;
using Quest.Shared.Memorizing;
using Quest.Schema.Common.ModelLoad.Declarations;
using Quest.Schema.Common.ModelLoad.Declarations.PropertyLoaders;
using Quest.Schema.MSSQL.Interfaces;
using Quest.Schema.MSSQL.Snapshot;

namespace Quest.Schema.MSSQL.ModelLoad.LoadModel.Declarations.Process.ObjectLoaders
{
    using ObjectLoaderMultilinePropertyBase = Quest.Schema.Common.ModelLoad.Declarations.ObjectLoaders.ObjectLoaderMultilinePropertyBase<string,
        TwoPartDivisor<IntervalDivisor<System.Version>, TwoPartDivisor<ArrayDivisor<ServerEngineEditions>, ArrayDivisor<SnapshotLoadTypes>>>,
        TwoPartDivisor<IntervalDivisor<System.Version>, ArrayDivisor<ServerEngineEditions>>,
        PropertyHolderContext, FieldIndexes, LoadContext>;
    using PropertyLoaderCollection = Quest.Schema.Common.ObjectProperties.Collection.Common.PropertyDeclarationCollection<
        Quest.Schema.Common.ModelLoad.Declarations.PropertyLoaders.IProperty<TwoPartDivisor<IntervalDivisor<System.Version>, ArrayDivisor<ServerEngineEditions>>, PropertyHolderContext, FieldIndexes, LoadContext>,
        PropertyHolderContext>;
    using LoaderItemType = Quest.Schema.Common.Types.Properties.Common.ItemType<
        Quest.Schema.Common.ModelLoad.Declarations.PropertyLoaders.IProperty<TwoPartDivisor<IntervalDivisor<System.Version>, ArrayDivisor<ServerEngineEditions>>, PropertyHolderContext, FieldIndexes, LoadContext>,
        Quest.Schema.Common.ObjectProperties.Collection.Common.PropertyDeclarationCollection<
            Quest.Schema.Common.ModelLoad.Declarations.PropertyLoaders.IProperty<TwoPartDivisor<IntervalDivisor<System.Version>, ArrayDivisor<ServerEngineEditions>>, PropertyHolderContext, FieldIndexes, LoadContext>,
            PropertyHolderContext>>;
    using LoaderPropertySet = Quest.Schema.Common.Types.Properties.Common.PropertySet<
        Quest.Schema.Common.Types.Properties.Common.ItemType<
            Quest.Schema.Common.ModelLoad.Declarations.PropertyLoaders.IProperty<TwoPartDivisor<IntervalDivisor<System.Version>, ArrayDivisor<ServerEngineEditions>>, PropertyHolderContext, FieldIndexes, LoadContext>,
            Quest.Schema.Common.ObjectProperties.Collection.Common.PropertyDeclarationCollection<
                Quest.Schema.Common.ModelLoad.Declarations.PropertyLoaders.IProperty<TwoPartDivisor<IntervalDivisor<System.Version>, ArrayDivisor<ServerEngineEditions>>, PropertyHolderContext, FieldIndexes, LoadContext>,
                PropertyHolderContext>>,
        Quest.Schema.Common.ModelLoad.Declarations.PropertyLoaders.IProperty<TwoPartDivisor<IntervalDivisor<System.Version>, ArrayDivisor<ServerEngineEditions>>, PropertyHolderContext, FieldIndexes, LoadContext>,
        Quest.Schema.Common.ObjectProperties.Collection.Common.PropertyDeclarationCollection<
            Quest.Schema.Common.ModelLoad.Declarations.PropertyLoaders.IProperty<TwoPartDivisor<IntervalDivisor<System.Version>, ArrayDivisor<ServerEngineEditions>>, PropertyHolderContext, FieldIndexes, LoadContext>,
            PropertyHolderContext>>;
    using IdLoader = Quest.Schema.Common.ModelLoad.Declarations.IdLoaders.IdLoader<
        TwoPartDivisor<IntervalDivisor<System.Version>, ArrayDivisor<ServerEngineEditions>>, PropertyHolderContext, FieldIndexes, LoadContext>;
    using NameLoader = Quest.Schema.Common.ModelLoad.Declarations.NameLoaders.NameLoader<
        TwoPartDivisor<IntervalDivisor<System.Version>, ArrayDivisor<ServerEngineEditions>>, PropertyHolderContext, FieldIndexes, LoadContext>;
    using ParentSearcher = Quest.Schema.Common.ModelLoad.Load.Declarations.ParentSearchers.ParentSearcher<
        TwoPartDivisor<IntervalDivisor<System.Version>, ArrayDivisor<ServerEngineEditions>>, PropertyHolderContext, FieldIndexes, LoadContext>;

    /// <summary>
    /// This object loads body from the inner table and normalizes it before saving to model
    /// </summary>
    internal sealed class ObjectLoaderObjectPartBodiesOnly8: ObjectLoaderMultilinePropertyBase
    {
        /// <summary>
        /// Contains common property loaders
        /// </summary>
        private static readonly LoadedPropertyCollection ms_loadProperties
            = new LoadedPropertyCollection(LoadedPropertyTypes.Common,
                ObjProperty.Infos.AnsiNulls,
                ObjProperty.Infos.QuotedIdentifier,
                ObjProperty.Infos.Body,
                ObjProperty.Infos.ExecutePrincipalType,
                ObjProperty.Infos.ExecutePrincipal);

        /// <summary>
        /// Constructor
        /// </summary>
        public ObjectLoaderObjectPartBodiesOnly8()
        {
            // The cache gets GeneratePropertyLoadersCollection as its factory for building a
            // loader collection per type index. The factory depends on m_set, which is assigned
            // later in InternalInitialize.
            m_loadersCache =
                new
                    ObjectCache<int, PropertyLoaderCollection>(GeneratePropertyLoadersCollection);
        }

        /// <summary>
        /// Loads body
        /// </summary>
        /// <param name="parentContext">Parent search information</param>
        /// <param name="reader">Source of the information</param>
        /// <param name="context">Load context</param>
        /// <param name="scriptInfo">Script info about the object</param>
        /// <returns>Loaded object's body text</returns>
        protected override string LoadValue(ParentSearchContext parentContext, DataReader<FieldIndexes> reader,
            LoadContext context, ScriptInfo scriptInfo)
        {
            // Each row supplies one text block from the body field. The blocks are later gathered
            // into the list passed to FillObjectMultiLineProperties.
            return
                reader.GetValue<string>(Fields.ObjectBodies.body);
        }

        /// <summary>
        /// Internal method for fill object properties that are loaded on first stage
        /// Called maximum one time for any object and does not call if no properties obtained  
        /// </summary>
        /// <param name="obj">Object to be filled</param>
        /// <param name="reader">Source of the information about the object</param>
        /// <param name="context">Load Context</param>
        /// <param name="script">Script info</param>
        protected override void FillObjectSingleLineProperties(ILoadModelObject obj, DataReader<FieldIndexes> reader,
            LoadContext context, ScriptInfo script)
        {
            // The object's TypeIndex is the cache key. A type index with no item type in m_set
            // makes the factory throw.
            FillObject(reader, obj, context, m_loadersCache[obj.TypeIndex]);
        }

        /// <summary>
        /// Internal method for fill object properties that are loaded on second stage
        /// </summary>
        /// <param name="obj">Object to be partially filled</param>
        /// <param name="list">Text blocks returned from database</param>
        /// <param name="reader">Source of the information about the object</param>
        /// <param name="context">Load Context</param>
        /// <param name="script">Script info</param>
        protected override void FillObjectMultiLineProperties(ILoadModelObject obj, List<string> list, DataReader<FieldIndexes> reader, LoadContext context,
            ScriptInfo script)
        {
            // No text blocks means no body text was returned, so the body is set to the
            // PropertyDefaults.EncryptedBody default instead of an empty string, and normalization
            // is skipped.
            if (list.Count == 0)
            {
                obj.Properties.SetProperty(ObjProperty.Infos.Body,
                    Quest.Schema.MSSQL.Interfaces.ObjectProperties.PropertyDefaults.EncryptedBody);
                return;
            }
            // The total length is summed first so the StringBuilder is allocated once at its final
            // size. For example, blocks of 4000 and 1200 characters give a capacity of 5200.
            int capacity = 0;
            foreach (string s in list)
            {
                capacity += s.Length;
            }
            // Filling StringBuilder
            StringBuilder builder = new StringBuilder(capacity);
            foreach (string s in list)
            {
                builder.Append(s);
            }
            // Blocks are joined in list order with no separator, and NormalizeBody runs once on
            // the whole text rather than per block, so text that spans a block boundary is
            // normalized as one piece.
            obj.Properties.SetProperty(ObjProperty.Infos.Body,
                context.NormalizeBody(builder.ToString(), obj.GetSearchLevels()));
        }

        /// <summary>
        /// Keeps the property set from initialization so loader collections can be built per type
        /// index when the cache first needs them.
        /// </summary>
        protected override void InternalInitialize(LoaderPropertySet set, IdLoader idLoader, NameLoader nameLoader, ParentSearcher parentSearcher, int extraExtension)
        {
            base.InternalInitialize(set, idLoader, nameLoader, parentSearcher, extraExtension);
            // GeneratePropertyLoadersCollection reads m_set, so no lookup in m_loadersCache may
            // happen before this assignment. Until then m_set is null.
            m_set = set;
        }

        /// <summary>
        /// Generates property loader collection base on the object type
        /// NOTE:  it is very important to check if item type is defined
        /// </summary>
        /// <param name="value">Value of type index containing only common mask - used as a key for cache</param>
        /// <returns>Collection based on pattern</returns>
        private PropertyLoaderCollection
            GeneratePropertyLoadersCollection(int value)
        {
            LoaderItemType collection;
            // An unknown type index fails loudly here rather than yielding an empty loader
            // collection that would leave properties unset.
            if (!m_set.TryGetItemType(value, out collection))
            {
                throw new ApplicationException("Can't find item type");
            }
            // Only the properties listed in ms_loadProperties are taken from the item type's
            // pattern.
            return GetPropertyLoaders(collection, ms_loadProperties);
        }

        #region Fields
        /// <summary>
        /// Cache of different patterns
        /// </summary>
        private readonly ObjectCache<int, PropertyLoaderCollection>
            m_loadersCache;

        /// <summary>
        /// Collection of the object loader dictionary by patterns
        /// </summary>
        private LoaderPropertySet
            m_set;
        #endregion
    }
}
