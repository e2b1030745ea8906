/*
 * Produces names for database permission actions. It reads the action column from the current row
 * and converts that server value with Converters.GetDatabasePermissionNameFromServerValue. The
 * result is kept in a static ObjectCache keyed by the raw action string, and that cache is shared
 * through the single Instance.
 */
using Quest.Schema.Common.ModelLoad.Declarations.NameLoaders;
using Quest.Shared.Memorizing;
using Quest.Schema.Common.Interfaces.Scripts;
using Quest.Schema.Common.Interfaces.Snapshot.Data;
using Quest.Schema.Common.ModelLoad.Declarations.ParentSearchers;
using Quest.Schema.MSSQL.Interfaces;
using Quest.Schema.MSSQL.Interfaces.Utils;
using Quest.Schema.MSSQL.Snapshot;
using Condition = Quest.Schema.Common.Interfaces.TwoPartDivisor<Quest.Schema.Common.Interfaces.IntervalDivisor<System.Version>, Quest.Schema.Common.Interfaces.ArrayDivisor<Quest.Schema.MSSQL.Interfaces.ServerEngineEditions>>;

namespace Quest.Schema.MSSQL.ModelLoad.LoadModel.Declarations.Process.NameLoaders
{
	////////////////////////////////////////////////////////////////////////////////////////////////////
	internal sealed class NameDatabasePermissionActionLoader : NameLoader<Condition, PropertyHolderContext, FieldIndexes, LoadContext>
	{

		/// <summary>
		/// The constructor is private, so this field is the only instance of the loader.
		/// </summary>
		public static readonly NameDatabasePermissionActionLoader Instance = new NameDatabasePermissionActionLoader() ;
		
		
		/// <summary>
		/// The cache is built with the static GetName(string) as its value source, so each
		/// conversion goes through that one method.
		/// </summary>
		private static readonly ObjectCache<string, string>
			ms_nameCache = new ObjectCache<string, string>(GetName) ;

		/////////////////////////////////////////////////////////////////////////////////////////
		static string GetName(string value)
		{
			return Converters.GetDatabasePermissionNameFromServerValue(value) ;
		}

		/////////////////////////////////////////////////////////////////////////////////////////
		private NameDatabasePermissionActionLoader()
		{
		}

		/// <summary>
		/// Only the reader is used; context, info and parentContext are accepted to match the base
		/// signature but are ignored.
		/// </summary>
		public override string GetName(DataReader<FieldIndexes> reader, LoadContext context
			, ScriptInfo info, ParentSearchContext parentContext)
		{
			// The raw action value is the cache key, so rows with the same action text look up the
			// same entry.
			string key = reader.GetValue<string>(Fields.Permissions.action) ;
			return ms_nameCache.GetValue(key) ;
		}
	}
}
