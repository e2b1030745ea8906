/*
 * Loads each database principal and pairs it with an owner object of the same name at model level
 * 3, so every principal loaded here also acts as an owner. LoadObject lets the base loader build
 * the principal first, then CreateOwner reuses or adds the owner, links it back to the principal
 * through OwnerHolder and registers it in the load context under the principal's snapshot id.
 */
using System;
using Quest.Schema.MSSQL.Snapshot;
using Quest.Schema.Common.Interfaces.Snapshot.Data;
using Quest.Schema.Common.ModelLoad.Declarations.ObjectLoaders;
using Quest.Schema.Common.ModelLoad.Declarations.ParentSearchers;
using Quest.Schema.MSSQL.Interfaces;
using Quest.Schema.Common.Interfaces.Model;
using Quest.Schema.Common.Interfaces.Tree.Search;

namespace Quest.Schema.MSSQL.ModelLoad.LoadModel.Declarations.Process.ObjectLoaders
{
	internal sealed class ObjectLoaderDatabasePrincipalOnly8 : Common.ModelLoad.Declarations.ObjectLoaders.CommonObjectLoaderWithExtension<Common.Interfaces.TwoPartDivisor<Common.Interfaces.IntervalDivisor<Version>, Common.Interfaces.TwoPartDivisor<Common.Interfaces.ArrayDivisor<Interfaces.ServerEngineEditions>, Common.Interfaces.ArrayDivisor<Common.Interfaces.Snapshot.SnapshotLoadTypes>>>, Common.Interfaces.TwoPartDivisor<Common.Interfaces.IntervalDivisor<Version>, Common.Interfaces.ArrayDivisor<Interfaces.ServerEngineEditions>>, PropertyHolderContext, FieldIndexes, LoadContext>
	{
		public static void CreateOwner(int id, ILoadModelObject holder, LoadContext context)
		{
			// an owner made before its principal (the sys owner of SQL Server 2000) is the principal's owner
			var made = context.Model.GetCurrentByLevel(3).Children.FindItem(new SearchLevel<string>(holder.Name, ObjType.Infos.Owner.Index));
			// Reusing the found item keeps one owner per name at level 3 instead of adding a
			// duplicate.
			ILoadModelObject obj = made != null ? context.Model.GetObject(made) : context.Model.Add(3, ObjType.Infos.Owner.Index, holder.Name);

			obj.Properties.SetProperty<SearchLevels>(ObjProperty.Infos.OwnerHolder, holder.GetSearchLink());
			obj.SaveProperties();

			// The owner is registered under the principal's id, not an id of its own.
			context.AddObjectToIdDictionary(obj.Item, id);
		}

		public override ILoadModelObject LoadObject(DataReader<FieldIndexes> reader, LoadContext context, ParentSearchContext searchContext)
		{
			ILoadModelObject res = base.LoadObject(reader, context, searchContext);

			// Runs only after the base loader returns, since CreateOwner needs the principal's
			// name and search link.
			CreateOwner(reader.GetValue<int>(Snapshot.Fields.DatabasePrincipals.id), res, context);

			return res;
		}
	}
}
