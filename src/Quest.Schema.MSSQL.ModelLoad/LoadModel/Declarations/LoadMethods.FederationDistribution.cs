/*
 * Maps federation distribution rows from a snapshot reader to typed property values: the
 * distribution sub type, the native data type and a length adjusted by type. Each method reads
 * only its own columns from the current row and returns a `PropertyValue`.
 */
using Quest.Schema.Common.Interfaces.ObjectProperties.PropertyValues;
using Quest.Schema.Common.Interfaces.Scripts;
using Quest.Schema.Common.Interfaces.Snapshot.Data;
using Quest.Schema.MSSQL.Snapshot;
using Quest.Shared.MSSQL.Types;
using System;
using static Quest.Schema.MSSQL.Snapshot.Fields.FederationDistributions;

namespace Quest.Schema.MSSQL.ModelLoad.LoadModel.Declarations
{
    internal abstract partial class LoadMethods
    {
        public static class FederationDistribution
        {
            public static PropertyValue<int> SubType(DataReader<FieldIndexes> reader, LoadContext context, ScriptInfo script)
            {
                // Only "RANGE" maps to a value; any other string goes to the default branch and
                // throws, and so does null, because a switch on a null string matches no case.
                var value = reader.GetValue<string>(type);
                switch (value)
                {
                    case "RANGE":
                        return PropertyValue<int>.GetCached(3);
                    default:
                        throw new ApplicationException("Not supported FederationDistribution sub type detected");
                }
            }

            public static PropertyValue<NativeTypes> NativeType(DataReader<FieldIndexes> reader, LoadContext context, ScriptInfo script)
            {
                // `Enum.ToObject` does not validate, so a type id with no declared member still
                // becomes a `NativeTypes` value instead of failing.
                var value = (NativeTypes)Enum.ToObject(typeof(NativeTypes), reader.GetValue<byte>(system_type_id));
                return new PropertyValue<NativeTypes>(value);
            }

            public static PropertyValue<short> Length(DataReader<FieldIndexes> reader, LoadContext context, ScriptInfo script)
            {
                var value = reader.GetValue<short>(length);
                // A length of -1 is skipped, so it stays -1; in C#, -1 / 2 would give 0.
                if (value != -1)
                {
                    switch (reader.GetValue<byte>(system_type_id))
                    {
                        // nvarchar, nchar
                        case 231:
                        case 239:
                            // Integer division halves the stored length for these two type ids,
                            // e.g. 200 becomes 100.
                            value = (short)(value / 2);
                            break;
                    }
                }
                return new PropertyValue<short>(value);
            }
        }
    }
}
