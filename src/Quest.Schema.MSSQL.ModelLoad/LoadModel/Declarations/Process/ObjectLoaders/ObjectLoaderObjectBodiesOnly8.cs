/*
 * Loads object body text from rows read through Fields.ObjectBodies and stores it on model
 * objects. The body arrives split over several rows: LoadValue takes each row's chunk, and
 * FillObjectMultiLineProperties joins the chunks in list order into one normalized Body property.
 * When the search context has no parent, GetFillingObject picks the target from the row's type and
 * minor_id; for some procedure rows it creates a new numbered child object. InternalInitialize
 * must run before any row is handled, because it sets the searchers and the property set that the
 * loader cache reads.
 */
namespace Quest.Schema.MSSQL.ModelLoad.LoadModel.Declarations.Process.ObjectLoaders
{
    using System;
    using System.Collections.Generic;
    using System.Globalization;
    using System.Text;
    using Quest.Schema.Common.Interfaces;
    using Quest.Schema.Common.Interfaces.Model;
    using Quest.Schema.Common.Interfaces.ObjectProperties;
    using Quest.Schema.Common.Interfaces.Scripts;
    using Quest.Schema.Common.Interfaces.Snapshot;
    using Quest.Schema.Common.Interfaces.Snapshot.Data;
    using Quest.Schema.Common.Interfaces.Tree;
    using Quest.Schema.Common.ModelLoad;
    using Quest.Schema.Common.ModelLoad.Declarations;
    using Quest.Schema.Common.ModelLoad.Declarations.IdLoaders;
    using Quest.Schema.Common.ModelLoad.Declarations.NameLoaders;
    using Quest.Schema.Common.ModelLoad.Declarations.ObjectLoaders;
    using Quest.Schema.Common.ModelLoad.Declarations.ParentSearchers;
    using Quest.Schema.Common.ModelLoad.Declarations.PropertyLoaders;
    using Quest.Schema.Common.ModelLoad.Load.Declarations.ParentSearchers;
    using Quest.Schema.Common.ObjectProperties.Collection.Common;
    using Quest.Schema.Common.Types.Properties.Common;
    using Quest.Schema.MSSQL.Interfaces;
    using Quest.Schema.MSSQL.Interfaces.ObjectProperties;
    using Quest.Schema.MSSQL.ModelLoad.LoadModel.Declarations.Process.ParentSearchers;
    using Quest.Schema.MSSQL.Snapshot;
    using Quest.Shared.Memorizing;

    /// <summary>
    /// The generic arguments fix the base loader to string values. Each row contributes one string
    /// chunk to a multi-line property.
    /// </summary>
    internal sealed class ObjectLoaderObjectBodiesOnly8 :
        ObjectLoaderMultilinePropertyBase<string, TwoPartDivisor<IntervalDivisor<Version>, TwoPartDivisor<ArrayDivisor<ServerEngineEditions>, ArrayDivisor<SnapshotLoadTypes>>>,
            TwoPartDivisor<IntervalDivisor<Version>, ArrayDivisor<ServerEngineEditions>>, PropertyHolderContext, FieldIndexes, LoadContext>
    {
        /// <summary>
        /// Type index given to the model when a numbered child of a procedure is created. It is
        /// passed as is to context.Model.Add.
        /// </summary>
        private const int NumberedProcedureTypeIndex = 67371008;

        /// <summary>
        /// Passed with each item type to GetPropertyLoaders, so the single-line fill works with
        /// these four properties: Encrypted, AnsiNulls, QuotedIdentifier and Schemabound.
        /// </summary>
        private readonly static LoadedPropertyCollection ms_loadProperties = new LoadedPropertyCollection(LoadedPropertyTypes.None,
            ObjProperty.Infos.Encrypted,
            ObjProperty.Infos.AnsiNulls,
            ObjProperty.Infos.QuotedIdentifier,
            ObjProperty.Infos.Schemabound);

        /// <summary>
        /// Set in InternalInitialize and used for rows whose type is "P " or "RF". It stays null
        /// until initialization.
        /// </summary>
        private ParentSearcher<TwoPartDivisor<IntervalDivisor<Version>, ArrayDivisor<ServerEngineEditions>>, PropertyHolderContext, FieldIndexes, LoadContext> m_procedureSearcher;
        /// <summary>
        /// Set in InternalInitialize as a minor_id searcher for columns. It serves rows whose type
        /// is "U " or "TF".
        /// </summary>
        private ParentSearcher<TwoPartDivisor<IntervalDivisor<Version>, ArrayDivisor<ServerEngineEditions>>, PropertyHolderContext, FieldIndexes, LoadContext> m_columnSearcher;

        /// <summary>
        /// Keyed by the object's TypeIndex, so each type's loader collection is built once and then
        /// reused.
        /// </summary>
        private readonly ObjectCache<int, PropertyDeclarationCollection<IProperty<TwoPartDivisor<IntervalDivisor<Version>, ArrayDivisor<ServerEngineEditions>>,
            PropertyHolderContext, FieldIndexes, LoadContext>, PropertyHolderContext>> m_loadersCache;

        private PropertySet<ItemType<IProperty<TwoPartDivisor<IntervalDivisor<Version>, ArrayDivisor<ServerEngineEditions>>, PropertyHolderContext, FieldIndexes, LoadContext>,
            PropertyDeclarationCollection<IProperty<TwoPartDivisor<IntervalDivisor<Version>, ArrayDivisor<ServerEngineEditions>>, PropertyHolderContext, FieldIndexes, LoadContext>, PropertyHolderContext>>,
            IProperty<TwoPartDivisor<IntervalDivisor<Version>, ArrayDivisor<ServerEngineEditions>>, PropertyHolderContext, FieldIndexes, LoadContext>,
            PropertyDeclarationCollection<IProperty<TwoPartDivisor<IntervalDivisor<Version>, ArrayDivisor<ServerEngineEditions>>, PropertyHolderContext, FieldIndexes, LoadContext>, PropertyHolderContext>> m_set;

        public ObjectLoaderObjectBodiesOnly8()
            : base()
        {
            // The factory reads m_set. A cache miss before InternalInitialize therefore finds
            // m_set still null.
            m_loadersCache = new ObjectCache<int, PropertyDeclarationCollection<IProperty<TwoPartDivisor<IntervalDivisor<Version>,
            ArrayDivisor<ServerEngineEditions>>, PropertyHolderContext, FieldIndexes, LoadContext>, PropertyHolderContext>>(GeneratePropertyLoadersCollection);
        }

        protected override string LoadValue(ParentSearchContext parentContext, DataReader<FieldIndexes> reader, LoadContext context, ScriptInfo scriptInfo)
        {
            return reader.GetValue<string>(Fields.ObjectBodies.body);
        }

        /// <summary>
        /// Returns the object that the current row fills. A known parent is left to the base
        /// loader; otherwise the row's type column chooses the searcher.
        /// </summary>
        protected override ILoadModelObject GetFillingObject(ParentSearchContext searchContext, LoadContext context, DataReader<FieldIndexes> reader)
        {
            if (object.ReferenceEquals(searchContext.Parent, null))
            {
                String objType = reader.GetValue<String>(Fields.ObjectBodies.type);

                switch (objType)
                {
                    case "P ":
                    case "RF":
                        // For these types minor_id decides the target. A value of 1 means the
                        // procedure itself, 2 or more means a numbered child, and 0 or a negative
                        // value falls through to the exception.
                        Int32 minorId = reader.GetValue<Int32>(Fields.ObjectBodies.minor_id);
                        if (minorId == 1)
                        {
                            return context.Model.GetObject(m_procedureSearcher.GetParent(reader, context));
                        }
                        else if (minorId >= 2)
                        {
                            ITreeItem<String> parent = m_procedureSearcher.GetParent(reader, context);
                            // The child is named by its number in invariant culture. For example,
                            // minor_id 3 creates a child named "3" under the procedure found by
                            // the searcher.
                            ILoadModelObject obj = context.Model.Add(parent, NumberedProcedureTypeIndex, minorId.ToString(CultureInfo.InvariantCulture));
                            // The id key reuses the parent's indexes with the last one swapped for
                            // minor_id. For example, indexes (5, 1) with minor_id 3 become (5, 3),
                            // so later rows can find this child.
                            context.AddObjectToIdDictionary(obj.Item, searchContext.ParentIndexes.RemoveFromEnd().AddToEnd(minorId));
                            return obj;
                        }

                        throw new ApplicationException("Error during create numbered procedure");

                    case "U ":
                    case "TF":
                        return context.Model.GetObject(m_columnSearcher.GetParent(reader, context));
                }

                // Any other type code reaching this point with no parent stops the load.
                throw new NotSupportedException("Wrong logical branch.");
            }

            return base.GetFillingObject(searchContext, context, reader);
        }

        /// <summary>
        /// Single-line properties come from the cached loader collection for the object's type. The
        /// collection is built on the first request for that type.
        /// </summary>
        protected override void FillObjectSingleLineProperties(ILoadModelObject obj, DataReader<FieldIndexes> reader, LoadContext context, ScriptInfo script)
        {
            FillObject(reader, obj, context, m_loadersCache.GetValue(obj.TypeIndex));
        }

        /// <summary>
        /// Receives every chunk collected for the object, in the order the rows were read.
        /// </summary>
        protected override void FillObjectMultiLineProperties(ILoadModelObject obj, List<string> list, DataReader<FieldIndexes> reader, LoadContext context, ScriptInfo script)
        {
            // An empty list means no body text came back. The body is then set to the
            // encrypted-body default instead of an empty string.
            if (list.Count == 0)
            {
                obj.Properties.SetProperty(ObjProperty.Infos.Body, PropertyDefaults.EncryptedBody);
            }
            else
            {
                // The capacity is summed first so the builder does not grow while appending. For
                // example, chunks of 4000 and 1200 characters give a capacity of 5200.
                int totalLength = 0;
                foreach (var item in list)
                    totalLength += item.Length;

                var sb = new StringBuilder(totalLength);
                foreach (var item in list)
                    sb.Append(item);

                // The joined text goes through context.NormalizeBody with the object's search
                // levels before it is stored.
                obj.Properties.SetProperty<String>(ObjProperty.Infos.Body, context.NormalizeBody(sb.ToString(), obj.GetSearchLevels()));
            }
        }


        protected override void InternalInitialize(PropertySet<ItemType<IProperty<TwoPartDivisor<IntervalDivisor<Version>, ArrayDivisor<ServerEngineEditions>>, PropertyHolderContext, FieldIndexes, LoadContext>,
            PropertyDeclarationCollection<IProperty<TwoPartDivisor<IntervalDivisor<Version>, ArrayDivisor<ServerEngineEditions>>, PropertyHolderContext, FieldIndexes, LoadContext>, PropertyHolderContext>>,
            IProperty<TwoPartDivisor<IntervalDivisor<Version>, ArrayDivisor<ServerEngineEditions>>, PropertyHolderContext, FieldIndexes, LoadContext>,
            PropertyDeclarationCollection<IProperty<TwoPartDivisor<IntervalDivisor<Version>, ArrayDivisor<ServerEngineEditions>>, PropertyHolderContext, FieldIndexes, LoadContext>, PropertyHolderContext>> set,
            IdLoader<TwoPartDivisor<IntervalDivisor<Version>, ArrayDivisor<ServerEngineEditions>>, PropertyHolderContext, FieldIndexes, LoadContext> idLoader,
            NameLoader<TwoPartDivisor<IntervalDivisor<Version>, ArrayDivisor<ServerEngineEditions>>, PropertyHolderContext, FieldIndexes, LoadContext> nameLoader,
            ParentSearcher<TwoPartDivisor<IntervalDivisor<Version>, ArrayDivisor<ServerEngineEditions>>, PropertyHolderContext, FieldIndexes, LoadContext> parentSearcher,
            int extraExtension)
        {
            // Base initialization runs first, then this class keeps the set and builds its two
            // extra searchers.
            base.InternalInitialize(set, idLoader, nameLoader, parentSearcher, extraExtension);
            // Kept for GeneratePropertyLoadersCollection, which the cache calls lazily.
            m_set = set;
            m_procedureSearcher = Searchers.GetParentSearcher(Fields.ObjectBodies.Instance, ObjType.Infos.Procedure);
            m_columnSearcher = Searchers.GetMinorIdSearcher(Fields.ObjectBodies.Instance, ObjType.Infos.Column);
        }

        private PropertyDeclarationCollection<IProperty<TwoPartDivisor<IntervalDivisor<Version>, ArrayDivisor<ServerEngineEditions>>,
            PropertyHolderContext, FieldIndexes, LoadContext>, PropertyHolderContext> GeneratePropertyLoadersCollection(int value)
        {
            // A type index that is missing from the set throws instead of returning an empty
            // collection. That exception reaches the cache caller in
            // FillObjectSingleLineProperties.
            if (!m_set.TryGetItemType(value, out var item))
            {
                throw new ApplicationException("Can't find item type");
            }

            return ObjectLoader<TwoPartDivisor<IntervalDivisor<Version>, TwoPartDivisor<ArrayDivisor<ServerEngineEditions>, ArrayDivisor<SnapshotLoadTypes>>>,
                TwoPartDivisor<IntervalDivisor<Version>, ArrayDivisor<ServerEngineEditions>>, PropertyHolderContext, FieldIndexes, LoadContext>
                    .GetPropertyLoaders(item, ms_loadProperties);
        }
    }
}
