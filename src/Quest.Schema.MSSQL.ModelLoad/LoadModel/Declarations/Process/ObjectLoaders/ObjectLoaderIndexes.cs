/*
 * Loads an index row through the common loader with extension. When the index belongs to a table
 * and passes the type and clustering tests, a search link to the index is written into the table's
 * DataspaceIndex property and the table's properties are saved. The new object is returned either
 * way.
 */
using System;
using Quest.Schema.Common.Interfaces;
using Quest.Schema.Common.Interfaces.Model;
using Quest.Schema.Common.Interfaces.ObjectProperties.PropertyValues;
using Quest.Schema.Common.Interfaces.Snapshot.Data;
using Quest.Schema.Common.Interfaces.Tree;
using Quest.Schema.Common.Interfaces.Tree.Search;
using Quest.Schema.Common.ModelLoad.Declarations.ObjectLoaders;
using Quest.Schema.Common.ModelLoad.Declarations.ParentSearchers;
using Quest.Schema.MSSQL.Interfaces;
using Quest.Schema.MSSQL.Snapshot;
using Quest.Schema.MSSQL.Snapshot.Fields;
using LoadConditions = Quest.Schema.Common.Interfaces.TwoPartDivisor<Quest.Schema.Common.Interfaces.IntervalDivisor<System.Version>, Quest.Schema.Common.Interfaces.TwoPartDivisor<Quest.Schema.Common.Interfaces.ArrayDivisor<Quest.Schema.MSSQL.Interfaces.ServerEngineEditions>, Quest.Schema.Common.Interfaces.ArrayDivisor<Quest.Schema.Common.Interfaces.Snapshot.SnapshotLoadTypes>>>;
using ModelConditions = Quest.Schema.Common.Interfaces.TwoPartDivisor<Quest.Schema.Common.Interfaces.IntervalDivisor<System.Version>, Quest.Schema.Common.Interfaces.ArrayDivisor<Quest.Schema.MSSQL.Interfaces.ServerEngineEditions>>;

namespace Quest.Schema.MSSQL.ModelLoad.LoadModel.Declarations.Process.ObjectLoaders
{
	sealed class ObjectLoaderIndexes : CommonObjectLoaderWithExtension<LoadConditions, ModelConditions, PropertyHolderContext, FieldIndexes, LoadContext>
	{
		public override ILoadModelObject LoadObject(DataReader<FieldIndexes> reader, LoadContext context, ParentSearchContext searchContext)
		{
			var result = base.LoadObject(reader, context, searchContext);

			// Only indexes whose parent's type index contains the table mask are examined. Any
			// other parent skips straight to the return.
			if (searchContext.Parent.TypeIndex.ContainsBitMask(ObjType.Infos.Table.Index))
			{
				// The loaded object's type index is tested against the type indexes 3, 6, 9 and 5
				// in a single ContainsBitMask call.
				bool isTableType = result.TypeIndex.ContainsBitMask(3, 6, 9, 5);

				if (isTableType)
				{
					IPropertyValue<bool> isClustered = result.Properties.GetProperty<bool>(ObjProperty.Infos.IsClustered);

					// Because of the OR, an object matching type index 3 passes even when
					// IsClustered is false. Any other matching type needs IsClustered to be true.
					if (isClustered.Value || result.TypeIndex.ContainsBitMask(3))
					{
						// The parent is fetched from the model by its search context, so the
						// property is set on the table's loaded object and not on the index.
						ILoadModelObject parent = context.Model.GetObject(searchContext.Parent);

						// SetProperty replaces any earlier value. If several qualifying indexes
						// load under one table, the last one loaded is the one that stays linked.
						parent.Properties.SetProperty(ObjProperty.Infos.DataspaceIndex, result.GetSearchLink());
						// The change made by SetProperty is committed to the parent object here.
						parent.SaveProperties();
					}
				}
			}

			return result;
		}
	}
}
