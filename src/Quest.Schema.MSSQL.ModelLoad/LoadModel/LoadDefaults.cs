/*
 * Fixed values for the sys schema, including search levels that find it by name under the schema
 * type index.
 */
using Quest.Schema.Common.Interfaces.Tree.Search;

namespace Quest.Schema.MSSQL.ModelLoad.LoadModel
{
	public static class LoadDefaults
	{
		private const int SchemaTypeIndex = 34078720;

		public const int SysSchemaId = 4;
		public const string SysSchemaName = "sys";

		public static readonly SearchLevels<string> SysOwnerLevels = new SearchLevels<string>(4,
			new SearchLevel<string>(SysSchemaName, SchemaTypeIndex));
	}
}
