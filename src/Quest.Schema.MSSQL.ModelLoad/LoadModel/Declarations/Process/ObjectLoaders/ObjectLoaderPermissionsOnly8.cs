/*
 * Loads permission rows under permission-holder nodes. LoadObject finds the secured object and
 * decodes the columns_array bitmap. That yields either one object-level permission or one
 * permission per flagged column. GetPermissionHolder finds or creates the grantee node beneath
 * each target. LoadPermission builds a combined type index, adds the object and fills it with
 * loaders cached per index. The Granular subclass matches holders by name.
 */
using System;
using System.Collections.Generic;
using Quest.Schema.Common.Interfaces;
using Quest.Schema.Common.Interfaces.Model;
using Quest.Schema.Common.Interfaces.ObjectProperties.PropertyValues;
using Quest.Schema.Common.Interfaces.Snapshot;
using Quest.Schema.Common.Interfaces.Snapshot.Data;
using Quest.Schema.Common.Interfaces.Tree;
using Quest.Schema.Common.Interfaces.Tree.Search;
using Quest.Schema.Common.ModelLoad.Declarations.ObjectLoaders;
using Quest.Schema.Common.ModelLoad.Declarations.ParentSearchers;
using Quest.Schema.Common.ModelLoad.Declarations.PropertyLoaders;
using Quest.Schema.Common.ObjectProperties.Collection.Common;
using Quest.Schema.MSSQL.Interfaces;
using Quest.Schema.MSSQL.ModelLoad.LoadModel.Declarations.Process.ParentSearchers;
using Quest.Schema.MSSQL.Snapshot;
using Quest.Shared.Memorizing;

namespace Quest.Schema.MSSQL.ModelLoad.LoadModel.Declarations.Process.ObjectLoaders
{
	using QueryDivisor = TwoPartDivisor<IntervalDivisor<System.Version>,
		TwoPartDivisor<ArrayDivisor<ServerEngineEditions>, ArrayDivisor<SnapshotLoadTypes>>>;
	using PropertyDivisor = TwoPartDivisor<IntervalDivisor<System.Version>, ArrayDivisor<ServerEngineEditions>>;
	using PropertyDeclarationsCollection = PropertyDeclarationCollection<IProperty<TwoPartDivisor<IntervalDivisor<System.Version>,
		ArrayDivisor<ServerEngineEditions>>, PropertyHolderContext, FieldIndexes, LoadContext>, PropertyHolderContext>;

	internal class ObjectLoaderPermissionsOnly8 : CommonObjectLoaderBase<QueryDivisor, PropertyDivisor,
		PropertyHolderContext, FieldIndexes, LoadContext>
	{
		/// <summary>
		/// Maps a combined type index to its property loader collection, with
		/// GeneratePropertyLoadersCollection as the factory.
		/// </summary>
		private readonly ObjectCache<int, PropertyDeclarationsCollection> m_loadersCache;

		public ObjectLoaderPermissionsOnly8()
		{
			m_loadersCache = new ObjectCache<int, PropertyDeclarationsCollection>(GeneratePropertyLoadersCollection);
		}

		public override ILoadModelObject LoadObject(DataReader<FieldIndexes> reader, LoadContext context,
			ParentSearchContext searchContext)
		{
			ParentSearcher.GetParent(reader, context, searchContext);

			var holderParent = searchContext.Parent;
			if (ReferenceEquals(holderParent, null))
				return null;

			// reading the aggregated permission
			IList<byte> columnsArray = reader.GetValue(Fields.Permissions.columns_array);
			bool isGrantedTable;
			// Example: null or [0x01] gives an object-level permission. [0x06] has bit 0 clear, so
			// columns 1 and 2 are handled in turn.
			isGrantedTable = ReferenceEquals(columnsArray, null) ||
			                 (columnsArray.Count >= 1 && (columnsArray[0] & 0x1) == 0x1);
			ITreeItem<string> parentHolder = null;
			if (!isGrantedTable)
			{
				ILoadModelObject subject = null;
				int n = 0;
				// n counts bits across all bytes, low bit first, so bit 3 of the second byte is
				// column 11.
				foreach (var a in columnsArray)
				{
					byte value = a;
					for (int j = 0; j < 8; j++)
					{
						// Bit 0 is the object-level flag, not a column, so it is skipped.
						if (n == 0)
						{
							n++;
							value >>= 1;
							continue;
						}
						// The latest loaded subject is saved before each later bit is examined,
						// because only the last one is returned.
						if (!ReferenceEquals(subject, null))
							subject.SaveProperties();
						if ((value & 0x1) == 0x1)
						{
							// A column id pairs the secured object's last parent index with the
							// bit number.
							var columnIds = new[] { searchContext.ParentIndexes[searchContext.ParentIndexes.Length - 1], n };

							var column = context.GetObjectById(ObjType.Infos.Column.Index, columnIds);
							if (!ReferenceEquals(column, null))
							{
								parentHolder = GetPermissionHolder(reader, context, column);
								// A column without a holder makes the whole row return null, even
								// after earlier columns were loaded.
								if (ReferenceEquals(parentHolder, null))
									return null;
								subject = LoadPermission(reader, context, parentHolder);
							}
						}
						n++;
						value >>= 1;
					}
				}
				// Returns the last column permission, or null when no set bit matched an existing
				// column.
				return subject;
			}
			parentHolder = GetPermissionHolder(reader, context, holderParent);
			if (ReferenceEquals(parentHolder, null))
				return null;
			return LoadPermission(reader, context, parentHolder);
		}

		protected virtual ITreeItem<string> GetPermissionHolder(DataReader<FieldIndexes> reader, LoadContext context,
			ITreeItem<string> parent)
		{
			int holderId = reader.GetValue(Fields.Permissions.holder_id);
			ITreeItem<string> grantee = context.GetObjectById(ObjType.Id.PermissionHolder, holderId);
			ITreeItem<string> result;
			// An existing holder is reused when the grantee is known and the parent already has a
			// PermissionCase child keyed by the grantee's index.
			if (grantee != null && parent.Children.TryGetItem(new SearchLevel<string>(grantee.Index, ObjType.Id.PermissionCase), out result))
				return result;
			// Otherwise a holder is created from the raw id, and a null result is returned as
			// null.
			ILoadModelObject holder = PermissionParentSearcher.CreatePermissionHolder(context, holderId, parent);
			return holder == null ? null : holder.Item;
		}

		private PropertyDeclarationsCollection GeneratePropertyLoadersCollection(int value)
		{
			var itemType = MainType.ItemTypes[value];
			return GetPropertyLoaders(itemType);
		}

		private ILoadModelObject LoadPermission(DataReader<FieldIndexes> reader, LoadContext context,
			ITreeItem<string> parent)
		{
			var name = NameLoader.GetName(reader, context, ScriptInfo, null);
			// Example: base index 0x10 with extension values 0x01 and 0x04 gives type 0x15, which
			// also keys the loader cache.
			int result = MainType.Index.Index | ExtraExtension;
			foreach (var property in MainType.ExtensionProperties)
			{
				var x = (IPropertyValue<int>)property.LoadProperty(reader, context, ScriptInfo);
				if (!ReferenceEquals(x, null))
				{
					result |= x.Value;
					// Each loaded extension value is recorded in the inherited m_typeIndexValues
					// map under its property info.
					m_typeIndexValues[property.Info] = x;
				}
			}
			var obj = context.Model.Add(parent, result, name, null);
			FillObject(reader, obj, context, m_loadersCache.GetValue(result));
			return obj;
		}
	}

	internal sealed class ObjectLoaderPermissionsOnly8Granular : ObjectLoaderPermissionsOnly8
	{
		protected override ITreeItem<string> GetPermissionHolder(DataReader<FieldIndexes> reader, LoadContext context,
			ITreeItem<string> parent)
		{
			var holderName = reader.GetValue(Fields.Permissions.holder);
			ITreeItem<string> result;
			// Holders are matched by the holder name column instead of an id lookup, and are
			// created by name when absent.
			if (!parent.Children.TryGetItem(new SearchLevel<string>(holderName, ObjType.Id.PermissionCase), out result))
			{
				result = PermissionParentSearcherGranular.CreatePermissionHolder(context, holderName, parent).Item;
			}
			return result;
		}
	}
}
