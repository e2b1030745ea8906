/*
 * Finds the parent for a permission row from its holder_id, obj_class, parent_id and optional
 * minor_id fields. Every field after the holder id is passed to ParentSearcherByObjectClass, which
 * resolves the secured object. When createHolder is set, a PermissionCase child named after the
 * holder is added under that object and returned in its place. If the holder id resolves to
 * nothing, no parent is returned.
 */
using Quest.Schema.Common.Interfaces.Model;
using Quest.Schema.Common.Interfaces.Tree;
using Quest.Schema.Common.Interfaces.Tree.Search;
using Quest.Schema.Common.ModelLoad.Load.Declarations.ParentSearchers;
using Quest.Schema.MSSQL.Interfaces;
using Quest.Schema.MSSQL.Snapshot;
using ServerDivisor = Quest.Schema.Common.Interfaces.TwoPartDivisor<Quest.Schema.Common.Interfaces.IntervalDivisor<System.Version>, Quest.Schema.Common.Interfaces.ArrayDivisor<Quest.Schema.MSSQL.Interfaces.ServerEngineEditions>>;

namespace Quest.Schema.MSSQL.ModelLoad.LoadModel.Declarations.Process.ParentSearchers
{
	sealed class PermissionParentSearcher : ParentSearcherByFields<ServerDivisor, PropertyHolderContext, FieldIndexes, LoadContext>
	{
		public static ILoadModelObject CreatePermissionHolder(LoadContext context, int holderId, ITreeItem<string> parent)
		{
			ITreeItem<string> holderItem = context.GetObjectById(ObjType.Id.PermissionHolder, holderId);
			if (holderItem == null)
			{
				return null;
			}
			string holderName = holderItem.Index;

			return context.Model.Add(parent, ObjType.Id.PermissionCase, holderName);
		}

		private readonly bool m_createHolder;

		public PermissionParentSearcher(bool withMinor, bool createHolder)
			: base(ObjType.Infos.PermissionHolder)
		{
			m_createHolder = createHolder;

			// holder_id is registered first, matching InternalGetParent, which takes position 0 as
			// the holder id and passes the remaining fields on as object-class indexes.
			AddFieldIndex(Fields.Permissions.holder_id);
			AddFieldIndex(Fields.Permissions.obj_class);
			AddFieldIndex(Fields.Permissions.parent_id);
			if (withMinor)
			{
				AddFieldIndex(Fields.Permissions.minor_id);
			}
		}

        protected override ITreeItem<string> InternalGetParent(LoadContext context, int[] indexes)
        {
            int holderId = indexes[0];

            // The indexes are copied shifted left by one. For example, [7, 1, 42, 3] gives
            // holderId 7 and parentIndexes [1, 42, 3].
            int[] parentIndexes = new int[indexes.Length - 1];
            for (int i = 0; i < parentIndexes.Length; i++)
            {
                parentIndexes[i] = indexes[i + 1];
            }

            ITreeItem<string> parent = ParentSearcherByObjectClass<ServerDivisor, PropertyHolderContext, FieldIndexes, LoadContext>.GetParent(context, parentIndexes);

            if (m_createHolder && parent != null)
            {
                var holder = CreatePermissionHolder(context, holderId, parent);
                if (holder == null) 
                    return null;

                return holder.Item;
            }

            return parent;
        }
    }
}
