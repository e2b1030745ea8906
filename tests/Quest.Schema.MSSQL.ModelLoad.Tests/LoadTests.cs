/*
 * Tests the model built from a header-only snapshot: the server and database items, name lookups
 * that follow the server and database collations, and the database sub type chosen from the
 * header's containment setting. The last test runs two generator checks kept in UnitTests.
 */
using Quest.Schema.Common.Interfaces.Tree.Search;
using Quest.Schema.MSSQL.Interfaces;
using Quest.Schema.MSSQL.Interfaces.Enums;
using Xunit;
using Header = Quest.Schema.MSSQL.Interfaces.Options.Snapshot.Header;

namespace Quest.Schema.MSSQL.ModelLoad.Tests
{
    public class LoadTests
    {
        [Fact]
        public void HeaderOnlySnapshotGivesTheServerAndTheDatabase()
        {
            var model = TestLoad.Load(TestLoad.Snapshot());

            var server = model.Server();
            // The header-only snapshot is expected to name the server SRV and the database DB.
            Assert.Equal("SRV", server.Index);
            Assert.Equal(ObjType.Infos.Server.Index, server.TypeIndex);
            var database = model.Database();
            Assert.Equal("DB", database.Index);
            // With no containment set, the database takes sub type 3, as for None below.
            Assert.Equal(ObjType.Infos.Database.Index | 3, database.TypeIndex);
        }

        [Theory]
        [InlineData("Latin1_General_CS_AS", false)]
        [InlineData("Latin1_General_BIN2", false)]
        [InlineData("SQL_Latin1_General_CP1_CI_AS", true)]
        public void NameComparersFollowTheCollations(string collation, bool foundInOtherCase)
        {
            var model = TestLoad.Load(TestLoad.Snapshot(serverCollation: collation, databaseCollation: collation));

            // Looking DB up as db succeeds only under the case-insensitive SQL collation; the CS
            // and BIN2 collations give case-sensitive comparers.
            Assert.Equal(foundInOtherCase, model.Server().Children.FindItem(new SearchLevel<string>("db", ObjType.Infos.Database.Index)) != null);
            // the SYSTEM stoplist is a child of the database (FullLoad, 2008 and later)
            Assert.Equal(foundInOtherCase, model.Database().Children.FindItem(new SearchLevel<string>("system", ObjType.Infos.FullTextStopList.Index)) != null);
        }

        [Theory]
        [InlineData(DatabaseContainment.None, 3)]
        [InlineData(DatabaseContainment.Partial, 5)]
        [InlineData(DatabaseContainment.Full, 6)]
        public void DatabaseSubTypeFollowsContainment(DatabaseContainment containment, int subType)
        {
            var snapshot = TestLoad.Snapshot(version: "11.0.2100");
            // Containment is read from the snapshot header: None gives sub type 3, Partial 5 and
            // Full 6.
            snapshot.Metadata.Set(Header.DatabaseContainment, containment);

            Assert.Equal(ObjType.Infos.Database.Index | subType, TestLoad.Load(snapshot).Database().TypeIndex);
        }

        [Fact]
        public void GeneratorsMakeTheSetOfEveryNormalizedDivisor()
        {
            UnitTests.PropertyLoaderGeneratorTest();
            UnitTests.ScriptLoaderGeneratorTest();
        }
    }
}
