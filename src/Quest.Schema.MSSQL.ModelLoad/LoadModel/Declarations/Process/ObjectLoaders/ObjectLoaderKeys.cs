/*
 * Loads a key row through the base loader, then links the key to its index in both directions. The
 * index is found under the key's parent by the row's index_id. That index gets a DependedKey
 * property pointing at the key, and the key gets a ReferencedIndex property pointing at the index.
 * The index must therefore already be in the model when its key row is read.
 */
using System;
using Quest.Schema.Common.Interfaces.Model;
using Quest.Schema.Common.Interfaces.Snapshot.Data;
using Quest.Schema.Common.Interfaces.Tree;
using Quest.Schema.Common.Interfaces.Tree.Search;
using Quest.Schema.Common.ModelLoad;
using Quest.Schema.Common.ModelLoad.Declarations.ObjectLoaders;
using Quest.Schema.Common.ModelLoad.Declarations.ParentSearchers;
using Quest.Schema.MSSQL.Interfaces;
using Quest.Schema.MSSQL.Snapshot;
using LoadDivisor = Quest.Schema.Common.Interfaces.TwoPartDivisor<Quest.Schema.Common.Interfaces.IntervalDivisor<System.Version>, Quest.Schema.Common.Interfaces.TwoPartDivisor<Quest.Schema.Common.Interfaces.ArrayDivisor<Quest.Schema.MSSQL.Interfaces.ServerEngineEditions>, Quest.Schema.Common.Interfaces.ArrayDivisor<Quest.Schema.Common.Interfaces.Snapshot.SnapshotLoadTypes>>>;
using ServerDivisor = Quest.Schema.Common.Interfaces.TwoPartDivisor<Quest.Schema.Common.Interfaces.IntervalDivisor<System.Version>, Quest.Schema.Common.Interfaces.ArrayDivisor<Quest.Schema.MSSQL.Interfaces.ServerEngineEditions>>;

namespace Quest.Schema.MSSQL.ModelLoad.LoadModel.Declarations.Process.ObjectLoaders
{
	sealed class ObjectLoaderKeys : CommonObjectLoaderWithExtension<LoadDivisor, ServerDivisor, PropertyHolderContext, FieldIndexes, LoadContext>
	{
		public override ILoadModelObject LoadObject(DataReader<FieldIndexes> reader, LoadContext context, ParentSearchContext searchContext)
		{
			ILoadModelObject objKey = base.LoadObject(reader, context, searchContext);

			var keyIndex = reader.GetValue<int>(Fields.Keys.index_id);

			ITreeItem<string> indexItem = context.GetObjectById(ObjType.TypeIndex.Index, searchContext.ParentIndexes.AddToEnd(keyIndex));
			// A missing index stops the load with an exception instead of being skipped, so this
			// method never returns a key without its ReferencedIndex link.
			if (indexItem == null) throw new ApplicationException("Try get key's index failed");

			ILoadModelObject objRealIndex = context.Model.GetObject(indexItem);
			objRealIndex.Properties.SetProperty(ObjProperty.Infos.DependedKey, objKey.GetSearchLink());
			// The index is a different object from the one returned, so it is saved here. The
			// key's property is set without a save in this method.
			objRealIndex.SaveProperties();

			objKey.Properties.SetProperty(ObjProperty.Infos.ReferencedIndex, objRealIndex.GetSearchLink());

			return objKey;
		}
	}
}
