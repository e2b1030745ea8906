/*
 * Finds the parent for a full-text index column by first running a wrapped searcher that locates
 * the owner, then stepping down into that owner's FullTextIndexes group. The wrapped searcher does
 * all reading from the row; this class only adjusts the result when the parent changed.
 */
using System;
using System.Linq;
using Quest.Schema.Common.Interfaces;
using Quest.Schema.Common.Interfaces.Snapshot.Data;
using Quest.Schema.Common.Interfaces.Tree;
using Quest.Schema.Common.ModelLoad.Declarations.ParentSearchers;
using Quest.Schema.Common.ModelLoad.Load.Declarations.ParentSearchers;
using Quest.Schema.MSSQL.Interfaces;
using Quest.Schema.MSSQL.Snapshot;
using MsSqlObjectLoadDivisor = Quest.Schema.Common.Interfaces.TwoPartDivisor<
    Quest.Schema.Common.Interfaces.IntervalDivisor<global::System.Version>,
    Quest.Schema.Common.Interfaces.ArrayDivisor<Quest.Schema.MSSQL.Interfaces.ServerEngineEditions>>;
using PropertyHolderContext = Quest.Schema.MSSQL.Interfaces.PropertyHolderContext;


namespace Quest.Schema.MSSQL.ModelLoad.LoadModel.Declarations.Process.ParentSearchers {
    /// <summary>
    /// <see cref="MSSQL.Interfaces.FullTextIndexes.FullTextIndex"/> owner parent search
    /// </summary>
    internal class FullTextIndexColumnSearcher
        : ParentSearcher<MsSqlObjectLoadDivisor, PropertyHolderContext, FieldIndexes, LoadContext> {

        /// <summary>
        /// Resolves the owning object; set once at construction and never null.
        /// </summary>
        private readonly ParentSearcher<MsSqlObjectLoadDivisor, PropertyHolderContext, FieldIndexes, LoadContext> m_indexOwnerSearcher;

        public FullTextIndexColumnSearcher(ParentSearcher<MsSqlObjectLoadDivisor, PropertyHolderContext, FieldIndexes, LoadContext> indexOwnerSearcher) {
            // Null is rejected up front so GetParent can call the inner searcher without a check.
            if (ReferenceEquals(indexOwnerSearcher, null))
                throw new ArgumentNullException("indexOwnerSearcher");
            m_indexOwnerSearcher = indexOwnerSearcher;
        }

        public override void GetParent(DataReader<FieldIndexes> reader, LoadContext context,
            ParentSearchContext searchContext) {
            // Lookup via the index searcher
            m_indexOwnerSearcher.GetParent(reader, context, searchContext);

            // When the inner search keeps the same parent, Parent is left exactly as it was.
            if (searchContext.IsParentChanged) {
                // Takes the first item of the owner's FullTextIndexes group; First throws
                // InvalidOperationException if that group yields no items.
                searchContext.Parent =
                    searchContext.Parent.Children.GetItems(new ItemsIndex(ObjTreeGroups.FullTextIndexes)).First();
            }
        }
    }
}
