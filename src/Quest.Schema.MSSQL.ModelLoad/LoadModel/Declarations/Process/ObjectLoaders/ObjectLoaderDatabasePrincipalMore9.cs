/*
 * After the base loader has processed the principal rows, this loader checks the schema owner
 * children of the item that is current at the database principals level. When a child's
 * AuthorizationPrincipal property holds a search link that resolves to no tree item, the property
 * is removed and the object's properties are saved. The cleanup is skipped if the base load was
 * cancelled.
 */
using Quest.Schema.Common.Interfaces.Model;
using Quest.Schema.Common.Interfaces.ObjectProperties.PropertyValues;
using Quest.Schema.Common.Interfaces.Snapshot.Data;
using Quest.Schema.Common.Interfaces.Tree;
using Quest.Schema.Common.Interfaces.Tree.Search;
using Quest.Schema.Common.ModelLoad.Declarations.ObjectLoaders;
using Quest.Schema.MSSQL.Interfaces;
using Quest.Shared.Processing;
using Quest.Schema.MSSQL.Snapshot;
using LoadDivisor = Quest.Schema.Common.Interfaces.TwoPartDivisor<Quest.Schema.Common.Interfaces.IntervalDivisor<System.Version>, Quest.Schema.Common.Interfaces.TwoPartDivisor<Quest.Schema.Common.Interfaces.ArrayDivisor<Quest.Schema.MSSQL.Interfaces.ServerEngineEditions>, Quest.Schema.Common.Interfaces.ArrayDivisor<Quest.Schema.Common.Interfaces.Snapshot.SnapshotLoadTypes>>>;
using ServerDivisor = Quest.Schema.Common.Interfaces.TwoPartDivisor<Quest.Schema.Common.Interfaces.IntervalDivisor<System.Version>, Quest.Schema.Common.Interfaces.ArrayDivisor<Quest.Schema.MSSQL.Interfaces.ServerEngineEditions>>;

namespace Quest.Schema.MSSQL.ModelLoad.LoadModel.Declarations.Process.ObjectLoaders
{
	sealed class ObjectLoaderDatabasePrincipalMore9 : CommonObjectLoaderWithExtension<LoadDivisor, ServerDivisor, PropertyHolderContext, FieldIndexes, LoadContext>
	{
		public override void LoadObjects(ICanceling cancel, DataReader<FieldIndexes> reader, LoadContext context)
		{
			base.LoadObjects(cancel, reader, context);
			// Cancellation is checked only once, after the base load. The cleanup loop below does
			// not check it.
			if (cancel.IsAborted) return;

			ITreeItem<string> databaseItem = context.Model.GetCurrentByLevel((byte)ObjType.Define.LEVEL.DatabasePrincipals);

			var principalItems = databaseItem.Children.GetItems(ObjType.Id.SchemaOwner);
			foreach (var principalItem in principalItems)
			{
				var principalObject = context.Model.GetObject(principalItem);
				IPropertyValue<SearchLevels> authorizationPrincipalValue;
				if (principalObject.Properties.TryGetNotNullProperty(ObjProperty.Infos.AuthorizationPrincipal, out authorizationPrincipalValue))
				{
					// A null link is left untouched, and so is a link that is already the
					// string-keyed SearchLevels<string>. Neither is resolved against the tree.
					if (ReferenceEquals(authorizationPrincipalValue.Value, null) || authorizationPrincipalValue.Value is SearchLevels<string>)
					{
						continue;
					}
					var authorizationPrincipalItem = context.Model.GetTreeItem(authorizationPrincipalValue.Value);

					if (authorizationPrincipalItem == null)
					{
						// The property is removed only when the lookup returns null.
						// SaveProperties follows so that the object keeps the removal.
						principalObject.Properties.RemoveProperty(ObjProperty.Infos.AuthorizationPrincipal);
						principalObject.SaveProperties();
					}
				}
			}
		}
	}
}
