/*
 * Tests how indexes, keys, foreign keys, statistics, spatial tessellations and file table
 * constraints load from snapshot rows. Tables builds a two-table base snapshot for a server
 * version and load type. Single tests replace some of its row sets with With, load it through
 * TestLoad, and look parts up with Table and Part. Options turns on one load option, so the same
 * snapshot can load with and without it to show its effect: dropping mismatched foreign keys,
 * allowing empty referenced columns, or skipping statistics. Several tests also expect load
 * failures as ApplicationException.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Quest.Schema.Common.Interfaces.Model;
using Quest.Schema.Common.Interfaces.Options;
using Quest.Schema.Common.Interfaces.Snapshot;
using Quest.Schema.Common.Interfaces.Tree;
using Quest.Schema.Common.Interfaces.Tree.Search;
using Quest.Schema.Common.Interfaces.Types;
using Quest.Schema.MSSQL.Interfaces;
using Quest.Schema.MSSQL.Interfaces.Enums;
using Xunit;
using static Quest.Schema.MSSQL.ModelLoad.Tests.TestLoad;
using LoadOptions = Quest.Schema.MSSQL.Interfaces.Options.Model.Load;

namespace Quest.Schema.MSSQL.ModelLoad.Tests
{
    public class IndexTests
    {
        /// <summary>
        /// Type indices used with Find and in the sub type checks below.
        /// </summary>
        private static readonly int Owner = ObjType.Infos.Owner.Index;
        private static readonly int Object = ObjType.Infos.Object.Index;
        private static readonly int Index = ObjType.Infos.Index.Index;

        /// <summary>
        /// Builds a column row whose type id also serves as its system type; int (56) gets length 4
        /// and any other type 100.
        /// </summary>
        private static object[] Column(int table, int id, string name, int type = 56)
        {
            return Row("parent_id", table, "id", id, "name", name, "type", "S", "type_id", type, "system_type_id", type, "length", type == 56 ? 4 : 100);
        }

        /// <summary>Customers (clustered primary key, a filtered index with a descending and an included column), Orders (a heap,
        /// a foreign key to Customers) and the Customers statistic.</summary>
        private static SchemaSnapshot Tables(string version = "10.50.1600", SnapshotLoadTypes loadType = SnapshotLoadTypes.FullLoad)
        {
            // In IndexedColumns and StatisticColumns, minor_id is the index or statistic id and id
            // the column id. So IX_Name (index 2) covers Name descending and includes City, and
            // ST_City (statistic 3) lists City then Name. The Orders row with id 0 and type IH is
            // the heap.
            return TestLoad.Snapshot(version, loadType: loadType)
                // SQL Server 2000 has no principal sys: id 4 is the owner of its system types
                .With("DatabasePrincipals", new[] { Row("id", 1, "name", "dbo", "type", "S", "is_system", false), Row("id", 4, "name", "sys", "type", "S", "is_system", true) }
                    .Take(version.StartsWith("8.") ? 1 : 2).ToArray())
                .With("Schemas", Row("id", 1, "name", "dbo", "is_system", true), Row("id", 4, "name", "sys", "is_system", true))
                .With("SQLTypes", Row("id", 56, "parent_id", 4, "name", "int", "system_type_id", 56, "is_system", true, "length", 4),
                    Row("id", 231, "parent_id", 4, "name", "nvarchar", "system_type_id", 231, "is_system", true, "length", 8000),
                    Row("id", 240, "parent_id", 4, "name", "geometry", "system_type_id", 240, "is_system", true, "length", -1))
                .With("Tables", Row("id", 100, "parent_id", 1, "parent", "dbo", "name", "Customers"), Row("id", 101, "parent_id", 1, "parent", "dbo", "name", "Orders"))
                .With("Columns", Column(100, 1, "Id"), Column(100, 2, "Name", 231), Column(100, 3, "City", 231), Column(101, 1, "Id"), Column(101, 2, "CustomerId"))
                .With("IndexesScript",
                    Row("parent_id", 100, "id", 1, "name", "PK_Customers", "type", "PK", "is_clustered", true, "is_unique", true, "fill_factor", 90),
                    Row("parent_id", 100, "id", 2, "name", "IX_Name", "type", "I", "is_clustered", false, "is_unique", false, "filter_definition", "([City]>'')"),
                    Row("parent_id", 101, "id", 0, "name", "Orders", "type", "IH", "is_clustered", false))
                .With("IndexedColumns", Row("parent_id", 100, "minor_id", 1, "id", 1, "partition_ordinal", 0),
                    Row("parent_id", 100, "minor_id", 2, "id", 2, "is_descending", true, "partition_ordinal", 0),
                    Row("parent_id", 100, "minor_id", 2, "id", 3, "is_included_column", true, "partition_ordinal", 0))
                .With("Keys", Row("parent_id", 100, "id", 200, "name", "PK_Customers", "type", "PK", "index_id", 1, "is_system_named", false))
                .With("ForeignKeys", Row("parent_id", 101, "parent", "Orders", "id", 210, "name", "FK_Orders", "ref_object_id", 100, "ref_object_owner", "dbo",
                    "ref_object_name", "Customers", "ref_index_id", 1, "ref_index_name", "PK_Customers", "delete_ref_action", 1, "update_ref_action", 2))
                .With("ForeignKeysColumns", Row("parent_id", 210, "id", 2, "ref_object_id", 100, "ref_id", 1, "ref_object_owner", "dbo", "ref_object", "Customers", "ref_object_column", "Id"))
                .With("Statistics", Row("parent_id", 100, "id", 3, "name", "ST_City", "no_stats_recompute", true))
                .With("StatisticColumns", Row("parent_id", 100, "minor_id", 3, "id", 3), Row("parent_id", 100, "minor_id", 3, "id", 2));
        }

        private static ITreeItem<string> Table(ISingleModel model, string name)
        {
            return model.Find("dbo", Owner, name, Object);
        }

        /// <summary>
        /// Looks a part up by name and main type among the table's children, so a key and an index
        /// both named PK_Customers are told apart by type; the result is null when nothing matches.
        /// </summary>
        private static ITreeItem<string> Part(ISingleModel model, string table, string name, TypeInfo type)
        {
            return Table(model, table).Children.FindItem(new SearchLevel<string>(name, type.Index));
        }

        /// <summary>
        /// Returns options with only the given load option switched on.
        /// </summary>
        private static OptionsStorage Options(Common.Interfaces.Options.OptionInfo option)
        {
            var options = new OptionsStorage();
            options.Set(option, true);
            return options;
        }

        [Theory]
        [InlineData("8.0.2039")]
        [InlineData("10.50.1600")]
        public void IndexesLoadWithTheirColumnsAndTheClusteredOneOrTheHeapIsTheTablesDataspaceIndex(string version)
        {
            var model = TestLoad.Load(Tables(version));

            var primaryKey = Part(model, "Customers", "PK_Customers", ObjType.Infos.Index);
            // The primary key index carries sub type 6, ORed into its type index.
            Assert.Equal(Index | 6, primaryKey.TypeIndex);
            Assert.Equal((byte)90, Value(model, primaryKey, ObjProperty.Infos.FillFactor));
            // DataspaceIndex points at the clustered primary key for Customers and at the heap row
            // for Orders.
            Assert.Equal(primaryKey, model.Target(Value(model, Table(model, "Customers"), ObjProperty.Infos.DataspaceIndex)));
            Assert.Equal(Part(model, "Orders", "Orders", ObjType.Infos.Index), model.Target(Value(model, Table(model, "Orders"), ObjProperty.Infos.DataspaceIndex)));
            var columns = Value(model, Part(model, "Customers", "IX_Name", ObjType.Infos.Index), ObjProperty.Infos.IndexedColumns);
            Assert.Equal(Part(model, "Customers", "Name", ObjType.Infos.Column), model.Target(columns.First().Column));
            // On 8.x IX_Name keeps both its rows, Name and City, in IndexedColumns; on later
            // versions City moves to IncludedColumns, leaving Name alone with its descending
            // order.
            if (version.StartsWith("8."))
                Assert.Equal(2, columns.Count);
            else
            {
                Assert.Equal(SortDirectionTypes.Desc, columns.Single().SortDirection);
                Assert.Equal("([City]>'')", Value(model, Part(model, "Customers", "IX_Name", ObjType.Infos.Index), ObjProperty.Infos.IndexFilter));
                var included = Value(model, Part(model, "Customers", "IX_Name", ObjType.Infos.Index), ObjProperty.Infos.IncludedColumns);
                Assert.Equal(Part(model, "Customers", "City", ObjType.Infos.Column), model.Target(included.Single()));
            }
        }

        /// <summary>SX_Shape on a grid, SX_Auto on an auto grid (no level grids).</summary>
        [Fact]
        public void SpatialIndexesGetTheirTessellationFromItsOwnScript()
        {
            // Columns and indexes are replaced by a geometry column Shape and two spatial indexes
            // on it. Keys, foreign keys and statistics are emptied, since they name index 1 or
            // column 3, which no longer exist, and a key without its index fails the load.
            var model = TestLoad.Load(Tables("11.0.2100")
                .With("Columns", Column(100, 1, "Id"), Column(100, 2, "Shape", 240))
                .With("IndexesScript", Row("parent_id", 100, "id", 2, "name", "SX_Shape", "type", "SP", "spatial_index_type", 2, "allow_row_locks", true),
                    Row("parent_id", 100, "id", 3, "name", "SX_Auto", "type", "SP", "spatial_index_type", 2))
                .With("IndexedColumns", Row("parent_id", 100, "minor_id", 2, "id", 2, "partition_ordinal", 0), Row("parent_id", 100, "minor_id", 3, "id", 2, "partition_ordinal", 0))
                .With("SpatialIndexTessellations", Row("parent_id", 100, "minor_id", 2, "tessellation_scheme", "GEOMETRY_GRID", "bounding_box_xmax", 500.0,
                    "level_1_grid", 16, "level_2_grid", 64, "level_3_grid", 256, "level_4_grid", 16, "cells_per_object", 8),
                    Row("parent_id", 100, "minor_id", 3, "tessellation_scheme", "GEOMETRY_AUTO_GRID", "bounding_box_xmax", 500.0,
                    "level_1_grid", null, "level_2_grid", null, "level_3_grid", null, "level_4_grid", null, "cells_per_object", 8))
                .With("Keys").With("ForeignKeys").With("ForeignKeysColumns").With("Statistics").With("StatisticColumns"));

            var spatial = Part(model, "Customers", "SX_Shape", ObjType.Infos.Index);
            // Spatial indexes carry sub type 18.
            Assert.Equal(Index | 18, spatial.TypeIndex);
            Assert.Equal(TessellationSchemes.GeometryGrid, Value(model, spatial, ObjProperty.Infos.TessellationScheme));
            // level_2_grid 64 is read as Low density.
            Assert.Equal(SpatialGridDensities.Low, Value(model, spatial, ObjProperty.Infos.Level2Grid));
            Assert.Equal(500.0, Value(model, spatial, ObjProperty.Infos.BoundingBoxXMax));
            // the tessellation row leaves what the index row gave
            Assert.True(Value(model, spatial, ObjProperty.Infos.AllowRowLocks));
            var auto = model.GetObject(Part(model, "Customers", "SX_Auto", ObjType.Infos.Index));
            Assert.Equal(TessellationSchemes.GeometryAutoGrid, auto.Properties.GetProperty(ObjProperty.Infos.TessellationScheme).Value);
            // Null level grids leave the property unset, so GetProperty returns null.
            Assert.Null(auto.Properties.GetProperty(ObjProperty.Infos.Level1Grid));
        }

        [Fact]
        public void KeysAreBoundToTheirIndexesAndAKeyWithoutIndexFails()
        {
            var model = TestLoad.Load(Tables());

            var key = Part(model, "Customers", "PK_Customers", ObjType.Infos.Key);
            var index = Part(model, "Customers", "PK_Customers", ObjType.Infos.Index);
            // Key and index refer to each other: ReferencedIndex from the key, DependedKey from
            // the index.
            Assert.Equal(index, model.Target(Value(model, key, ObjProperty.Infos.ReferencedIndex)));
            Assert.Equal(key, model.Target(Value(model, index, ObjProperty.Infos.DependedKey)));

            // index_id 7 matches no index of Customers, so the load throws.
            var error = Assert.Throws<ApplicationException>(() => TestLoad.Load(Tables()
                .With("Keys", Row("parent_id", 100, "id", 200, "name", "PK_Customers", "type", "PK", "index_id", 7))));
            Assert.Equal("Try get key's index failed", error.Message);
        }

        [Theory]
        [InlineData(SnapshotLoadTypes.FullLoad)]
        [InlineData(SnapshotLoadTypes.GranularLoad)]
        public void ForeignKeysLoadWithTheirColumnsReferencesAndActions(SnapshotLoadTypes loadType)
        {
            var model = TestLoad.Load(Tables(loadType: loadType));

            // FK_Orders joins Orders.CustomerId (column 2) to Customers.Id (ref_id 1) through
            // PK_Customers.
            var foreignKey = Part(model, "Orders", "FK_Orders", ObjType.Infos.ForeignKey);
            Assert.Equal(Table(model, "Customers"), model.Target(Value(model, foreignKey, ObjProperty.Infos.RefTable)));
            Assert.Equal(Part(model, "Customers", "PK_Customers", ObjType.Infos.Index), model.Target(Value(model, foreignKey, ObjProperty.Infos.ReferencedIndex)));
            Assert.Equal(Part(model, "Orders", "CustomerId", ObjType.Infos.Column), model.Target(Value(model, foreignKey, ObjProperty.Infos.Columns).Single()));
            Assert.Equal(Part(model, "Customers", "Id", ObjType.Infos.Column), model.Target(Value(model, foreignKey, ObjProperty.Infos.RefColumns).Single()));
            // delete_ref_action 1 is expected as Cascade.
            Assert.Equal(FKActionTypes.Cascade, Value(model, foreignKey, ObjProperty.Infos.DeleteRefAction));
        }

        [Theory]
        [InlineData(SnapshotLoadTypes.FullLoad)]
        [InlineData(SnapshotLoadTypes.GranularLoad)]
        public void NullReferencedColumnFailsUnlessEmptyReferencedColumnsAreAllowed(SnapshotLoadTypes loadType)
        {
            // The replacing column row has no ref_id or referenced names, so its referenced column
            // is null.
            var snapshot = Tables(loadType: loadType).With("ForeignKeysColumns", Row("parent_id", 210, "id", 2, "ref_object_id", 100));

            Assert.Throws<ApplicationException>(() => TestLoad.Load(snapshot));
            var model = TestLoad.Load(snapshot, Options(LoadOptions.EmptyForeignKeyReferencedColumns));
            var foreignKey = model.GetObject(Part(model, "Orders", "FK_Orders", ObjType.Infos.ForeignKey));
            // With the option, the key keeps its own column and gets no RefColumns property at
            // all.
            Assert.Single(foreignKey.Properties.GetProperty(ObjProperty.Infos.Columns).Value);
            Assert.Null(foreignKey.Properties.GetProperty(ObjProperty.Infos.RefColumns));
        }

        /// <summary>
        /// With 231, CustomerId is nvarchar against the int Id. With 56 and two columns, the second
        /// pair links the int Orders.Id to the nvarchar Customers.Name, while PK_Customers indexes
        /// only one column. In both cases the check removes FK_Orders.
        /// </summary>
        [Theory]
        [InlineData(231, 1)]
        [InlineData(56, 2)]
        public void CheckingForeignKeyColumnsDropsTheKeysWhoseColumnsDoNotMatch(int customerIdType, int columnCount)
        {
            // The first pair joins CustomerId to Customers.Id; with two columns, a second pair
            // joins Orders.Id to Customers.Name.
            var columns = new List<object[]> { Row("parent_id", 210, "id", 2, "ref_object_id", 100, "ref_id", 1) };
            if (columnCount == 2)
                columns.Add(Row("parent_id", 210, "id", 1, "ref_object_id", 100, "ref_id", 2));
            // Customers loses City (column 3), so indexed columns and statistics, whose rows name
            // column 3, are emptied.
            var snapshot = Tables()
                .With("Columns", Column(100, 1, "Id"), Column(100, 2, "Name", 231), Column(101, 1, "Id"), Column(101, 2, "CustomerId", customerIdType))
                .With("IndexedColumns").With("Statistics").With("StatisticColumns")
                .With("ForeignKeysColumns", columns.ToArray());

            // Without the check, the mismatching key still loads.
            Assert.NotNull(Part(TestLoad.Load(snapshot), "Orders", "FK_Orders", ObjType.Infos.ForeignKey));
            var model = TestLoad.Load(snapshot, Options(LoadOptions.CheckForeignKeysColumns));
            Assert.Null(Part(model, "Orders", "FK_Orders", ObjType.Infos.ForeignKey));
            // The removal is reported in LoadMessages under the code CheckFKFailedKeyRemoved.
            Assert.Contains(model.LoadMessages, message => message.Info.Code == "CheckFKFailedKeyRemoved");
        }

        [Fact]
        public void StatisticsLoadWithTheirColumnsUnlessIgnored()
        {
            var model = TestLoad.Load(Tables());

            var statistic = Part(model, "Customers", "ST_City", ObjType.Infos.Statistic);
            // Columns come in the order of the StatisticColumns rows: id 3, then 2.
            Assert.Equal(new[] { "City", "Name" }, Value(model, statistic, ObjProperty.Infos.Columns).Select(column => model.Target(column).Index));
            Assert.True(Value(model, statistic, ObjProperty.Infos.NoStatsRecompute));
            // With IgnoreStatistics the statistic is not loaded at all.
            Assert.Null(Part(TestLoad.Load(Tables(), Options(LoadOptions.IgnoreStatistics)), "Customers", "ST_City", ObjType.Infos.Statistic));
        }

        [Fact]
        public void FileTableConstraintNamesAreSetOnTheFileTable()
        {
            // The file table Docs has four primary or unique keys; only the first three are
            // flagged as file table constraints.
            var model = TestLoad.Load(Tables("11.0.2100")
                .With("SQLTypes", Row("id", 36, "parent_id", 4, "name", "uniqueidentifier", "system_type_id", 36, "is_system", true, "length", 16),
                    Row("id", 56, "parent_id", 4, "name", "int", "system_type_id", 56, "is_system", true, "length", 4),
                    Row("id", 231, "parent_id", 4, "name", "nvarchar", "system_type_id", 231, "is_system", true, "length", 8000))
                .With("Tables", Row("id", 100, "parent_id", 1, "name", "Docs", "is_filetable", true, "directory_name", "docs"))
                .With("Columns", Column(100, 1, "stream_id", 36), Column(100, 2, "name", 231), Column(100, 3, "path_locator"), Column(100, 4, "parent_path_locator"))
                .With("IndexesScript", Row("parent_id", 100, "id", 1, "name", "PK_Docs", "type", "PK", "is_clustered", true),
                    Row("parent_id", 100, "id", 2, "name", "UQ_Stream", "type", "UQ", "is_clustered", false),
                    Row("parent_id", 100, "id", 3, "name", "UQ_Path", "type", "UQ", "is_clustered", false),
                    Row("parent_id", 100, "id", 4, "name", "UQ_Other", "type", "UQ", "is_clustered", false))
                .With("IndexedColumns", Row("parent_id", 100, "minor_id", 1, "id", 3, "partition_ordinal", 0), Row("parent_id", 100, "minor_id", 2, "id", 1, "partition_ordinal", 0),
                    Row("parent_id", 100, "minor_id", 3, "id", 4, "partition_ordinal", 0), Row("parent_id", 100, "minor_id", 3, "id", 2, "partition_ordinal", 0),
                    Row("parent_id", 100, "minor_id", 4, "id", 1, "partition_ordinal", 0))
                .With("Keys", Row("parent_id", 100, "id", 200, "name", "PK_Docs", "type", "PK", "index_id", 1, "is_system_named", false, "is_filetable_constraint", true),
                    Row("parent_id", 100, "id", 201, "name", "UQ_Stream", "type", "UQ", "index_id", 2, "is_system_named", false, "is_filetable_constraint", true),
                    Row("parent_id", 100, "id", 202, "name", "UQ_Path", "type", "UQ", "index_id", 3, "is_system_named", false, "is_filetable_constraint", true),
                    Row("parent_id", 100, "id", 203, "name", "UQ_Other", "type", "UQ", "index_id", 4, "is_system_named", false, "is_filetable_constraint", false))
                .With("ForeignKeys").With("ForeignKeysColumns").With("Statistics").With("StatisticColumns"));

            // UQ_Other also covers stream_id but is not flagged, so the stream id constraint name
            // is still UQ_Stream.
            var docs = Table(model, "Docs");
            Assert.Equal("PK_Docs", Value(model, docs, ObjProperty.Infos.FileTablePrimaryKeyConstraintName));
            Assert.Equal("UQ_Stream", Value(model, docs, ObjProperty.Infos.FileTableStreamidUniqueConstraintName));
            // UQ_Path covers parent_path_locator and name (columns 4 and 2).
            Assert.Equal("UQ_Path", Value(model, docs, ObjProperty.Infos.FileTableFullpathUniqueConstraintName));
        }
    }
}
