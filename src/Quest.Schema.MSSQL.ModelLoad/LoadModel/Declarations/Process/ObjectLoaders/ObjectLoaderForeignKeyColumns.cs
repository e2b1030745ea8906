/*
 * Turns foreign key column rows from the snapshot into the Columns and RefColumns list properties
 * of a foreign key model object. For each row, LoadValue pairs the foreign key's own column, found
 * through the parent foreign key's ids, with a referenced column supplied by a subclass.
 * FillObjectMultiLineProperties then collects the pairs for the object into two lists, skipping
 * any null entry.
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
using Quest.Schema.Common.ModelLoad.Declarations.ParentSearchers;
using Quest.Schema.Common.ModelLoad.Declarations.ObjectLoaders;
using Quest.Schema.MSSQL.Interfaces;
using Quest.Schema.MSSQL.Snapshot;

namespace Quest.Schema.MSSQL.ModelLoad.LoadModel.Declarations.Process.ObjectLoaders
{
    internal abstract class ObjectLoaderForeignKeyColumns : ObjectLoaderMultilinePropertyBase<ObjectLoaderForeignKeyColumns.LoadColumn, TwoPartDivisor<IntervalDivisor<Version>, TwoPartDivisor<ArrayDivisor<ServerEngineEditions>, ArrayDivisor<SnapshotLoadTypes>>>, TwoPartDivisor<IntervalDivisor<Version>, ArrayDivisor<ServerEngineEditions>>, PropertyHolderContext, FieldIndexes, LoadContext>
    {
        public sealed class LoadColumn
        {
            public SearchLevels Column { get; set; }

            public SearchLevels RefColumn { get; set; }
        }

        /// <summary>
        /// Returns the referenced column for one row. Returning null drops that row from
        /// RefColumns, and each subclass decides when null is allowed.
        /// </summary>
        protected abstract SearchLevels GetRefColumn(DataReader<FieldIndexes> reader, LoadContext context);

        public static SearchLink GetColumnLink(ParentSearchContext parentContext, DataReader<FieldIndexes> reader, LoadContext context)
        {
            // The column key is the parent foreign key's id array with this row's id added at the
            // end. For example, ids {A, B} and a row id of C give the lookup key {A, B, C} for a
            // Column object.
            int[] tableItemIndexes = context.GetParentId(ObjType.Infos.ForeignKey.Index, parentContext.ParentIndexes).Ids.AddToEnd(reader.GetValue<int>(Fields.ForeignKeysColumns.id));
            return context.GetObjectById(ObjType.Infos.Column, tableItemIndexes).GetSearchLink();
        }

        protected override LoadColumn LoadValue(ParentSearchContext parentContext, DataReader<FieldIndexes> reader, LoadContext context, ScriptInfo scriptInfo)
        {
            return new LoadColumn
                   {
                       Column = GetColumnLink(parentContext, reader, context),
                       RefColumn = GetRefColumn(reader,context)
                   };
        }

        protected override void FillObjectMultiLineProperties(ILoadModelObject obj, List<LoadColumn> list, DataReader<FieldIndexes> reader, LoadContext context, ScriptInfo script)
        {
            var columns = new List<SearchLevels>(list.Count);
            var refColumns = new List<SearchLevels>(list.Count);

            foreach (LoadColumn item in list)
            {
                // Null entries are skipped rather than stored, so each list holds only the links
                // that were resolved.
                if(item.Column!=null)
                    columns.Add(item.Column);
                if (item.RefColumn != null)
                    refColumns.Add(item.RefColumn);
            }

            // Columns is set even when every entry was null, in which case it is an empty list.
            obj.Properties.SetProperty(ObjProperty.Infos.Columns, columns);

            // RefColumns is set only when at least one referenced column was resolved, so an
            // object whose referenced columns are all null gets no RefColumns property.
            if (refColumns.Count > 0)
                obj.Properties.SetProperty(ObjProperty.Infos.RefColumns, refColumns);
        }
    }
}
