/*
 * Turns rows of index-column data into column lists on the index object being loaded. The abstract
 * base offers two helpers. GetColumnLink resolves a column object from the parent's indexes and
 * the row's column id. CreateIndexColumn wraps that link and, for some parent types, adds a sort
 * direction. Each subclass implements LoadValue, which builds one value from a reader row, and
 * FillObjectMultiLineProperties, which receives a list of such values and writes the properties.
 * The second subclass also separates included columns and records a partition column on the
 * parent.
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
using Quest.Schema.MSSQL.Interfaces;
using Quest.Schema.MSSQL.Interfaces.Enums;
using Quest.Schema.MSSQL.Snapshot;

namespace Quest.Schema.MSSQL.ModelLoad.LoadModel.Declarations.Process.ObjectLoaders
{
    /// <summary>
    /// Stores every row as an IndexColumn; it has no handling for included or partition columns.
    /// </summary>
    internal sealed class ObjectLoaderIndexedColumnsOnly8 : ObjectLoaderIndexedColumns<
        IndexColumn>
    {
        protected override void FillObjectMultiLineProperties(ILoadModelObject obj, List<IndexColumn> list,
            DataReader<FieldIndexes> reader, LoadContext context, ScriptInfo script)
        {
            // The list is stored as IndexedColumns unchanged.
            obj.Properties.SetProperty(ObjProperty.Infos.IndexedColumns, list);
        }

        protected override IndexColumn LoadValue(ParentSearchContext parentContext, DataReader<FieldIndexes> reader,
           LoadContext context, ScriptInfo scriptInfo)
        {
            return CreateIndexColumn(parentContext, reader, context);
        }
    }

    internal sealed class ObjectLoaderIndexedColumnsMore9 : ObjectLoaderIndexedColumns<ObjectLoaderIndexedColumnsMore9.LoadIndexColumn>
    {
        /// <summary>
        /// LoadValue sets exactly one of the two properties, so a null Column marks an included
        /// column.
        /// </summary>
        public sealed class LoadIndexColumn
        {
            public IndexColumn Column { get; set; }
            public SearchLink IncludedColumn { get; set; }
        }

        protected override void FillObjectMultiLineProperties(ILoadModelObject obj, List<LoadIndexColumn> list, DataReader<FieldIndexes> reader, LoadContext context, ScriptInfo script)
        {
            var indexes = new List<IndexColumn>(list.Count);
            var includes = new List<SearchLevels>(list.Count);
            // Entries that have a Column go to the key list, and all others go to the include
            // list, keeping row order in each.
            foreach (var column in list)
            {
                if (column.Column != null)
                {
                    indexes.Add(column.Column);
                }
                else
                {
                    includes.Add(column.IncludedColumn);
                }
            }
            // IndexedColumns is set even when the list is empty, but IncludedColumns is set only
            // when something was collected.
            obj.Properties.SetProperty(ObjProperty.Infos.IndexedColumns, indexes);
            if (includes.Count != 0)
            {
                obj.Properties.SetProperty(ObjProperty.Infos.IncludedColumns, includes);
            }
        }

        protected override LoadIndexColumn LoadValue(ParentSearchContext parentContext, DataReader<FieldIndexes> reader, LoadContext context, ScriptInfo scriptInfo)
        {
            var column = new LoadIndexColumn();
            // A row counts as included only if its flag is set and the parent's type index lacks
            // at least one bit of CommonIndexMask (20). A type index of 21 gives 21 & 20 = 20, so
            // the row is still a key column; a type index of 5 gives 5 & 20 = 4, so it becomes an
            // include.
            if (reader.GetValue<bool>(Fields.IndexedColumns.is_included_column) &&
                (parentContext.Parent.TypeIndex & CommonIndexMask) != CommonIndexMask)
            {
                column.IncludedColumn = GetColumnLink(parentContext, reader, context);
            }
            else
            {
                column.Column = CreateIndexColumn(parentContext, reader, context);
                // A nonzero partition ordinal makes this column the parent's PartitionColumn; if
                // several rows qualify, the last one read wins.
                if (reader.GetValue<byte>(Fields.IndexedColumns.partition_ordinal) != 0)
                {
                    var parent = context.Model.GetObject(parentContext.Parent);
                    parent.Properties.SetProperty(ObjProperty.Infos.PartitionColumn, column.Column.Column);
                    parent.SaveProperties();
                }
            }
            return column;
        }
    }

    internal abstract class ObjectLoaderIndexedColumns<T> : ObjectLoaderMultilinePropertyBase<
        T,
        TwoPartDivisor<IntervalDivisor<Version>, TwoPartDivisor<ArrayDivisor<ServerEngineEditions>, ArrayDivisor<SnapshotLoadTypes>>>,
        TwoPartDivisor<IntervalDivisor<Version>, ArrayDivisor<ServerEngineEditions>>,
        PropertyHolderContext, FieldIndexes, LoadContext>
    {
        protected const int TwoPartNameItemMask = 5;
        protected const int CommonIndexMask = 20;

        /// <summary>
        /// Sort direction is set only when the parent's type index holds both bits of
        /// TwoPartNameItemMask (5). A type index of 7 gives 7 &amp; 5 = 5, so is_descending is
        /// read; 6 gives 6 &amp; 5 = 4, so SortDirection keeps its default.
        /// </summary>
        public static IndexColumn CreateIndexColumn(ParentSearchContext parentContext, DataReader<FieldIndexes> reader, LoadContext context)
        {
            var column = new IndexColumn();
            column.Column = GetColumnLink(parentContext, reader, context);
            if ((parentContext.Parent.TypeIndex & TwoPartNameItemMask) ==
                TwoPartNameItemMask)
            {
                column.SortDirection = reader.GetValue<bool>(Fields.IndexedColumns.is_descending)
                    ? SortDirectionTypes.Desc
                    : SortDirectionTypes.Asc;
            }
            return column;
        }

        public static SearchLink GetColumnLink(ParentSearchContext parentContext, DataReader<FieldIndexes> reader, LoadContext context)
        {
            // The column's indexes come from the parent's indexes with RemoveFromEnd applied, then
            // AddToEnd with the row's column id.
            var indexes = parentContext.ParentIndexes.RemoveFromEnd().AddToEnd(reader.GetValue<int>(Fields.IndexedColumns.id));
            return context.GetObjectById(ObjType.Infos.Column, indexes).GetSearchLink();
        }
    }
}
