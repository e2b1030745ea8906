/*
 * Loads the partitions of a model object as one list property. Each snapshot row becomes a
 * Partition whose only filled value is its data compression, read from a byte field. Once the rows
 * for the object are gathered, the whole list is stored under the Partitions property and the
 * object's properties are saved.
 */
using System;
using System.Collections.Generic;
using Quest.Schema.Common.Interfaces;
using Quest.Schema.Common.Interfaces.Model;
using Quest.Schema.Common.Interfaces.Scripts;
using Quest.Schema.Common.Interfaces.Snapshot;
using Quest.Schema.Common.Interfaces.Snapshot.Data;
using Quest.Schema.Common.ModelLoad.Declarations.ParentSearchers;
using Quest.Schema.Common.ModelLoad.Declarations.ObjectLoaders;
using Quest.Schema.MSSQL.Interfaces;
using Quest.Schema.MSSQL.Interfaces.Enums;
using Quest.Schema.MSSQL.Snapshot;
using Quest.Shared;

namespace Quest.Schema.MSSQL.ModelLoad.LoadModel.Declarations.Process.ObjectLoaders
{
    internal sealed class ObjectLoaderPartitions : ObjectLoaderMultilinePropertyBase<Partition, TwoPartDivisor<IntervalDivisor<Version>, TwoPartDivisor<ArrayDivisor<ServerEngineEditions>, ArrayDivisor<SnapshotLoadTypes>>>, TwoPartDivisor<IntervalDivisor<Version>, ArrayDivisor<ServerEngineEditions>>, PropertyHolderContext, FieldIndexes, LoadContext>
    {
        private static DataCompressions ReadDataCompression(DataReader<FieldIndexes> reader)
        {
            byte dataCompression = reader.GetValue<byte>(Fields.Partitions.data_compression);

            // The stored byte is cast to DataCompressions and compared with the four known
            // members. Each match returns that member unchanged.
            switch ((DataCompressions)dataCompression)
            {
                case DataCompressions.None:
                    return DataCompressions.None;
                case DataCompressions.Compression:
                    return DataCompressions.Compression;
                case DataCompressions.ColumnStore:
                    return DataCompressions.ColumnStore;
                case DataCompressions.ColumnStoreArchive:
                    return DataCompressions.ColumnStoreArchive;
                // Any byte that is not one of the four listed members, including a value the enum
                // does not define, ends the load with an exception instead of producing an unknown
                // compression.
                default:
                    throw new ApplicationException("Wrong logical branch.");
            }
        }

        protected override void FillObjectMultiLineProperties(ILoadModelObject obj, List<Partition> list, DataReader<FieldIndexes> reader, LoadContext context, ScriptInfo script)
        {
            // The list from the base class is stored as is, one Partition per row in the order
            // they were read, and SaveProperties then commits it.
            obj.Properties.SetProperty(ObjProperty.Infos.Partitions, list);
            obj.SaveProperties();
        }

        protected override Partition LoadValue(ParentSearchContext parentContext, DataReader<FieldIndexes> reader, LoadContext context, ScriptInfo scriptInfo)
        {
            return new Partition
                   {
                       Compression = ReadDataCompression(reader)
                   };
        }
    }
}
