/*
 * Tests how full-text catalogs, stoplists with their stop words, and full-text indexes load, under
 * both full and granular snapshot loads. FullText builds one shared snapshot of catalogs, a
 * stoplist and three tables whose full-text indexes differ in stoplist, catalog, change tracking
 * and enabled state. Index picks a table's full-text index out of its children. The tests check
 * flags, references resolved through model.Target, and how stop words and columns are grouped by
 * language. They also check that the SYSTEM stoplist appears only on a full load.
 */
using System.Linq;
using Quest.Schema.Common.Interfaces.Model;
using Quest.Schema.Common.Interfaces.Snapshot;
using Quest.Schema.Common.Interfaces.Tree;
using Quest.Schema.Common.Interfaces.Tree.Search;
using Quest.Schema.Common.Interfaces.Types;
using Quest.Schema.MSSQL.Interfaces;
using Quest.Schema.MSSQL.Interfaces.Enums;
using Quest.Schema.MSSQL.Interfaces.ObjectProperties;
using Quest.Schema.MSSQL.Interfaces.Utils.Languages;
using Xunit;
using static Quest.Schema.MSSQL.ModelLoad.Tests.TestLoad;

namespace Quest.Schema.MSSQL.ModelLoad.Tests
{
    public class FullTextTests
    {
        /// <summary>Catalogs Docs and Notes, the stoplist Short (English and German words), and three tables, each with its
        /// primary key and a full-text index: without stoplist, on SYSTEM and on Short.</summary>
        private static SchemaSnapshot FullText(SnapshotLoadTypes loadType)
        {
            var snapshot = TestLoad.Snapshot(loadType: loadType)
                .With("Schemas", Row("id", 1, "name", "dbo", "is_system", true))
                .With("SQLTypes", Row("id", 56, "parent_id", 1, "parent", "dbo", "name", "int", "system_type_id", 56, "is_system", true, "length", 4))
                .With("FullTextCatalogs", Row("id", 5, "name", "Docs", "is_default", true), Row("id", 6, "name", "Notes", "is_accent_sensitivity_on", true))
                .With("FullTextStopLists", Row("id", 7, "name", "Short"))
                .With("FullTextStopWords", Row("parent_id", 7, "language_lcid", 1033, "name", "a"), Row("parent_id", 7, "language_lcid", 1033, "name", "the"),
                    Row("parent_id", 7, "language_lcid", 1031, "name", "der"))
                .With("Tables", Row("id", 100, "parent_id", 1, "parent", "dbo", "name", "T0"), Row("id", 101, "parent_id", 1, "parent", "dbo", "name", "T1"),
                    Row("id", 102, "parent_id", 1, "parent", "dbo", "name", "T2"));
            // Each table gets the same two int columns and a clustered primary key named PK plus
            // its id, which the full-text index rows then name as their key index.
            var tables = new[] { 100, 101, 102 };
            snapshot.With("Columns", tables.SelectMany(id => new[] { Row("parent_id", id, "id", 1, "name", "Id", "type", "S", "type_id", 56, "system_type_id", 56, "length", 4),
                    Row("parent_id", id, "id", 2, "name", "Body", "type", "S", "type_id", 56, "system_type_id", 56, "length", 4) }).ToArray())
                .With("IndexesScript", tables.Select(id => Row("parent_id", id, "id", 1, "name", "PK" + id, "type", "PK", "is_clustered", true)).ToArray())
                .With("FullTextIndexes", Row("parent_id", 100, "id", 1, "name", "PK100", "fulltext_catalog_id", 5, "fulltext_catalog", "Docs", "change_tracking", "A", "is_enabled", true),
                    Row("parent_id", 101, "id", 1, "name", "PK101", "fulltext_catalog_id", 5, "fulltext_catalog", "Docs", "change_tracking", "O", "is_enabled", true,
                        "stoplist_id", 0, "stoplist_name", "SYSTEM"),
                    Row("parent_id", 102, "id", 1, "name", "PK102", "fulltext_catalog_id", 6, "fulltext_catalog", "Notes", "change_tracking", "M", "is_enabled", false,
                        "stoplist_id", 7, "stoplist_name", "Short"))
                .With("FullTextIndexColumns", Row("parent_id", 100, "id", 2, "language_lcid", 1033), Row("parent_id", 102, "id", 2, "language_lcid", 1031));
            return snapshot;
        }

        /// <summary>
        /// Finds the one child of the table whose main type, after TypeInfo.MainTypeMask strips the
        /// sub type bits, is a full-text index; Single throws if the table has none or several.
        /// </summary>
        private static ITreeItem<string> Index(ISingleModel model, string table)
        {
            return model.Find("dbo", ObjType.Infos.Owner.Index, table, ObjType.Infos.Object.Index).Children
                .Single(item => (item.TypeIndex & TypeInfo.MainTypeMask) == ObjType.Infos.FullTextIndex.Index);
        }

        [Theory]
        [InlineData(SnapshotLoadTypes.FullLoad)]
        [InlineData(SnapshotLoadTypes.GranularLoad)]
        public void CatalogsAndStopListsLoadWithTheirStopWordsUnderTheirLanguage(SnapshotLoadTypes loadType)
        {
            var model = Load(FullText(loadType));

            Assert.True(Value(model, Child(model.Database(), "Docs", ObjType.Infos.FullTextCatalog.Index), ObjProperty.Infos.IsDefault));
            Assert.True(Value(model, Child(model.Database(), "Notes", ObjType.Infos.FullTextCatalog.Index), ObjProperty.Infos.AccentSensitivity));
            // Stop words are grouped into one child per language under the stoplist: rows with
            // 1033 give English, the row with 1031 German.
            var languages = Child(model.Database(), "Short", ObjType.Infos.FullTextStopList.Index).Children.ToList();
            Assert.Equal(new[] { LanguageLCID.English, LanguageLCID.German }, languages.Select(language => Value(model, language, ObjProperty.Infos.LanguageLocalize)));
            // English holds a and the, the two rows with language_lcid 1033.
            Assert.Equal(new[] { "a", "the" }, languages[0].Children.Select(word => word.Index));
            // only a full load has the SYSTEM stoplist
            Assert.Equal(loadType == SnapshotLoadTypes.FullLoad, Child(model.Database(), "SYSTEM", ObjType.Infos.FullTextStopList.Index) != null);
        }

        [Theory]
        [InlineData(SnapshotLoadTypes.FullLoad)]
        [InlineData(SnapshotLoadTypes.GranularLoad)]
        public void FullTextIndexesReferToTheirCatalogKeyIndexAndStopListAndHaveTheirColumns(SnapshotLoadTypes loadType)
        {
            var model = Load(FullText(loadType));

            var off = model.GetObject(Index(model, "T0"));
            // With no stoplist columns the property holds the PropertyDefaults OFF value.
            Assert.Equal(PropertyDefaults.FullTextStopList_OFF.Value, off.Properties.GetProperty(ObjProperty.Infos.FullTextStopList).Value);
            Assert.Equal(Child(model.Database(), "Docs", ObjType.Infos.FullTextCatalog.Index), model.Target(off.Properties.GetProperty(ObjProperty.Infos.FullTextCatalog).Value));
            // Change tracking code A is read as Automatic.
            Assert.Equal(ChangeTrackingTypes.Automatic, off.Properties.GetProperty(ObjProperty.Infos.ChangeTracking).Value);
            // SYSTEM is referenced by its full path under server SRV and database DB; since it is
            // compared as text, this holds under a granular load too, where no SYSTEM item exists.
            Assert.Equal("[SRV].[DB].[SYSTEM]", Value(model, Index(model, "T1"), ObjProperty.Infos.FullTextStopList).ToString());
            var shortListIndex = Index(model, "T2");
            Assert.Equal(Child(model.Database(), "Short", ObjType.Infos.FullTextStopList.Index), model.Target(Value(model, shortListIndex, ObjProperty.Infos.FullTextStopList)));
            // is_enabled false becomes IsDisabled true.
            Assert.True(Value(model, shortListIndex, ObjProperty.Infos.IsDisabled));
            // ReferencedIndex resolves to the table's primary key, which the full-text row names
            // PK102.
            Assert.Equal("PK102", model.Target(Value(model, shortListIndex, ObjProperty.Infos.ReferencedIndex)).Index);
            // Only Body was listed for T2, so it is the index's single child.
            var column = shortListIndex.Children.Single();
            Assert.Equal("Body", column.Index);
            Assert.Equal(LanguageLCID.German, Value(model, column, ObjProperty.Infos.LanguageLocalize));
        }
    }
}
