/*
 * Builds the identifier of a numbered procedure from a snapshot row as a two-element array: the
 * parent id followed by the procedure number.
 */
using System;
using Quest.Schema.Common.Interfaces;
using Quest.Schema.Common.Interfaces.Snapshot.Data;
using Quest.Schema.Common.ModelLoad.Declarations.IdLoaders;
using Quest.Schema.MSSQL.Interfaces;
using Quest.Schema.MSSQL.Snapshot;

namespace Quest.Schema.MSSQL.ModelLoad.LoadModel.Declarations.Process.IdLoaders
{
    internal sealed class IdNumberProcLoader : IdLoader<
        TwoPartDivisor<IntervalDivisor<Version>, ArrayDivisor<ServerEngineEditions>>,
        PropertyHolderContext, FieldIndexes, LoadContext>
    {
        /// <summary>
        /// The loader keeps no state, so a single instance is reused and the private constructor
        /// blocks any other.
        /// </summary>
        public static readonly IdNumberProcLoader Instance = new IdNumberProcLoader();

        private IdNumberProcLoader()
        { }

        public override int[] GetId(DataReader<FieldIndexes> reader, LoadContext context)
        {
            // The number column is read as Int16 and widened to int; for example, parent_id 1205
            // with number 3 gives [1205, 3].
            return new[]
                    {
                        reader.GetValue<int>(Fields.SQLNumberedProcedures.parent_id),
                        reader.GetValue<Int16>(Fields.SQLNumberedProcedures.number),
                    };
        }
    }
}
