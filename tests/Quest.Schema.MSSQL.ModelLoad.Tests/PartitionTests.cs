/*
 * Checks the loading of file groups, partition functions, partition schemes and the partitions of
 * indexes, and how tables and indexes refer to their data spaces. Partitions builds the shared
 * storage snapshot, and WithTable adds a Sales table whose data spaces and indexes point into it.
 * References such as data spaces, a scheme's function and its file groups are stored as values
 * that model.Target resolves back to tree items under the database. Several tests run under both
 * FullLoad and GranularLoad, and under versions 9.0 and 10.50, and expect the same result from
 * each.
 */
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

namespace Quest.Schema.MSSQL.ModelLoad.Tests
{
    public class PartitionTests
    {
        /// <summary>File groups PRIMARY, ARCHIVE and DOCS (FILESTREAM), the functions pfYear (int, left) and pfName (nvarchar, right)
        /// and the scheme psYear on ARCHIVE, ARCHIVE, PRIMARY.</summary>
        private static SchemaSnapshot Partitions(string version = "10.50.1600", SnapshotLoadTypes loadType = SnapshotLoadTypes.FullLoad)
        {
            return TestLoad.Snapshot(version, loadType: loadType)
                .With("Schemas", Row("id", 1, "name", "dbo", "is_system", true))
                .With("Filegroups", Row("id", 1, "name", "PRIMARY", "type", "FG", "is_default", true), Row("id", 2, "name", "ARCHIVE", "type", "FG", "is_read_only", true),
                    Row("id", 3, "name", "DOCS", "type", "FD"))
                .With("PartitionFunctions", Row("id", 65536, "name", "pfYear", "type", "R ", "side_boundary", false), Row("id", 65537, "name", "pfName", "type", "R ", "side_boundary", true))
                .With("PartitionParameters", Row("parent_id", 65536, "id", 1, "name", "1", "type_id", 56, "length", 4),
                    Row("parent_id", 65537, "id", 1, "name", "1", "type_id", 231, "length", 100, "collation", "Latin1_General_CI_AS"))
                .With("PartitionRanges", Row("parent_id", 65536, "minor_id", 1, "value", 2010), Row("parent_id", 65536, "minor_id", 1, "value", 2020),
                    Row("parent_id", 65537, "minor_id", 1, "value", "M'x"))
                .With("PartitionSchemes", Row("id", 65601, "name", "psYear", "function_id", 65536, "function", "pfYear"))
                .With("PartitionSchemesFileGroups", Row("parent_id", 65601, "filegroup_id", 2, "filegroup", "ARCHIVE", "filegroup_type", "FG"),
                    Row("parent_id", 65601, "filegroup_id", 2, "filegroup", "ARCHIVE", "filegroup_type", "FG"), Row("parent_id", 65601, "filegroup_id", 1, "filegroup", "PRIMARY", "filegroup_type", "FG"));
        }

        /// <summary>The Sales table (LOB data on PRIMARY, FILESTREAM data on DOCS) with its clustered index on psYear and an index on ARCHIVE.</summary>
        private static SchemaSnapshot WithTable(SchemaSnapshot snapshot)
        {
            // CX names psYear (type "PS") as its data space, and IX names ARCHIVE (type "FG").
            // Partition rows match indexes by minor_id: CX (id 1) has two partitions with
            // compression 0 and 1, and IX (id 2) has one.
            return snapshot
                .With("Tables", Row("id", 100, "parent_id", 1, "parent", "dbo", "name", "Sales", "lob_data_space_id", 1, "lob_data_space_name", "PRIMARY", "lob_data_space_type", "FG",
                    "filestream_data_space_id", 3, "filestream_data_space_name", "DOCS", "filestream_data_space_type", "FD"))
                .With("IndexesScript", Row("parent_id", 100, "id", 1, "name", "CX", "type", "I", "is_clustered", true, "data_space_id", 65601, "data_space", "psYear", "data_space_type", "PS"),
                    Row("parent_id", 100, "id", 2, "name", "IX", "type", "I", "is_clustered", false, "data_space_id", 2, "data_space", "ARCHIVE", "data_space_type", "FG"))
                .With("Partitions", Row("parent_id", 100, "minor_id", 1, "data_compression", 0), Row("parent_id", 100, "minor_id", 1, "data_compression", 1),
                    Row("parent_id", 100, "minor_id", 2, "data_compression", 1));
        }

        private static ITreeItem<string> Index(ISingleModel model, string name)
        {
            // Indexes sit under their table, so the path goes dbo, then Sales, then the index
            // name.
            return model.Find("dbo", ObjType.Infos.Owner.Index, "Sales", ObjType.Infos.Object.Index, name, ObjType.Infos.Index.Index);
        }

        [Theory]
        [InlineData(SnapshotLoadTypes.FullLoad)]
        [InlineData(SnapshotLoadTypes.GranularLoad)]
        public void FileGroupsLoadAndTheDataSpacesOfTablesAndIndexesReferToThem(SnapshotLoadTypes loadType)
        {
            var model = Load(WithTable(Partitions(loadType: loadType)));

            // PRIMARY, a plain "FG" group, is expected to carry sub-type 259.
            Assert.Equal(ObjType.Infos.FileGroup.Index | 259, Child(model.Database(), "PRIMARY", ObjType.Infos.FileGroup.Index).TypeIndex);
            Assert.Equal(ServerObjectTypes.FileStreamFileGroup, Child(model.Database(), "DOCS", ObjType.Infos.FileGroup.Index).TypeIndex);
            Assert.True(Value(model, Child(model.Database(), "ARCHIVE", ObjType.Infos.FileGroup.Index), ObjProperty.Infos.IsReadOnly));
            var sales = model.Find("dbo", ObjType.Infos.Owner.Index, "Sales", ObjType.Infos.Object.Index);
            // lob_data_space_id 1 and filestream_data_space_id 3 are expected to resolve to the
            // PRIMARY and DOCS file group items.
            Assert.Equal(Child(model.Database(), "PRIMARY", ObjType.Infos.FileGroup.Index), model.Target(Value(model, sales, ObjProperty.Infos.LOBDataspace)));
            Assert.Equal(Child(model.Database(), "DOCS", ObjType.Infos.FileGroup.Index), model.Target(Value(model, sales, ObjProperty.Infos.FilestreamDataspace)));
            // One Dataspace property can point at either a partition scheme or a file group,
            // depending on data_space_type.
            Assert.Equal(Child(model.Database(), "psYear", ObjType.Infos.PartitionScheme.Index), model.Target(Value(model, Index(model, "CX"), ObjProperty.Infos.Dataspace)));
            Assert.Equal(Child(model.Database(), "ARCHIVE", ObjType.Infos.FileGroup.Index), model.Target(Value(model, Index(model, "IX"), ObjProperty.Infos.Dataspace)));
        }

        [Fact]
        public void PartitionFunctionsHaveTheirParameterAndBoundaryValuesInOrder()
        {
            var model = Load(Partitions());

            var year = Child(model.Database(), "pfYear", ObjType.Infos.PartitionFunction.Index);
            Assert.Equal(SideBoundaryTypes.Left, Value(model, year, ObjProperty.Infos.SideBoundary));
            // Boundary values come back as strings in row order, so the ints 2010 and 2020 become
            // "2010" and "2020".
            Assert.Equal(new[] { "2010", "2020" }, Value(model, year.Children.Single(), ObjProperty.Infos.Range));
            var name = Child(model.Database(), "pfName", ObjType.Infos.PartitionFunction.Index);
            Assert.Equal(SideBoundaryTypes.Right, Value(model, name, ObjProperty.Infos.SideBoundary));
            var parameter = name.Children.Single();
            Assert.Equal((short)50, Value(model, parameter, ObjProperty.Infos.Length));
            Assert.Equal("Latin1_General_CI_AS", Value(model, parameter, ObjProperty.Infos.Collation));
            // The string boundary M'x is expected as a Unicode literal with its quote doubled:
            // N'M''x'.
            Assert.Equal(new[] { "N'M''x'" }, Value(model, parameter, ObjProperty.Infos.Range));
        }

        [Theory]
        [InlineData("9.0.5000", SnapshotLoadTypes.FullLoad)]
        [InlineData("9.0.5000", SnapshotLoadTypes.GranularLoad)]
        [InlineData("10.50.1600", SnapshotLoadTypes.FullLoad)]
        [InlineData("10.50.1600", SnapshotLoadTypes.GranularLoad)]
        public void PartitionSchemesHaveTheirFunctionAndFileGroupsInOrder(string version, SnapshotLoadTypes loadType)
        {
            var model = Load(Partitions(version, loadType));

            var scheme = Child(model.Database(), "psYear", ObjType.Infos.PartitionScheme.Index);
            Assert.Equal(Child(model.Database(), "pfYear", ObjType.Infos.PartitionFunction.Index), model.Target(Value(model, scheme, ObjProperty.Infos.Function)));
            // Each FileGroups entry is a reference resolved through Target to get its name. The
            // duplicate ARCHIVE is kept, and row order is preserved.
            Assert.Equal(new[] { "ARCHIVE", "ARCHIVE", "PRIMARY" }, Value(model, scheme, ObjProperty.Infos.FileGroups).Select(group => model.Target(group).Index));
        }

        [Fact]
        public void PartitionsOfAnIndexLoadWithTheirCompressionUnlessIgnored()
        {
            var model = Load(WithTable(Partitions()));

            // data_compression 0 and 1 on CX's two rows map to None and Compression, in row order.
            Assert.Equal(new[] { DataCompressions.None, DataCompressions.Compression }, Value(model, Index(model, "CX"), ObjProperty.Infos.Partitions).Select(p => p.Compression));
            var options = new OptionsStorage();
            // With IgnorePartitions set, the Partitions property is expected to be missing from
            // the index entirely rather than empty.
            options.Set(Interfaces.Options.Model.Load.IgnorePartitions, true);
            var ignored = Load(WithTable(Partitions()), options);
            Assert.Null(ignored.GetObject(Index(ignored, "CX")).Properties.GetProperty(ObjProperty.Infos.Partitions));
        }
    }
}
