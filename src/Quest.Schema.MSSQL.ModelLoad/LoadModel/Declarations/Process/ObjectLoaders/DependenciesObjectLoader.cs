/*
 * Declares a loader for dependency rows whose initialization and loading bodies are both empty, so
 * it creates no model objects and changes no state.
 */
using Quest.Schema.Common.Interfaces;
using Quest.Schema.Common.Interfaces.Snapshot;
using Quest.Schema.Common.ModelLoad.Declarations.IdLoaders;
using Quest.Schema.Common.ModelLoad.Declarations.NameLoaders;
using Quest.Schema.Common.ModelLoad.Declarations.ObjectLoaders;
using Quest.Schema.Common.ModelLoad.Declarations.PropertyLoaders;
using Quest.Schema.Common.ModelLoad.Load.Declarations.ParentSearchers;
using Quest.Schema.Common.ObjectProperties.Collection.Common;
using Quest.Schema.Common.Types.Properties.Common;
using Quest.Schema.MSSQL.Interfaces;
using Quest.Schema.MSSQL.Snapshot;

namespace Quest.Schema.MSSQL.ModelLoad.LoadModel.Declarations.Process.ObjectLoaders
{
	using QueryDivisor = TwoPartDivisor<IntervalDivisor<System.Version>,
		TwoPartDivisor<ArrayDivisor<ServerEngineEditions>, ArrayDivisor<SnapshotLoadTypes>>>;
	using PropertyDivisor = TwoPartDivisor<IntervalDivisor<System.Version>, ArrayDivisor<ServerEngineEditions>>;
	using PropertySetType = PropertySet<ItemType<IProperty<TwoPartDivisor<IntervalDivisor<System.Version>,
			ArrayDivisor<ServerEngineEditions>>, PropertyHolderContext, FieldIndexes, LoadContext>,
			PropertyDeclarationCollection<IProperty<TwoPartDivisor<IntervalDivisor<System.Version>,
				ArrayDivisor<ServerEngineEditions>>, PropertyHolderContext, FieldIndexes, LoadContext>, PropertyHolderContext>>,
		IProperty<TwoPartDivisor<IntervalDivisor<System.Version>, ArrayDivisor<ServerEngineEditions>>, PropertyHolderContext,
			FieldIndexes, LoadContext>,
		PropertyDeclarationCollection<IProperty<TwoPartDivisor<IntervalDivisor<System.Version>,
			ArrayDivisor<ServerEngineEditions>>, PropertyHolderContext, FieldIndexes, LoadContext>, PropertyHolderContext>>;

	/// <summary>
	/// Takes the same generic arguments as the other MSSQL object loaders. These are a version
	/// interval, an engine-edition array and, for queries, a snapshot-load-type array.
	/// </summary>
	internal sealed class DependenciesObjectLoader : ObjectLoader<QueryDivisor, PropertyDivisor, PropertyHolderContext, FieldIndexes, LoadContext>
	{
		/// <summary>
		/// The empty body keeps none of the given property set, id loader, name loader, parent
		/// searcher or extension value in this class.
		/// </summary>
		protected override void InternalInitialize(PropertySetType propertySet, IdLoader<PropertyDivisor, PropertyHolderContext, FieldIndexes, LoadContext> idLoader, NameLoader<PropertyDivisor, PropertyHolderContext, FieldIndexes, LoadContext> nameLoader, ParentSearcher<PropertyDivisor, PropertyHolderContext, FieldIndexes, LoadContext> parentSearcher, int extraExtension)
		{
		}

		/// <summary>
		/// Reads no rows and never checks the cancel token, so a call returns at once and leaves
		/// the load context unchanged.
		/// </summary>
		public override void LoadObjects(Shared.Processing.ICanceling cancel, Common.Interfaces.Snapshot.Data.DataReader<FieldIndexes> reader, LoadContext context)
		{
		}
	}
}
