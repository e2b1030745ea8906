using System;
using Quest.Schema.Common.Interfaces;
using Quest.Schema.Common.Interfaces.Snapshot;
using Quest.Schema.Common.Interfaces.Snapshot.Data.Structure;
using Quest.Schema.MSSQL.Interfaces;
using Header = Quest.Schema.MSSQL.Interfaces.Options.Snapshot.Header;

namespace Quest.Schema.MSSQL.Snapshot
{
    /// <summary>The field indexes of the MSSQL snapshot scripts (the marker type of their fields and readers).</summary>
    public sealed class FieldIndexes
    {
        private FieldIndexes()
        {
        }
    }

    /// <summary>The fields of the user and CLR type scripts that the type load methods read either way.</summary>
    public interface ITypesFieldIndexes
    {
        Field<int, FieldIndexes> id { get; }

        Field<bool, FieldIndexes> is_table_type { get; }

        Field<bool, FieldIndexes> is_system { get; }
    }

    /// <summary>The fields of the DDL and DML trigger event scripts.</summary>
    public interface ITriggerEventsFieldIndexes
    {
        Field<int, FieldIndexes> event_type { get; }

        Field<string, FieldIndexes> event_order_type { get; }
    }

    public static class SchemaSnapshotExtensions
    {
        /// <summary>
        /// The load divisor of a snapshot: the server version (its major version, from 8 to 11: the versions the
        /// declarations tell apart), the engine edition and the load type of its header.
        /// </summary>
        public static TwoPartDivisor<IntervalDivisor<Version>, TwoPartDivisor<ArrayDivisor<ServerEngineEditions>, ArrayDivisor<SnapshotLoadTypes>>> GetLoadDivisor(this SchemaSnapshot snapshot)
        {
            var version = snapshot.Metadata.Get<Version>(Header.ServerVersion);
            if (version == null)
                throw new InvalidOperationException("The snapshot header has no server version");
            int major = Math.Min(Math.Max(version.Major, 8), 11);
            return new TwoPartDivisor<IntervalDivisor<Version>, TwoPartDivisor<ArrayDivisor<ServerEngineEditions>, ArrayDivisor<SnapshotLoadTypes>>>(
                new IntervalDivisor<Version>(new Version(major, 0)),
                new TwoPartDivisor<ArrayDivisor<ServerEngineEditions>, ArrayDivisor<SnapshotLoadTypes>>(
                    new ArrayDivisor<ServerEngineEditions>(snapshot.Metadata.Get<ServerEngineEditions>(Header.EngineEdition)),
                    new ArrayDivisor<SnapshotLoadTypes>(snapshot.Metadata.Get<SnapshotLoadTypes>(Header.LoadType))));
        }
    }
}
