/*
 * Resolves the name of a foreign-key column row by finding the matching column object in the load
 * context and returning that object's tree index, all through one shared instance.
 */
using System;
using Quest.Schema.Common.Interfaces;
using Quest.Schema.Common.Interfaces.Scripts;
using Quest.Schema.Common.Interfaces.Tree;
using Quest.Schema.Common.ModelLoad;
using Quest.Schema.Common.ModelLoad.Declarations.NameLoaders;
using Quest.Schema.Common.ModelLoad.Declarations.ParentSearchers;
using Quest.Schema.MSSQL.Interfaces;
using Quest.Schema.MSSQL.Snapshot;
using Quest.Schema.Common.Interfaces.Snapshot.Data;
using Quest.Schema.MSSQL.ModelLoad.LoadModel;

namespace Quest.Schema.MSSQL.ModelLoad.LoadModel.Declarations.Process.NameLoaders
{
    internal sealed class NameForeignKeyColumnLoader : NameLoader<TwoPartDivisor<IntervalDivisor<Version>, ArrayDivisor<ServerEngineEditions>>, PropertyHolderContext, FieldIndexes, LoadContext>
    {
        private NameForeignKeyColumnLoader()
        {
            return;
        }

        public override string GetName(DataReader<FieldIndexes> reader, LoadContext context,
            ScriptInfo info, ParentSearchContext parentContext)
        {
            int id = reader.GetValue<int>(Fields.ForeignKeysColumns.id);
            // The parent foreign key's id path, extended by the row's id, is the lookup key for
            // the column; for example, a parent path [5, 12] with id 3 becomes [5, 12, 3].
            var tree = context.GetObjectById(ObjType.Infos.Column.Index, context.GetParentId(ObjType.Infos.ForeignKey.Index, parentContext.ParentIndexes).Ids.AddToEnd(id));
            return tree.Index;
        }

        public static readonly NameForeignKeyColumnLoader Instance = new NameForeignKeyColumnLoader();
    }
}
