/*
 * Resolves a foreign key's referenced column by numeric ids, using the referenced table's object
 * id and the column id from the current row.
 */
using Quest.Schema.Common.Interfaces;
using Quest.Schema.Common.Interfaces.Snapshot.Data;
using Quest.Schema.Common.Interfaces.Tree.Search;
using Quest.Schema.MSSQL.Interfaces;
using Quest.Schema.MSSQL.Snapshot;

namespace Quest.Schema.MSSQL.ModelLoad.LoadModel.Declarations.Process.ObjectLoaders
{
    /// <summary>
    /// Object loader of referenced columns in FULL mode.
    /// </summary>
    internal sealed class ObjectLoaderForeignKeyColumnsFullLoad : ObjectLoaderForeignKeyColumns
    {
        protected override SearchLevels GetRefColumn(DataReader<FieldIndexes> reader, LoadContext context)
        {
            if (reader.IsNull(Fields.ForeignKeysColumns.ref_id))
            {
                // A null ref_id is accepted only when the EmptyForeignKeyReferencedColumns option
                // is true. In that case the method returns null, and the base class leaves the row
                // out of RefColumns. Otherwise loading stops with an exception.
                if (
                    context.Options.Get<bool>(Quest.Schema.MSSQL.Interfaces.Options.Model.Load.EmptyForeignKeyReferencedColumns) == false)
                {
                    throw new System.ApplicationException("Referenced foreign key column is null but option is disabled");
                    
                }
                return null;
            }
            int refTableId = reader.GetValue<int>(Fields.ForeignKeysColumns.ref_object_id);
            int refId = reader.GetValue<int>(Fields.ForeignKeysColumns.ref_id);
            // This lookup needs the referenced column to be already registered in the context
            // under the ids (ref_object_id, ref_id).
            return context.GetObjectById(ObjType.Infos.Column.Index, refTableId, refId).GetSearchLink();
        }
    }
}
