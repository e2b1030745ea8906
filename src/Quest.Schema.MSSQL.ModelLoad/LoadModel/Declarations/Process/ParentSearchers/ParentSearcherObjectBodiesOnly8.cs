/*
 * Finds the parent of an object-body row from its parent_id and minor_id fields. Rows with a
 * positive minor_id get no parent. Other rows fall through to the base search, which resolves
 * parent_id against loaded objects of the parent type.
 */
namespace Quest.Schema.MSSQL.ModelLoad.LoadModel.Declarations.Process.ParentSearchers {
    using System;
    using Quest.Schema.Common.Interfaces;
    using Quest.Schema.Common.ModelLoad.Load.Declarations.ParentSearchers;
    using Quest.Schema.Common.Interfaces.Model;
    using Quest.Schema.Common.Interfaces.Tree;
    using Quest.Schema.MSSQL.Interfaces;
    using Quest.Schema.MSSQL.Interfaces.ObjectProperties;
    using Quest.Schema.MSSQL.Snapshot;
    using MSSQL = Quest.Schema.MSSQL;

    internal sealed class ParentSearcherObjectBodiesOnly8:ParentSearcherByFields<TwoPartDivisor<IntervalDivisor<Version>, ArrayDivisor<ServerEngineEditions>>, PropertyHolderContext, FieldIndexes, LoadContext> {
        public ParentSearcherObjectBodiesOnly8(): base(ObjType.Infos.BodyContainedObject) {
            Add(Fields.ObjectBodies.parent_id);
            Add(Fields.ObjectBodies.minor_id);
        }

        /// <summary>
        /// indexes[1] is read as minor_id, matching the order of the Add calls. For example, a
        /// value of 2 returns null, while 0 or a negative value continues to the base search.
        /// </summary>
        protected override ITreeItem<string> InternalGetParent(LoadContext context, int[] indexes) {
            if (indexes[1] > 0)
                return null;
            return base.InternalGetParent(context, indexes);
        }

        /// <summary>
        /// Looks up the object of type parentTypeIndex whose id equals indexes[0], the parent_id
        /// value.
        /// </summary>
        protected override ITreeItem<string> InternalGetParent(LoadContext context, int[] indexes, int parentTypeIndex) {
            return context.GetObjectById(parentTypeIndex, indexes[0]);
        }
    }
}
