/*
 * Builds the range property of a partition object from several snapshot rows. LoadValue reads one
 * boundary value per row, and FillObjectMultiLineProperties receives these values as a list. It
 * turns each value into SQL text, using the object's NativeType property to pick the conversion,
 * and stores the strings in list order as the Range property.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Quest.Schema.Common.Interfaces.Model;
using Quest.Schema.Common.Interfaces.Snapshot.Data;
using Quest.Schema.Common.ModelLoad.Declarations.ParentSearchers;
using Quest.Schema.MSSQL.Interfaces;
using Quest.Schema.MSSQL.Snapshot;
using Quest.Schema.Common.Interfaces.Tree.Search;
using Quest.Schema.Common.Interfaces.Snapshot.Data.Structure;
using Quest.Schema.Common.ModelLoad.Declarations.ObjectLoaders;

namespace Quest.Schema.MSSQL.ModelLoad.LoadModel.Declarations.Process.ObjectLoaders
{
    internal class ObjectLoaderPartitionRanges : Common.ModelLoad.Declarations.ObjectLoaders.ObjectLoaderMultilinePropertyBase<object, Common.Interfaces.TwoPartDivisor<Common.Interfaces.IntervalDivisor<Version>, Common.Interfaces.TwoPartDivisor<Common.Interfaces.ArrayDivisor<Interfaces.ServerEngineEditions>, Common.Interfaces.ArrayDivisor<Common.Interfaces.Snapshot.SnapshotLoadTypes>>>, Common.Interfaces.TwoPartDivisor<Common.Interfaces.IntervalDivisor<Version>, Common.Interfaces.ArrayDivisor<Interfaces.ServerEngineEditions>>, PropertyHolderContext, FieldIndexes, LoadContext>
    {
        protected override object LoadValue(ParentSearchContext parentContext, DataReader<FieldIndexes> reader, LoadContext context, Common.Interfaces.Scripts.ScriptInfo scriptInfo)
        {
            // Kept as a plain object because the boundary's SQL type is only known later, from the
            // object's NativeType.
            return reader.GetValue<object>(Fields.PartitionRanges.value);
        }

        protected override void FillObjectMultiLineProperties(ILoadModelObject obj, List<object> list, DataReader<FieldIndexes> reader, LoadContext context, Common.Interfaces.Scripts.ScriptInfo script)
        {
            // One string per value, so the capacity matches the value count and the order is kept.
            List<string> strList = new List<string>(list.Count);

            // Reading .Value requires NativeType to be set on the object before its ranges are
            // filled.
            Shared.MSSQL.Types.NativeTypes nativeType = obj.Properties.GetProperty<Shared.MSSQL.Types.NativeTypes>(Interfaces.ObjProperty.Infos.NativeType).Value;

            foreach (object o in list)
            {
                // The enum is cast to short to serve as the converter's type code.
                strList.Add(Shared.MSSQL.Helper.SQLServerHelper.ValueConverter.SQLValueToString(o, (short)nativeType));
            }

            // The whole list replaces the Range property in one step before the properties are
            // saved.
            obj.Properties.SetProperty<List<string>>(Interfaces.ObjProperty.Infos.Range, strList);
            obj.SaveProperties();
        }
    }
}
