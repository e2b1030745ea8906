/*
 * Produces the name for a numbered stored procedure through one shared instance. GetName ignores
 * the context, script and parent arguments and uses only the current row.
 */
using System.Globalization;
using Quest.Schema.Common.Interfaces;
using Quest.Schema.Common.ModelLoad.Declarations.NameLoaders;
using Quest.Schema.MSSQL.Interfaces;
using Quest.Schema.MSSQL.Snapshot;

namespace Quest.Schema.MSSQL.ModelLoad.LoadModel.Declarations.Process.NameLoaders
{
	using PropertyDivisor = TwoPartDivisor<IntervalDivisor<System.Version>, ArrayDivisor<ServerEngineEditions>>;

	internal sealed class NameNumberProcLoader : NameLoader<PropertyDivisor, PropertyHolderContext, FieldIndexes,
		LoadContext>
	{
		public static readonly NameNumberProcLoader Instance = new NameNumberProcLoader();

		private NameNumberProcLoader()
		{
		}

		public override string GetName(Common.Interfaces.Snapshot.Data.DataReader<FieldIndexes> reader,
			LoadContext context,
			Common.Interfaces.Scripts.ScriptInfo info, Common.ModelLoad.Declarations.ParentSearchers.ParentSearchContext parentContext)
		{
			// The number is formatted with the invariant culture, so number 3 becomes the name "3"
			// under any locale.
			return reader.GetValue(Fields.SQLNumberedProcedures.number).ToString(CultureInfo.InvariantCulture);
		}
	}
}
