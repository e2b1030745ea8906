/*
 * Loads a foreign key object through the shared CommonObjectLoader logic and then records in the
 * load context that the key belongs to a table. The table is identified by the row's parent_id and
 * the key by its id, both read from the same reader row that the base loader consumed.
 */
using Quest.Schema.Common.Interfaces;
using Quest.Schema.Common.Interfaces.Model;
using Quest.Schema.Common.Interfaces.Scripts;
using Quest.Schema.Common.Interfaces.Snapshot;
using Quest.Schema.Common.Interfaces.Snapshot.Data;
using Quest.Schema.Common.Model;
using Quest.Schema.Common.ModelLoad;
using Quest.Schema.Common.ModelLoad.Declarations.ObjectLoaders;
using Quest.Schema.Common.ModelLoad.Declarations.ParentSearchers;
using Quest.Schema.Common.ModelLoad.Declarations.PropertyLoaders;
using Quest.Schema.Common.Snapshot.Structure;
using Quest.Schema.MSSQL.Interfaces;
using Quest.Schema.MSSQL.Interfaces.Divisors;
using Quest.Schema.MSSQL.Snapshot;
using MsSqlObjectLoadDivisor = Quest.Schema.Common.Interfaces.TwoPartDivisor<
    Quest.Schema.Common.Interfaces.IntervalDivisor<System.Version>,
    Quest.Schema.Common.Interfaces.TwoPartDivisor<
        Quest.Schema.Common.Interfaces.ArrayDivisor<Quest.Schema.MSSQL.Interfaces.ServerEngineEditions>,
        Quest.Schema.Common.Interfaces.ArrayDivisor<Quest.Schema.Common.Interfaces.Snapshot.SnapshotLoadTypes>>>;
using MsSqlPropertyDivisor = Quest.Schema.Common.Interfaces.TwoPartDivisor<
    Quest.Schema.Common.Interfaces.IntervalDivisor<System.Version>,
    Quest.Schema.Common.Interfaces.ArrayDivisor<Quest.Schema.MSSQL.Interfaces.ServerEngineEditions>>;
using PropertyHolderContext = Quest.Schema.MSSQL.Interfaces.PropertyHolderContext;

namespace Quest.Schema.MSSQL.ModelLoad.LoadModel.Declarations.Process.ObjectLoaders {
    /// <summary>
    /// <see cref="IObjectLoader{X,Y,Z,W,T,U}"/> to load ForeignKeys objects
    /// </summary>
    internal sealed class ObjectLoaderForeignKeys
        : CommonObjectLoader<MsSqlObjectLoadDivisor, 
        MsSqlPropertyDivisor, PropertyHolderContext, 
        FieldIndexes, LoadContext> {

        /// <summary>
        /// Extends the base load with one extra registration; the returned object itself is not
        /// altered.
        /// </summary>
        public override ILoadModelObject LoadObject(DataReader<FieldIndexes> reader, LoadContext context,
            ParentSearchContext searchContext) {

            // The standard load runs first, so the parent link is recorded only when the base load
            // returns without throwing.
            var result = base.LoadObject(reader, context, searchContext);

            // Registers a parent and child pair: a Table KeyId built from a one-element array
            // holding parent_id, then the ForeignKey type index with a one-element id array. For
            // example, a row with parent_id 10 and id 25 records table 10 as the parent of foreign
            // key 25.
            context.AddParentId(
                new KeyId(ObjType.Infos.Table.Index, new[] { reader.GetValue<int>(Fields.ForeignKeys.parent_id) }),
                ObjType.Infos.ForeignKey.Index,
                new[] { reader.GetValue<int>(Fields.ForeignKeys.id) });

            // The object from the base loader is returned unchanged; only the context was updated.
            return result;
        }
    }
}
