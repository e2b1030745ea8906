/*
 * Resolves a full-text index column to a search link on its loaded column object. It also reads a
 * flag column into a cached boolean.
 */
using Quest.Schema.Common.Interfaces.ObjectProperties.PropertyValues;
using Quest.Schema.Common.Interfaces.Scripts;
using Quest.Schema.Common.Interfaces.Snapshot.Data;
using Quest.Schema.Common.Interfaces.Snapshot.Data.Structure;
using Quest.Schema.Common.Interfaces.Tree.Search;
using Quest.Schema.MSSQL.Interfaces;
using Quest.Schema.MSSQL.Snapshot;
using Quest.Schema.MSSQL.Snapshot.Fields;

namespace Quest.Schema.MSSQL.ModelLoad.LoadModel.Declarations
{
    internal abstract partial class LoadMethods
    {
        public static class FullTextIndexColumn
        {
            /// <summary>
            /// Both public entry points share one signature and pass through to the private
            /// overload. The script argument is dropped because the lookup does not need it.
            /// </summary>
            public static PropertyValue<SearchLevels> TypeColumnOnly8(DataReader<FieldIndexes> reader, LoadContext context, ScriptInfo objectContext)
            {
                return TypeColumn(reader, context);
            }

            public static PropertyValue<SearchLevels> TypeColumn(DataReader<FieldIndexes> reader, LoadContext context, ScriptInfo objectContext)
            {
                return TypeColumn(reader, context);
            }

            private static PropertyValue<SearchLevels> TypeColumn(DataReader<FieldIndexes> reader, LoadContext context)
            {
                var tableId = reader.GetValue<int>(FullTextIndexColumns.parent_id);
                var columnId = reader.GetValue<int>(FullTextIndexColumns.id);
                // The column is located by two ids taken from the row: the parent table id and the
                // column id.
                var value = context.GetObjectById(ObjType.TypeIndex.FullTextIndexColumn, tableId, columnId).GetSearchLink();
                return new PropertyValue<SearchLevels>(value);
            }

            public static PropertyValue<bool> StatisticalSemantics(DataReader<FieldIndexes> reader, LoadContext context, ScriptInfo script, Field<int, FieldIndexes> field)
            {
                // The caller chooses the field to read. Only a value of exactly 1 gives true; 0, 2
                // or any other number gives false.
                var value = reader.GetValue<int>(field) == 1;
                return PropertyValue<bool>.GetCached(value);
            }

        }

    }
}
