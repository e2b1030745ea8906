/*
 * Gives the name for a full-text index column row. It reads the row's id, adds it to the parent's
 * index path and returns the index of the full-text index column object stored under that path.
 * One shared instance is exposed through Instance.
 */
using Quest.Schema.Common.Interfaces.Scripts;
using Quest.Schema.Common.Interfaces.Snapshot.Data;
using Quest.Schema.Common.Interfaces.Tree;
using Quest.Schema.Common.ModelLoad;
using Quest.Schema.Common.ModelLoad.Declarations.NameLoaders;
using Quest.Schema.Common.ModelLoad.Declarations.ParentSearchers;
using Quest.Schema.MSSQL.Interfaces;
using Quest.Schema.MSSQL.Snapshot;
using ServerDivisor = Quest.Schema.Common.Interfaces.TwoPartDivisor<Quest.Schema.Common.Interfaces.IntervalDivisor<System.Version>, Quest.Schema.Common.Interfaces.ArrayDivisor<Quest.Schema.MSSQL.Interfaces.ServerEngineEditions>>;

namespace Quest.Schema.MSSQL.ModelLoad.LoadModel.Declarations.Process.NameLoaders
{
	sealed class NameFullTextIndexColumnsLoader : NameLoader<ServerDivisor, PropertyHolderContext, FieldIndexes, LoadContext>
	{
		private NameFullTextIndexColumnsLoader()
		{

		}

		public static readonly NameFullTextIndexColumnsLoader Instance = new NameFullTextIndexColumnsLoader();

		public override string GetName(DataReader<FieldIndexes> reader, LoadContext context, ScriptInfo info, ParentSearchContext parentContext)
		{
			var id = reader.GetValue<int>(Fields.FullTextIndexColumns.id);

			// The lookup key is the parent indexes with the id added at the end. For example,
			// parents [5, 2] with id 3 give [5, 2, 3].
			var parentIndexesWithId = parentContext.ParentIndexes.AddToEnd(id);

			var columnItem = context.GetObjectById(ObjType.TypeIndex.FullTextIndexColumn, parentIndexesWithId); // 8912896

			return columnItem.Index;
		}
	}
}
