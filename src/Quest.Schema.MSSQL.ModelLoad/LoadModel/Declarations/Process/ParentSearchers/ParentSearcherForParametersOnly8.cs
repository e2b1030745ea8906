using Quest.Schema.Common.Interfaces;
using Quest.Schema.Common.ModelLoad.Load.Declarations.ParentSearchers;
using Quest.Schema.Common.Interfaces.Tree;
using Quest.Schema.Common.Interfaces.Tree.Search;
using Quest.Schema.MSSQL.Interfaces;
using Quest.Schema.MSSQL.Snapshot;

namespace Quest.Schema.MSSQL.ModelLoad.LoadModel.Declarations.Process.ParentSearchers
{
    using ParentSearcherByFields = Quest.Schema.Common.ModelLoad.Load.Declarations.ParentSearchers.ParentSearcherByFields<
        TwoPartDivisor<IntervalDivisor<System.Version>, ArrayDivisor<ServerEngineEditions>>,
        PropertyHolderContext, FieldIndexes, LoadContext>;

    /// <summary>
    /// This is top parent-searcher used for loading parametrs only
    /// In SQL Server 2008, parameters are linked with the function or procedures
    /// But in needs to do a magic against parameters for sorting by index 1 and to union with columns to avoid creation of sup-objects
    /// So the only way is to change the search into columns
    /// </summary>
    internal sealed class ParentSearcherForParametersOnly8: ParentSearcherByFields
    {
        public ParentSearcherForParametersOnly8() : base(ObjType.Infos.ParameterContained)
        {
            // The order of these adds makes indexes[0] parent_id and indexes[1] minor_id.
            Add(Fields.Parameters.parent_id);
            Add(Fields.Parameters.minor_id);
        }

        protected override ITreeItem<string> InternalGetParent(LoadContext context, int[] indexes)
        {
            // A minor_id above 1 resolves the parent as a NumberedProcedure keyed by both ids.
            // Values of 1 or less fall through to the base lookup.
            if (indexes[1] > 1)
            {
                return context.GetObjectById(ObjType.Infos.NumberedProcedure.Index, indexes);
            }
            return base.InternalGetParent(context, indexes);
        }

        protected override ITreeItem<string> InternalGetParent(LoadContext context, int[] indexes, int parentTypeIndex)
        {
            // The typed lookup uses only parent_id; minor_id is dropped here.
            return context.GetObjectById(parentTypeIndex, new int[] {indexes[0]});
        }
    }
}
