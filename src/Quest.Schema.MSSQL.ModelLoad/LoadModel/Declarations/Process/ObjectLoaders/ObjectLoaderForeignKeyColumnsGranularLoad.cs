/*
 * Builds a foreign key's referenced column as a name path made of owner, table and column, rather
 * than looking up an already loaded object by id.
 */
using Quest.Schema.Common.Interfaces;
using Quest.Schema.Common.Interfaces.Snapshot.Data;
using Quest.Schema.Common.Interfaces.Tree.Search;
using Quest.Schema.MSSQL.Interfaces;
using Quest.Schema.MSSQL.Snapshot;

namespace Quest.Schema.MSSQL.ModelLoad.LoadModel.Declarations.Process.ObjectLoaders
{
    /// <summary>
    /// Object loader of referenced columns in GRANULAR mode.
    /// </summary>
    internal sealed class ObjectLoaderForeignKeyColumnsGranularLoad : ObjectLoaderForeignKeyColumns
    {
        protected override SearchLevels GetRefColumn(DataReader<FieldIndexes> reader, LoadContext context)
        {
            // The null check applies only to the column name. If it is null and the
            // EmptyForeignKeyReferencedColumns option is off, an exception is thrown; if the
            // option is on, null is returned and the row is left out of RefColumns.
            if (reader.IsNull(Fields.ForeignKeysColumns.ref_object_column))
            {
                if (
                    context.Options.Get<bool>(Quest.Schema.MSSQL.Interfaces.Options.Model.Load.EmptyForeignKeyReferencedColumns) == false)
                {
                    throw new System.ApplicationException(
                        "Referenced foreign key column is null but option is disabled");
                }
                return null;
            }
            
            string refOwner = reader.GetValue<string>(Fields.ForeignKeysColumns.ref_object_owner);
            string refName = reader.GetValue<string>(Fields.ForeignKeysColumns.ref_object);
            string refColumnName = reader.GetValue<string>(Fields.ForeignKeysColumns.ref_object_column);

            // The search path is owner, then table, then column, each level tagged with its object
            // type index, so the target can be resolved by name later in the load.
            return new SearchLevels<string>(4, new SearchLevel<string>(refOwner, ObjType.Infos.Owner.Index),
                                                new SearchLevel<string>(refName, ObjType.Infos.Table.Index),
                                                new SearchLevel<string>(refColumnName, ObjType.Infos.Column.Index));
        }
    }
}
