/*
 * Loads federation distribution boundary values. For each row, LoadValue turns the range_low
 * column into text using the native type stored on the parent object.
 * FillObjectMultiLineProperties then writes the string list it is handed onto the object as its
 * BoundaryValues property.
 */
using System;
using System.Collections.Generic;
using Quest.Schema.Common.Interfaces;
using Quest.Schema.Common.Interfaces.Model;
using Quest.Schema.Common.Interfaces.Scripts;
using Quest.Schema.Common.Interfaces.Snapshot;
using Quest.Schema.Common.Interfaces.Snapshot.Data;
using Quest.Schema.Common.ModelLoad.Declarations.ObjectLoaders;
using Quest.Schema.Common.ModelLoad.Declarations.ParentSearchers;
using Quest.Schema.MSSQL.Interfaces;
using Quest.Schema.MSSQL.Snapshot;
using Quest.Shared.MSSQL.Helper;
using Quest.Shared.MSSQL.Types;

namespace Quest.Schema.MSSQL.ModelLoad.LoadModel.Declarations.Process.ObjectLoaders
{
	using QueryDivisor = TwoPartDivisor<IntervalDivisor<System.Version>,
		TwoPartDivisor<ArrayDivisor<ServerEngineEditions>, ArrayDivisor<SnapshotLoadTypes>>>;
	using PropertyDivisor = TwoPartDivisor<IntervalDivisor<System.Version>, ArrayDivisor<ServerEngineEditions>>;

	internal sealed class ObjectLoaderFederationDistributionMembers : ObjectLoaderMultilinePropertyBase<string, QueryDivisor, PropertyDivisor, PropertyHolderContext, FieldIndexes, LoadContext>
	{
		protected override string LoadValue(ParentSearchContext parentContext, DataReader<FieldIndexes> reader,
			LoadContext context,
			ScriptInfo scriptInfo)
		{
			object val = reader.GetValue(Fields.FederationDistributionMembers.range_low);
			// The parent object's NativeType property supplies the type code the converter uses to
			// render the raw value.
			var nativeType = parentContext.ParentObject.Properties.GetProperty(ObjProperty.Infos.NativeType);
			// Convert.ToInt16 throws OverflowException for a type code outside -32768 to 32767.
			return SQLServerHelper.ValueConverter.SQLValueToString(val, Convert.ToInt16(nativeType.Value));
		}

		protected override void FillObjectMultiLineProperties(ILoadModelObject obj, List<string> list, DataReader<FieldIndexes> reader,
			LoadContext context,
			ScriptInfo script)
		{
			// The whole list is stored as one property value, not as one object per entry.
			obj.Properties.SetProperty(ObjProperty.Infos.BoundaryValues, list);
		}
	}
}
