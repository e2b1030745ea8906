/*
 * Specializes the common loader with extension support for permission rows by overriding only the
 * parent check. A row passes exactly when a parent item was found. The row reader and load context
 * are not consulted for this decision.
 */
using System;
using Quest.Schema.Common.ModelLoad.Declarations.ObjectLoaders;
using Quest.Schema.Common.Interfaces;
using Quest.Schema.Common.Interfaces.Snapshot.Data;
using Quest.Schema.Common.Interfaces.Tree;
using Quest.Schema.Common.ModelLoad.Declarations.ParentSearchers;
using Quest.Schema.MSSQL.Interfaces;
using Quest.Schema.MSSQL.Interfaces.Divisors;
using Quest.Schema.MSSQL.Interfaces.Messages;
using Quest.Schema.MSSQL.Snapshot;
using LoadCondition = Quest.Schema.Common.Interfaces.TwoPartDivisor<Quest.Schema.Common.Interfaces.IntervalDivisor<System.Version>, Quest.Schema.Common.Interfaces.TwoPartDivisor<Quest.Schema.Common.Interfaces.ArrayDivisor<Quest.Schema.MSSQL.Interfaces.ServerEngineEditions>, Quest.Schema.Common.Interfaces.ArrayDivisor<Quest.Schema.Common.Interfaces.Snapshot.SnapshotLoadTypes>>>;
using Condition = Quest.Schema.Common.Interfaces.TwoPartDivisor<Quest.Schema.Common.Interfaces.IntervalDivisor<System.Version>, Quest.Schema.Common.Interfaces.ArrayDivisor<Quest.Schema.MSSQL.Interfaces.ServerEngineEditions>>;

namespace Quest.Schema.MSSQL.ModelLoad.LoadModel.Declarations.Process.ObjectLoaders
{
	////////////////////////////////////////////////////////////////////////////////////////////////////
	internal sealed class ObjectLoaderPermissionsMore9 : CommonObjectLoaderWithExtension<LoadCondition, Condition, PropertyHolderContext, FieldIndexes, LoadContext>
	{

		/////////////////////////////////////////////////////////////////////////////////////////
		protected override bool CheckParent(ITreeItem<string> parent, DataReader<FieldIndexes> reader, LoadContext context)
		{
			// A missing parent is the only case that rejects the row.
			if (ReferenceEquals(parent, null))
				return false ;
			
			// Any non-null parent is accepted, whatever the row's field values or the context
			// hold.
			return true ;
		}
	}
}
