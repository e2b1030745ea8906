/*
 * Provides the parent searchers for the MSSQL model loaders, all typed with the same
 * version-and-edition divisor and the same context, field-index and load-context types. Fixed
 * searchers are created once as static fields and shared by every user. Factory methods build a
 * new searcher on each call from a loader's field indexes. GetFullTextIndexColumnSearcher reuses
 * GetParentSearcher and wraps its result.
 */
using Quest.Schema.Common.ModelLoad.Load.Declarations.ParentSearchers;
using Quest.Schema.Common.Snapshot.Structure;
using Quest.Schema.Common.Interfaces;
using Quest.Schema.Common.Interfaces.Model;
using Quest.Schema.Common.Interfaces.Types;
using Quest.Schema.MSSQL.Interfaces;
using Quest.Schema.MSSQL.Snapshot;
using System;

namespace Quest.Schema.MSSQL.ModelLoad.LoadModel.Declarations.Process.ParentSearchers
{

    internal static class Searchers
    {
        #region Constants & Fields

        /// <summary>
        /// Built with tree level 2, one level above DatabaseSearcher's 3; ParentClassInfos.Database
        /// also begins at level 3.
        /// </summary>
        public static readonly ParentSearcher<TwoPartDivisor<IntervalDivisor<Version>, ArrayDivisor<ServerEngineEditions>>, PropertyHolderContext, FieldIndexes, LoadContext> ServerSearcher =
            new ParentSearcherByTreeLevel<TwoPartDivisor<IntervalDivisor<Version>, ArrayDivisor<ServerEngineEditions>>, PropertyHolderContext, FieldIndexes, LoadContext>(2);

        public static readonly ParentSearcher<TwoPartDivisor<IntervalDivisor<Version>, ArrayDivisor<ServerEngineEditions>>, PropertyHolderContext, FieldIndexes, LoadContext> DatabaseSearcher =
            new ParentSearcherByTreeLevel<TwoPartDivisor<IntervalDivisor<Version>, ArrayDivisor<ServerEngineEditions>>, PropertyHolderContext, FieldIndexes, LoadContext>(3);

        /// <summary>
        /// Both Only8 searchers are concrete classes constructed without arguments; a single static
        /// instance of each is shared.
        /// </summary>
        public static readonly ParentSearcher<TwoPartDivisor<IntervalDivisor<Version>, ArrayDivisor<ServerEngineEditions>>, PropertyHolderContext, FieldIndexes, LoadContext> ObjectBodiesOnly8 = new ParentSearcherObjectBodiesOnly8();
        public static readonly ParentSearcher<TwoPartDivisor<IntervalDivisor<Version>, ArrayDivisor<ServerEngineEditions>>, PropertyHolderContext, FieldIndexes, LoadContext> ForParametersOnly8 = new ParentSearcherForParametersOnly8();

        /// <summary>
        /// PermissionSearcherOnly8 and PermissionSearcher differ only in their two boolean flags,
        /// false,false versus true,true. The granular pair below repeats the same split on
        /// PermissionParentSearcherGranular.
        /// </summary>
        public static readonly ParentSearcher<TwoPartDivisor<IntervalDivisor<Version>, ArrayDivisor<ServerEngineEditions>>, PropertyHolderContext, FieldIndexes, LoadContext>
            PermissionSearcherOnly8 = new PermissionParentSearcher(false, false);

        public static readonly ParentSearcher<TwoPartDivisor<IntervalDivisor<Version>, ArrayDivisor<ServerEngineEditions>>, PropertyHolderContext, FieldIndexes, LoadContext>
            PermissionSearcher = new PermissionParentSearcher(true, true);

        public static readonly ParentSearcher<TwoPartDivisor<IntervalDivisor<Version>, ArrayDivisor<ServerEngineEditions>>, PropertyHolderContext, FieldIndexes, LoadContext>
            PermissionSearcherOnly8Granular = new PermissionParentSearcherGranular(false, false);

        public static readonly ParentSearcher<TwoPartDivisor<IntervalDivisor<Version>, ArrayDivisor<ServerEngineEditions>>, PropertyHolderContext, FieldIndexes, LoadContext>
            PermissionSearcherGranular = new PermissionParentSearcherGranular(true, true);

    /// <summary>
    /// Uses the same shared-instance pattern as the fields above, here for federation distribution
    /// members and, next, for full-text stop words.
    /// </summary>
    public static readonly ParentSearcher<TwoPartDivisor<IntervalDivisor<Version>, ArrayDivisor<ServerEngineEditions>>, PropertyHolderContext, FieldIndexes, LoadContext>
            FederationDistributionMemberParentSearcher = new FederationDistributionMemberSearcher();

        public static readonly ParentSearcher<TwoPartDivisor<IntervalDivisor<Version>, ArrayDivisor<ServerEngineEditions>>, PropertyHolderContext, FieldIndexes, LoadContext> FullTextStopWordsSearcher = new FullTextStopWordParentSearcher();

        #endregion
        #region Public Methods

        /// <summary>
        /// Builds a new field-based searcher on every call, targeting parentIdType and keyed on a
        /// single field, parent_id.
        /// </summary>
        public static ParentSearcher<TwoPartDivisor<IntervalDivisor<Version>, ArrayDivisor<ServerEngineEditions>>, PropertyHolderContext, FieldIndexes, LoadContext> GetParentSearcher(IFieldIndexesWithParentId<FieldIndexes> fieldIndexes,
            TypeInfo parentIdType)
        {
            var result = new ParentSearcherByFields<TwoPartDivisor<IntervalDivisor<Version>, ArrayDivisor<ServerEngineEditions>>, PropertyHolderContext, FieldIndexes, LoadContext>(parentIdType);
            result.Add(fieldIndexes.parent_id);
            return result;
        }

        /// <summary>
        /// Same shape as GetParentSearcher, except that the target type is fixed to
        /// ObjType.Infos.Owner instead of being given by the caller.
        /// </summary>
        public static ParentSearcher<TwoPartDivisor<IntervalDivisor<Version>, ArrayDivisor<ServerEngineEditions>>, PropertyHolderContext, FieldIndexes, LoadContext> GetOwnerSearcher(IFieldIndexesWithParentId<FieldIndexes> fieldIndexes)
        {
            var result = new ParentSearcherByFields<TwoPartDivisor<IntervalDivisor<Version>, ArrayDivisor<ServerEngineEditions>>, PropertyHolderContext, FieldIndexes, LoadContext>(ObjType.Infos.Owner);
            result.Add(fieldIndexes.parent_id);
            return result;
        }

        /// <summary>
        /// The granular form hands the whole field-index set to ParentSearcherOwnerGranular rather
        /// than picking out parent_id here. It accepts IFieldIndexesWithParent, not
        /// IFieldIndexesWithParentId.
        /// </summary>
        public static ParentSearcher<TwoPartDivisor<IntervalDivisor<Version>, ArrayDivisor<ServerEngineEditions>>, PropertyHolderContext, FieldIndexes, LoadContext> GetOwnerSearcherGranular(
            IFieldIndexesWithParent<FieldIndexes> fieldIndexes)
        {
            return new ParentSearcherOwnerGranular(fieldIndexes);
        }

        public static ParentSearcher<TwoPartDivisor<IntervalDivisor<Version>, ArrayDivisor<ServerEngineEditions>>, PropertyHolderContext, FieldIndexes, LoadContext>
            GetMinorIdSearcher(IFieldIndexesWithMinorId<FieldIndexes> fieldIndexes, TypeInfo minorIdType)
        {
            // Checked up front so that a null argument fails with an ArgumentNullException naming
            // fieldIndexes, instead of a NullReferenceException later when its fields are read.
            if (ReferenceEquals(fieldIndexes, null))
                throw new ArgumentNullException("fieldIndexes");
            #region Searcher

            // Two fields are added, parent_id and then minor_id, so this searcher for minorIdType
            // is keyed on a pair rather than a single id.
            var result = new ParentSearcherByFields<TwoPartDivisor<IntervalDivisor<Version>, ArrayDivisor<ServerEngineEditions>>, PropertyHolderContext, FieldIndexes, LoadContext>(minorIdType);
            result.Add(fieldIndexes.parent_id);
            result.Add(fieldIndexes.minor_id);
            return result;

            #endregion
        }

        /// <summary>
        /// Unlike the field-based factories, this one passes the whole field-index set to
        /// ParentSearcherByObjectClass, again after a null check.
        /// </summary>
        public static ParentSearcher<TwoPartDivisor<IntervalDivisor<Version>, ArrayDivisor<ServerEngineEditions>>, PropertyHolderContext, FieldIndexes, LoadContext> GetParentClassSearcher(
        IFieldIndexesWithClass<FieldIndexes> fieldIndexes)
        {
            if (ReferenceEquals(fieldIndexes, null))
                throw new ArgumentNullException("fieldIndexes");
            return new ParentSearcherByObjectClass<TwoPartDivisor<IntervalDivisor<Version>, ArrayDivisor<ServerEngineEditions>>, PropertyHolderContext, FieldIndexes, LoadContext>(fieldIndexes);
        }

        public static ParentSearcher<TwoPartDivisor<IntervalDivisor<Version>, ArrayDivisor<ServerEngineEditions>>, PropertyHolderContext, FieldIndexes, LoadContext> GetFullTextIndexColumnSearcher(
            IFieldIndexesWithParentId<FieldIndexes> fieldIndexes, TypeInfo parentIdType)
        {
            // Composes two factories: a plain parent_id searcher for parentIdType is built first,
            // then handed to FullTextIndexColumnSearcher as its inner searcher.
            return new FullTextIndexColumnSearcher(Searchers.GetParentSearcher(fieldIndexes, parentIdType));
        }

        #endregion
    }
}
