/*
 * Loads the list of columns a statistic covers. Each row is turned into a search link to a column
 * object found by id in the load context; the multiline base collects one link per row and the
 * finished list is stored as the Columns property without further conversion.
 */
using System;
using System.Collections.Generic;
using Quest.Schema.Common.Interfaces;
using Quest.Schema.Common.Interfaces.Model;
using Quest.Schema.Common.Interfaces.Scripts;
using Quest.Schema.Common.Interfaces.Snapshot;
using Quest.Schema.Common.Interfaces.Snapshot.Data;
using Quest.Schema.Common.Interfaces.Tree.Search;
using Quest.Schema.Common.ModelLoad;
using Quest.Schema.Common.ModelLoad.Declarations.ObjectLoaders;
using Quest.Schema.Common.ModelLoad.Declarations.ParentSearchers;
using Quest.Schema.Common.Snapshot.Structure;
using Quest.Schema.MSSQL.Interfaces;
using Quest.Schema.MSSQL.Interfaces.Divisors;
using MsSqlObjectLoadDivisor = Quest.Schema.Common.Interfaces.TwoPartDivisor<
    Quest.Schema.Common.Interfaces.IntervalDivisor<System.Version>,
    Quest.Schema.Common.Interfaces.TwoPartDivisor<
        Quest.Schema.Common.Interfaces.ArrayDivisor<Quest.Schema.MSSQL.Interfaces.ServerEngineEditions>,
        Quest.Schema.Common.Interfaces.ArrayDivisor<Quest.Schema.Common.Interfaces.Snapshot.SnapshotLoadTypes>>>;
using MsSqlPropertyDivisor = Quest.Schema.Common.Interfaces.TwoPartDivisor<
    Quest.Schema.Common.Interfaces.IntervalDivisor<System.Version>,
    Quest.Schema.Common.Interfaces.ArrayDivisor<Quest.Schema.MSSQL.Interfaces.ServerEngineEditions>>;
using PropertyHolderContext = Quest.Schema.MSSQL.Interfaces.PropertyHolderContext;
using Quest.Schema.Common.Model;
using Quest.Schema.Common.ModelLoad.Declarations.PropertyLoaders;
using Quest.Schema.MSSQL.Snapshot;

namespace Quest.Schema.MSSQL.ModelLoad.LoadModel.Declarations.Process.ObjectLoaders {
    /// <summary>
    /// <see cref="IObjectLoader{X,Y,Z,W,T,U}"/> to load StatisticColumns objects
    /// </summary>
    internal class ObjectLoaderStatisticColumns
        : ObjectLoaderMultilinePropertyBase<SearchLevels, MsSqlObjectLoadDivisor, MsSqlPropertyDivisor,
        PropertyHolderContext,
        FieldIndexes, LoadContext> {

        /// <summary>
        /// Builds the column key from the parent's index path: the last entry is dropped and the
        /// row's id appended, so a path of [5, 2] with id 7 becomes [5, 7]. That key is looked up
        /// as a Column object and its search link returned.
        /// </summary>
        private static SearchLink GetColumnLink(ParentSearchContext parentContext, DataReader<FieldIndexes> reader,
            LoadContext context) {
            // skip ID index
            return context.GetObjectById(ObjType.Infos.Column, 
                parentContext.ParentIndexes.RemoveFromEnd().AddToEnd(reader.GetValue<int>(Fields.StatisticColumns.id))).GetSearchLink();
        }

        /// <summary>
        /// One column link per row, in the order the rows arrive.
        /// </summary>
        protected override SearchLevels LoadValue(ParentSearchContext parentContext, DataReader<FieldIndexes> reader,
            LoadContext context, ScriptInfo scriptInfo) {
            return GetColumnLink(parentContext, reader, context);
        }

        protected override void FillObjectMultiLineProperties(ILoadModelObject obj, List<SearchLevels> list,
            DataReader<FieldIndexes> reader, LoadContext context, ScriptInfo script) {
            // The collected links are stored as they are, keeping row order.
            obj.Properties.SetProperty(ObjProperty.Infos.Columns, list);
        }
    }
}
