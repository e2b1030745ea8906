/*
 * Finds the parent of a federation distribution member in two steps. It first delegates to a
 * federation parent searcher built for the same snapshot fields. If that search changed the
 * parent, it narrows the parent to the child distribution matching the row's distr_name and
 * DistributionTypeIndex.
 */
using Quest.Schema.Common.Interfaces;
using Quest.Schema.Common.Interfaces.Snapshot.Data;
using Quest.Schema.Common.Interfaces.Tree.Search;
using Quest.Schema.Common.ModelLoad.Declarations.ParentSearchers;
using Quest.Schema.Common.ModelLoad.Load.Declarations.ParentSearchers;
using Quest.Schema.MSSQL.Interfaces;
using Quest.Schema.MSSQL.Snapshot;
using System;

namespace Quest.Schema.MSSQL.ModelLoad.LoadModel.Declarations.Process.ParentSearchers
{
    /// <summary>
    /// Searches for a parent SearchLevel of DistributionMember
    /// </summary>
    internal class FederationDistributionMemberSearcher : ParentSearcher<TwoPartDivisor<IntervalDivisor<Version>, ArrayDivisor<ServerEngineEditions>>, PropertyHolderContext, FieldIndexes, LoadContext>
    {
        private const int DistributionTypeIndex = 33816576;

        private readonly ParentSearcher<TwoPartDivisor<IntervalDivisor<Version>, ArrayDivisor<ServerEngineEditions>>, PropertyHolderContext, FieldIndexes, LoadContext> m_federationSearcher;

        public FederationDistributionMemberSearcher()
        {
            // The federation searcher is obtained once here and reused for every row passed to
            // GetParent.
            m_federationSearcher = Searchers.GetParentSearcher(Quest.Schema.MSSQL.Snapshot.Fields.FederationDistributionMembers.Instance, ObjType.Infos.Federation);
        }

        public override void GetParent(DataReader<FieldIndexes> reader, LoadContext context, ParentSearchContext searchContext)
        {
            // This step must run first, because the distribution lookup below searches the
            // children of the federation it sets.
            m_federationSearcher.GetParent(reader, context, searchContext);
            // The name is read for every row, even when the parent ends up unchanged.
            var distrName = reader.GetValue<string>(Quest.Schema.MSSQL.Snapshot.Fields.FederationDistributionMembers.distr_name);
            // When the federation search leaves the parent unchanged, the previous parent is kept
            // and no distribution lookup happens.
            if (searchContext.IsParentChanged)
                searchContext.Parent = searchContext.Parent.Children.FindItem(new SearchLevel<string>(distrName, DistributionTypeIndex));
        }
    }
}
