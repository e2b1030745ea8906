/*
 * A permission parent search that takes the holder from the row's holder name field instead of a
 * holder id. Because of that, only obj_class, parent_id and optionally minor_id are registered as
 * index fields. GetParent keeps the cached parent unless the indexes differ or, when holders are
 * created, the cached parent's name differs from the row's holder. In those cases it resolves the
 * parent by object class again and, if asked, adds a PermissionCase child named after the holder.
 */
using Quest.Schema.Common.Interfaces;
using Quest.Schema.Common.Interfaces.Model;
using Quest.Schema.Common.Interfaces.Snapshot.Data;
using Quest.Schema.Common.Interfaces.Tree;
using Quest.Schema.Common.Interfaces.Tree.Search;
using Quest.Schema.Common.ModelLoad;
using Quest.Schema.Common.ModelLoad.Declarations.ParentSearchers;
using Quest.Schema.Common.ModelLoad.Load.Declarations.ParentSearchers;
using Quest.Schema.MSSQL.Interfaces;
using Quest.Schema.MSSQL.ModelLoad.LoadModel;
using Quest.Schema.MSSQL.Snapshot;
using ServerDivisor = Quest.Schema.Common.Interfaces.TwoPartDivisor<Quest.Schema.Common.Interfaces.IntervalDivisor<System.Version>, Quest.Schema.Common.Interfaces.ArrayDivisor<Quest.Schema.MSSQL.Interfaces.ServerEngineEditions>>;

sealed class PermissionParentSearcherGranular : ParentSearcherByFields<ServerDivisor, PropertyHolderContext, FieldIndexes, LoadContext>
{
	public static ILoadModelObject CreatePermissionHolder(LoadContext context, string holderName, ITreeItem<string> parent)
	{
		return context.Model.Add(parent, ObjType.Id.PermissionCase, holderName);
	}

	private readonly bool m_createHolder;

	public PermissionParentSearcherGranular(bool withMinor, bool createHolder)
		: base(ObjType.Infos.PermissionHolder)
	{
		m_createHolder = createHolder;

		AddFieldIndex(Fields.Permissions.obj_class);
		AddFieldIndex(Fields.Permissions.parent_id);
		if (withMinor)
		{
			AddFieldIndex(Fields.Permissions.minor_id);
		}
	}

	public override void GetParent(DataReader<FieldIndexes> reader, LoadContext context, ParentSearchContext searchContext)
	{
		int[] newIndexes = ReadIndexes<int>(reader, FieldsArray);

		string holderName = reader.GetValue<string>(Fields.Permissions.holder);

		// Example: two rows in a row with the same indexes but holders A and then B. The second
		// row counts as a change only when m_createHolder is set, because only then is the cached
		// parent the holder item named A.
		searchContext.IsParentChanged =
			(searchContext.Parent == null) ||
			(!CheckEquals<int>(newIndexes, searchContext.ParentIndexes)) ||
			(m_createHolder && searchContext.Parent.Index != holderName);
		if (searchContext.IsParentChanged)
		{
			searchContext.ParentIndexes = newIndexes;
			searchContext.Parent = InternalGetParent(context, newIndexes, holderName);
			searchContext.IsParentChanged = true;
		}
	}


	private ITreeItem<string> InternalGetParent(LoadContext context, int[] indexes, string holderName)
	{
		ITreeItem<string> parent = ParentSearcherByObjectClass<ServerDivisor, PropertyHolderContext, FieldIndexes, LoadContext>.GetParent(context, indexes);
		if (m_createHolder && parent != null)
		{
			ILoadModelObject holder = CreatePermissionHolder(context, holderName, parent);
			return holder.Item;
		}
		return parent;
	}
}
