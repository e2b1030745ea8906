/*
 * Produces the name of a database principal alias from one reader row by reading its name field
 * and removing any backslashes at the start.
 */
using System;

using Quest.Schema.Common.ModelLoad.Declarations.NameLoaders;
using Quest.Schema.Common.ModelLoad.Declarations.ParentSearchers;
using Quest.Schema.Common.ModelLoad.Load.Declarations.ParentSearchers;

using Quest.Schema.Common.Interfaces;
using Quest.Schema.Common.Interfaces.Snapshot.Data;
using Quest.Schema.Common.Interfaces.Scripts;

using Quest.Schema.MSSQL.Interfaces;

using Quest.Schema.MSSQL.Snapshot;


namespace Quest.Schema.MSSQL.ModelLoad.LoadModel.Declarations.Process.NameLoaders
{
	/// <summary>
	/// Загрузчик имени для объекта DatabasePrincipalsAlias
	/// </summary>
	internal sealed class DatabasePrincipalsAliasNameLoader : NameLoader<TwoPartDivisor<IntervalDivisor<Version>, ArrayDivisor<ServerEngineEditions>>,
			PropertyHolderContext, FieldIndexes, LoadContext>
	{
		public override String GetName(DataReader<FieldIndexes> reader, LoadContext context, ScriptInfo info, ParentSearchContext parentContext)
		{
			// TrimStart removes every leading backslash, not just one, so a value written with two
			// leading backslashes comes out without either. Backslashes later in the name stay as
			// they are. The context, script info and parent search arguments are not used.
			return reader.GetValue<String>(Fields.DatabasePrincipalsAliases.name).TrimStart(new char[] {'\\'});
		}
	}
}
