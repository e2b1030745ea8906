/*
 * Loads SQL type objects through the common loader. For a loaded type whose index has every bit of
 * TypeKindMask set, it also registers the item in the context's alias-to-id dictionary under
 * TableTypeIndex. That entry is keyed by the row's type_table_id value.
 */
using Quest.Schema.Common.Interfaces;
using Quest.Schema.Common.Interfaces.Model;
using Quest.Schema.Common.Interfaces.Snapshot;
using Quest.Schema.Common.Interfaces.Snapshot.Data;
using Quest.Schema.Common.ModelLoad.Declarations.ObjectLoaders;
using Quest.Schema.Common.ModelLoad.Declarations.ParentSearchers;
using Quest.Schema.MSSQL.Interfaces;
using Quest.Schema.MSSQL.Snapshot;
using System;

namespace Quest.Schema.MSSQL.ModelLoad.LoadModel.Declarations.Process.ObjectLoaders
{
    internal sealed class ObjectLoaderSQLTypes10 : CommonObjectLoaderWithExtension<TwoPartDivisor<IntervalDivisor<Version>, TwoPartDivisor<ArrayDivisor<ServerEngineEditions>, ArrayDivisor<SnapshotLoadTypes>>>, TwoPartDivisor<IntervalDivisor<Version>, ArrayDivisor<ServerEngineEditions>>, PropertyHolderContext, FieldIndexes, LoadContext>
    {
        private const uint TypeKindMask = 6;
        private const int TableTypeIndex = 6291459;

        public override ILoadModelObject LoadObject(DataReader<FieldIndexes> reader, LoadContext context, ParentSearchContext searchContext)
        {
            var obj = base.LoadObject(reader, context, searchContext);
            // Both mask bits must be set; for example, type index 6 or 7 passes, while 2 or 4 does
            // not.
            if ((obj.TypeIndex & TypeKindMask) == TypeKindMask)
            {
                // This reads from the same reader row that the base loader has just consumed.
                int objectId = reader.GetValue<int>(Quest.Schema.MSSQL.Snapshot.Fields.SQLTypes.type_table_id);
                context.AddAliasToIdDictionary(obj.Item, TableTypeIndex, new int[] { objectId });
            }
            return obj;
        }
    }
}
