/*
 * Tests how tables, columns, alias, table and xml types, rules, defaults, checks, synonyms and
 * sequences load under their schema, across several server versions and both load types. Most
 * tests load the snapshot built by Tables, then walk the tree with Find paths of name and type
 * pairs starting at the database. Reference properties are resolved with Refers, and one test also
 * queries the property loader declarations to check which properties apply to an object. Columns
 * are told apart from the other children of a table by masking the type index down to its main
 * type.
 */
using System.Linq;
using Quest.Schema.Common.Interfaces;
using Quest.Schema.Common.Interfaces.Model;
using Quest.Schema.Common.Interfaces.Snapshot;
using Quest.Schema.Common.Interfaces.Tree;
using Quest.Schema.Common.Interfaces.Types;
using Quest.Schema.Common.ObjectProperties;
using Quest.Schema.MSSQL.Interfaces;
using Quest.Schema.MSSQL.Interfaces.Enums;
using Quest.Schema.MSSQL.ModelLoad.LoadModel.Declarations;
using Quest.Schema.MSSQL.Snapshot;
using Quest.Shared.MSSQL.Types;
using Xunit;
using static Quest.Schema.MSSQL.ModelLoad.Tests.TestLoad;

namespace Quest.Schema.MSSQL.ModelLoad.Tests
{
    public class TableTests
    {
        /// <summary>
        /// Main type indexes used as search types in Find paths. Object matches tables, rules,
        /// defaults, synonyms and sequences alike, as the tests below show.
        /// </summary>
        private static readonly int Owner = ObjType.Infos.Owner.Index;
        private static readonly int Object = ObjType.Infos.Object.Index;
        private static readonly int Column = ObjType.Infos.Column.Index;
        private static readonly int Type = ObjType.Infos.Type.Index;

        /// <summary>The dbo schema with the system int, nvarchar and xml types, an alias type bound to a rule and a default, and a table of three columns.</summary>
        private static SchemaSnapshot Tables(string version = "10.50.1600", SnapshotLoadTypes loadType = SnapshotLoadTypes.FullLoad)
        {
            // For versions starting with "8." only the first principal row is kept, so the sys
            // schema and the system types owned by id 4 must still resolve without a principal row
            // for it. The column rows tie to the table through parent_id 100, to types through
            // type_id, to DF_Name through default_id 201, to the rule through rule_id 300 and to
            // the xml collection through xml_collection_id 65536.
            return TestLoad.Snapshot(version, loadType: loadType)
                // SQL Server 2000 has no principal sys: id 4 is the owner of its system types
                .With("DatabasePrincipals", new[] { Row("id", 1, "name", "dbo", "type", "S", "is_system", false), Row("id", 4, "name", "sys", "type", "S", "is_system", true) }
                    .Take(version.StartsWith("8.") ? 1 : 2).ToArray())
                .With("Schemas", Row("id", 1, "name", "dbo", "is_system", true), Row("id", 4, "name", "sys", "is_system", true))
                .With("XmlSchemaCollections", Row("id", 65536, "parent_id", 1, "parent", "dbo", "name", "Notes", "body", "<xsd:schema/>"))
                .With("RulesAndDefaults", Row("id", 300, "parent_id", 1, "parent", "dbo", "name", "PhoneRule", "type", "R "),
                    Row("id", 301, "parent_id", 1, "parent", "dbo", "name", "NoPhone", "type", "D "))
                .With("SQLTypes",
                    Row("id", 56, "parent_id", 4, "parent", "sys", "name", "int", "system_type_id", 56, "is_system", true, "length", 4, "precision", 10, "scale", 0),
                    Row("id", 231, "parent_id", 4, "parent", "sys", "name", "nvarchar", "system_type_id", 231, "is_system", true, "length", 8000),
                    Row("id", 241, "parent_id", 4, "parent", "sys", "name", "xml", "system_type_id", 241, "is_system", true, "length", -1),
                    Row("id", 257, "parent_id", 1, "parent", "dbo", "name", "Phone", "system_type_id", 231, "is_system", false, "length", 40,
                        "rule_id", 300, "rule_owner", "dbo", "rule_name", "PhoneRule", "default_id", 301, "default_owner", "dbo", "default_name", "NoPhone"))
                .With("Tables", Row("id", 100, "parent_id", 1, "parent", "dbo", "name", "Customers", "ansi_nulls", true, "lock_escalation", 2))
                .With("DRIDefaults", Row("id", 201, "parent_id", 100, "parent", "Customers", "name", "DF_Name", "body", "(N'none')", "is_system_named", false))
                .With("Checks", Row("id", 202, "parent_id", 100, "parent", "Customers", "name", "CK_Name", "body", "(len([Name])>(0))", "is_disabled", true))
                .With("Columns",
                    Row("parent_id", 100, "id", 1, "name", "Id", "type", "I", "type_id", 56, "type_owner", "sys", "type_name", "int", "system_type_id", 56,
                        "length", 4, "precision", 10, "scale", 0, "is_nullable", false, "seed", 1, "increment", 1),
                    Row("parent_id", 100, "id", 2, "name", "Name", "type", "S", "type_id", 231, "type_owner", "sys", "type_name", "nvarchar", "system_type_id", 231,
                        "length", 200, "collation", "Latin1_General_CI_AS", "is_nullable", false, "default_id", 201, "default_owner", "dbo", "default_name", "DF_Name"),
                    Row("parent_id", 100, "id", 3, "name", "Phone", "type", "S", "type_id", 257, "type_owner", "dbo", "type_name", "Phone", "system_type_id", 231,
                        "length", 40, "is_nullable", true, "rule_id", 300, "rule_owner", "dbo", "rule_name", "PhoneRule"),
                    Row("parent_id", 100, "id", 4, "name", "Notes", "type", "S", "type_id", 241, "type_owner", "sys", "type_name", "xml", "system_type_id", 241,
                        "length", -1, "is_nullable", true, "xml_collection_id", 65536, "xml_collection_owner", "dbo", "xml_collection_name", "Notes"));
        }

        /// <summary>
        /// Reads a property that holds search levels and resolves it with Target to the item it
        /// names. This fails the same way Value does when the property is missing.
        /// </summary>
        private static ITreeItem<string> Refers(ISingleModel model, ITreeItem<string> item, Common.Interfaces.ObjectProperties.PropertyInfo<Common.Interfaces.Tree.Search.SearchLevels> property)
        {
            return model.Target(Value(model, item, property));
        }

        [Theory]
        [InlineData(SnapshotLoadTypes.FullLoad)]
        [InlineData(SnapshotLoadTypes.GranularLoad)]
        public void TablesLoadUnderTheirSchemaWithTheirProperties(SnapshotLoadTypes loadType)
        {
            // Version 11 is used so that the filetable fields are part of the load.
            var model = TestLoad.Load(TestLoad.Snapshot("11.0.2100", loadType: loadType)
                .With("Schemas", Row("id", 1, "name", "dbo", "is_system", true))
                .With("Tables", Row("id", 100, "parent_id", 1, "parent", "dbo", "name", "Orders", "lock_escalation", 2, "text_in_row_limit", 256, "is_filetable", false),
                    Row("id", 101, "parent_id", 1, "parent", "dbo", "name", "Documents", "lock_escalation", 0, "is_filetable", true, "directory_name", "docs")));

            var orders = model.Find("dbo", Owner, "Orders", Object);
            // The Table type is combined with extra bits, and the exact value is asserted.
            Assert.Equal(ObjType.Infos.Table.Index | 3, orders.TypeIndex);
            // A lock_escalation value of 2 must map to Auto.
            Assert.Equal(LockEscalationTypes.Auto, Value(model, orders, ObjProperty.Infos.LockEscalation));
            Assert.Equal(256, Value(model, orders, ObjProperty.Infos.TextInRowLimit));
            var documents = model.Find("dbo", Owner, "Documents", Object);
            // The filetable row must get a type index different from that of the ordinary table.
            Assert.NotEqual(orders.TypeIndex, documents.TypeIndex);
            Assert.Equal("docs", Value(model, documents, ObjProperty.Infos.FileTableDirectory));
        }

        [Fact]
        public void GranularObjectOfASchemaWithoutRowGetsThatOwner()
        {
            // These rows name their schema only by the "parent" text, with no parent_id and no
            // Schemas rows, so granular loading must create the owner from that name.
            var model = TestLoad.Load(TestLoad.Snapshot(loadType: SnapshotLoadTypes.GranularLoad)
                .With("Tables", Row("id", 100, "parent", "sales", "name", "Orders"), Row("id", 101, "parent", "sales", "name", "Lines")));

            var owner = model.Find("sales", Owner);
            // Both tables must end up under the one owner created for "sales", not under two
            // separate owners.
            Assert.Equal(2, owner.Children.Count());
            Assert.Equal("[SRV].[DB].[sales]", Value(model, owner, ObjProperty.Infos.OwnerHolder).ToString());
        }

        [Theory]
        [InlineData("8.0.2039")]
        [InlineData("10.50.1600")]
        public void ColumnsLoadInOrderWithTheirTypes(string version)
        {
            // The test runs for both versions, so column loading must not depend on the sys
            // principal row that Tables drops for version 8.
            var model = TestLoad.Load(Tables(version));

            // The table also has DF_Name and CK_Name as children, so the filter keeps only items
            // whose main type is Column.
            var columns = model.Find("dbo", Owner, "Customers", Object).Children.Where(item => (item.TypeIndex & TypeInfo.MainTypeMask) == Column).ToList();
            Assert.Equal(new[] { "Id", "Name", "Phone", "Notes" }, columns.Select(item => item.Index));
            // OrderIndex counts from zero in row order, while the column ids in the rows start at
            // 1.
            Assert.Equal(new[] { 0, 1, 2, 3 }, columns.Select(item => Value(model, item, ObjProperty.Infos.OrderIndex)));
            Assert.Equal(Column | 6, columns[0].TypeIndex);
            // The seed is converted to Int64 so that the check passes whatever integer type the
            // property holds.
            Assert.Equal(1L, System.Convert.ToInt64(Value(model, columns[0], ObjProperty.Infos.Seed)));
            Assert.Equal(NativeTypes.nvarchar, Value(model, columns[1], ObjProperty.Infos.NativeType));
            // The row gives an nvarchar length of 200 bytes, and the model is expected to hold
            // 100, which is the length in characters.
            Assert.Equal(100, Value(model, columns[1], ObjProperty.Infos.Length));
            Assert.Equal("Latin1_General_CI_AS", Value(model, columns[1], ObjProperty.Infos.Collation));
            // The Id column must refer to the int type in the sys schema.
            Assert.Equal(model.Find("sys", Owner, "int", Type), Refers(model, columns[0], ObjProperty.Infos.Type));
            // The Phone column must refer to the dbo alias type rather than to its base system
            // type.
            Assert.Equal(model.Find("dbo", Owner, "Phone", Type), Refers(model, columns[2], ObjProperty.Infos.Type));
        }

        [Fact]
        public void LengthPrecisionScaleAndCollationArePresentOnlyWhereTheTypeHasThem()
        {
            var snapshot = Tables();
            var model = TestLoad.Load(snapshot);
            // Takes the property loader declarations for the snapshot's version and edition, plus
            // the model's holder context, because presence is judged per item type and per object.
            var set = SetGenerators.PropertyLoaderGenerator.Value.GetSet(snapshot.GetLoadDivisor());
            var context = ((ILoadModel<PropertyHolderContext>)model).HolderContext;
            var table = model.Find("dbo", Owner, "Customers", Object);

            // A null column name means the table itself. Otherwise the named child whose main type
            // is Column is used, so the xml collection named Notes can never be picked by mistake.
            PropertyPresence Presence(string column, Common.Interfaces.ObjectProperties.PropertyInfo property)
            {
                var item = column == null ? table : table.Children.Single(child => child.Index == column && (child.TypeIndex & TypeInfo.MainTypeMask) == Column);
                Common.Types.Properties.Common.ItemType<Common.ModelLoad.Declarations.PropertyLoaders.IProperty<Common.Interfaces.TwoPartDivisor<Common.Interfaces.IntervalDivisor<System.Version>, Common.Interfaces.ArrayDivisor<ServerEngineEditions>>, PropertyHolderContext, Snapshot.FieldIndexes, LoadModel.LoadContext>,
                    Common.ObjectProperties.Collection.Common.PropertyDeclarationCollection<Common.ModelLoad.Declarations.PropertyLoaders.IProperty<Common.Interfaces.TwoPartDivisor<Common.Interfaces.IntervalDivisor<System.Version>, Common.Interfaces.ArrayDivisor<ServerEngineEditions>>, PropertyHolderContext, Snapshot.FieldIndexes, LoadModel.LoadContext>, PropertyHolderContext>> itemType;
                // The declaration is looked up by the item's full type index, and the test fails
                // if no declaration exists for that index.
                Assert.True(set.TryGetItemType(item.TypeIndex, out itemType));
                return itemType.Properties.GetPresence(property, model.GetObject(item), context);
            }

            // The nvarchar column must have a length and a collation but no precision, while the
            // int column must have neither a length nor a collation.
            Assert.Equal(PropertyPresence.Present, Presence("Name", ObjProperty.Infos.Length));
            Assert.Equal(PropertyPresence.Present, Presence("Name", ObjProperty.Infos.Collation));
            Assert.Equal(PropertyPresence.NotPresent, Presence("Name", ObjProperty.Infos.Precision));
            Assert.Equal(PropertyPresence.NotPresent, Presence("Id", ObjProperty.Infos.Length));
            Assert.Equal(PropertyPresence.NotPresent, Presence("Id", ObjProperty.Infos.Collation));
            Assert.Equal(PropertyPresence.Present, Presence("Notes", ObjProperty.Infos.IsXMLDocument));
            // the table's xml column is a large value, not a text column
            Assert.Equal(PropertyPresence.Present, Presence(null, ObjProperty.Infos.LargeValueTypesOutOfRow));
            Assert.Equal(PropertyPresence.NotPresent, Presence(null, ObjProperty.Infos.TextInRowLimit));
        }

        [Fact]
        public void AliasTableAndXmlTypesAreTheTypesOfColumnsAndTypesRefertoBoundRulesAndDefaults()
        {
            // The two table types share system_type_id 243, and their type_table_id values 500 and
            // 501 match the parent_id of the column rows, so each column must land under its own
            // table type.
            var model = TestLoad.Load(TestLoad.Snapshot()
                .With("Schemas", Row("id", 1, "name", "dbo", "is_system", true), Row("id", 4, "name", "sys", "is_system", true))
                .With("SQLTypes", Row("id", 56, "parent_id", 4, "name", "int", "system_type_id", 56, "is_system", true, "length", 4),
                    Row("id", 259, "parent_id", 1, "name", "Lines", "system_type_id", 243, "is_system", false, "is_table_type", true, "type_table_id", 500),
                    Row("id", 260, "parent_id", 1, "name", "Ids", "system_type_id", 243, "is_system", false, "is_table_type", true, "type_table_id", 501))
                .With("Columns", Row("parent_id", 500, "id", 1, "name", "ProductId", "type", "S", "type_id", 56, "system_type_id", 56, "length", 4),
                    Row("parent_id", 501, "id", 1, "name", "Id", "type", "S", "type_id", 56, "system_type_id", 56, "length", 4)));

            var lines = model.Find("dbo", Owner, "Lines", Type);
            // The table type's exact type index is asserted.
            Assert.Equal(ObjType.Infos.Type.Index | 646, lines.TypeIndex);
            Assert.Equal("ProductId", lines.Children.Single().Index);
            Assert.Equal("Id", model.Find("dbo", Owner, "Ids", Type).Children.Single().Index);

            // The second half loads the standard Tables snapshot into a new model.
            model = TestLoad.Load(Tables());
            var phone = model.Find("dbo", Owner, "Phone", Type);
            // The alias type's exact type index is asserted, and it differs from the table type's.
            Assert.Equal(ObjType.Infos.Type.Index | 645, phone.TypeIndex);
            // Rule and default references are resolved from the type's rule_id and default_id
            // fields and must hit the rule and default objects in dbo.
            Assert.Equal(model.Find("dbo", Owner, "PhoneRule", Object), Refers(model, phone, ObjProperty.Infos.Rule));
            Assert.Equal(model.Find("dbo", Owner, "NoPhone", Object), Refers(model, phone, ObjProperty.Infos.Default));
            var notes = model.Find("dbo", Owner, "Customers", Object, "Notes", Column);
            // The Notes column must refer to the xml collection named Notes, a different item
            // found under the schema with the XmlSchemaCollection type.
            Assert.Equal(model.Find("dbo", Owner, "Notes", ObjType.Infos.XmlSchemaCollection.Index), Refers(model, notes, ObjProperty.Infos.XmlCollection));
        }

        [Theory]
        [InlineData(SnapshotLoadTypes.FullLoad)]
        [InlineData(SnapshotLoadTypes.GranularLoad)]
        public void RulesAndBoundDefaultsLoadByTheirRowTypeAndColumnsReferToThem(SnapshotLoadTypes loadType)
        {
            var model = TestLoad.Load(Tables(loadType: loadType));

            // Both rows come from one RulesAndDefaults script. Their type field alone decides
            // whether an item becomes a rule or a default, and the mask drops the extra bits
            // before comparing.
            Assert.Equal(ObjType.Infos.Rule.Index, model.Find("dbo", Owner, "PhoneRule", Object).TypeIndex & TypeInfo.MainTypeMask);
            Assert.Equal(ObjType.Infos.Default.Index, model.Find("dbo", Owner, "NoPhone", Object).TypeIndex & TypeInfo.MainTypeMask);
            var phone = model.Find("dbo", Owner, "Customers", Object, "Phone", Column);
            // The column's rule_id 300 must lead to the same rule that its alias type is bound to.
            Assert.Equal(model.Find("dbo", Owner, "PhoneRule", Object), Refers(model, phone, ObjProperty.Infos.Rule));
            Assert.Equal(model.Find("dbo", Owner, "Phone", Type), Refers(model, phone, ObjProperty.Infos.Type));
        }

        [Theory]
        [InlineData(SnapshotLoadTypes.FullLoad)]
        [InlineData(SnapshotLoadTypes.GranularLoad)]
        public void ColumnAndItsDriDefaultPointAtEachOtherAndChecksKeepTheirBodies(SnapshotLoadTypes loadType)
        {
            var model = TestLoad.Load(Tables(loadType: loadType));

            var name = model.Find("dbo", Owner, "Customers", Object, "Name", Column);
            var dfName = model.Find("dbo", Owner, "Customers", Object, "DF_Name", ObjType.Infos.DefaultDRI.Index);
            // The column names the DRI default through default_id 201, and the default points back
            // at the column, so both directions are checked.
            Assert.Equal(dfName, Refers(model, name, ObjProperty.Infos.Default));
            Assert.Equal(name, Refers(model, dfName, ObjProperty.Infos.ReferencedColumn));
            // The body must be kept exactly as in the row, outer parentheses included.
            Assert.Equal("(N'none')", Value(model, dfName, ObjProperty.Infos.Body));
            var check = model.Find("dbo", Owner, "Customers", Object, "CK_Name", ObjType.Infos.Check.Index);
            Assert.Equal("(len([Name])>(0))", Value(model, check, ObjProperty.Infos.Body));
            // The check row's is_disabled field comes through as IsDisabled.
            Assert.True(Value(model, check, ObjProperty.Infos.IsDisabled));
            // the check depends on the column its body names
            Assert.Contains(model.GetObject(check).Depends.Above, depend => depend.Target.Item == name);
        }

        [Fact]
        public void DriDefaultWithoutBodyIsDroppedAndTakenOffItsColumn()
        {
            // The test relies on this second With call leaving a DRIDefaults row for DF_Name whose
            // body is null. That row also has no "parent" field.
            var model = TestLoad.Load(Tables()
                .With("DRIDefaults", Row("id", 201, "parent_id", 100, "name", "DF_Name", "body", null, "is_system_named", false)));

            var table = model.Find("dbo", Owner, "Customers", Object);
            // A default without a body must not appear among the table's children at all.
            Assert.Null(table.Children.FindItem(new Common.Interfaces.Tree.Search.SearchLevel<string>("DF_Name", ObjType.Infos.DefaultDRI.Index)));
            Common.Interfaces.ObjectProperties.PropertyValues.IPropertyValue<Common.Interfaces.Tree.Search.SearchLevels> value;
            // TryGetNotNullProperty returning false means the column either has no Default value
            // or holds null for it.
            Assert.False(model.GetObject(model.Find("dbo", Owner, "Customers", Object, "Name", Column)).Properties.TryGetNotNullProperty(ObjProperty.Infos.Default, out value));
            // The dropped default must leave a message with this code.
            Assert.Contains(model.LoadMessages, message => message.Info.Code == "LoadObjectBodyFailed_ObjectBroken");
        }

        [Theory]
        [InlineData(SnapshotLoadTypes.FullLoad)]
        [InlineData(SnapshotLoadTypes.GranularLoad)]
        public void SynonymsAndSequencesLoadWithTheirBaseObjectsAndTypes(SnapshotLoadTypes loadType)
        {
            // Version 11 is passed explicitly. The second synonym names a server and a database,
            // which makes it a four-part reference.
            var model = TestLoad.Load(Tables("11.0.2100", loadType)
                .With("Synonyms", Row("id", 102, "parent_id", 1, "parent", "dbo", "name", "Clients", "schema_name", "dbo", "object_name", "Customers"),
                    Row("id", 103, "parent_id", 1, "parent", "dbo", "name", "Remote", "server_name", "ARCHIVE", "db_name", "History", "schema_name", "dbo", "object_name", "Orders"))
                .With("Sequences", Row("id", 104, "parent_id", 1, "parent", "dbo", "name", "Numbers", "type_id", 56, "type_owner", "sys", "type_name", "int", "system_type_id", 56,
                    "precision", 10, "scale", 0, "start_value", 1, "increment", 5, "minimum_value", 1, "maximum_value", 1000, "current_value", 1, "is_cycling", true, "is_cached", true, "cache_size", 20)));

            var clients = model.Find("dbo", Owner, "Clients", Object);
            // The local synonym's base object renders as a two-part path, and a dependency on the
            // Customers table is expected.
            Assert.Equal("[dbo].[Customers]", Value(model, clients, ObjProperty.Infos.BaseObjectSearchLevels).ToString());
            Assert.Contains(model.GetObject(clients).Depends.Above, depend => depend.Target.Item == model.Find("dbo", Owner, "Customers", Object));
            // The remote synonym keeps all four parts. No dependency is asserted for it.
            Assert.Equal("[ARCHIVE].[History].[dbo].[Orders]", Value(model, model.Find("dbo", Owner, "Remote", Object), ObjProperty.Infos.BaseObjectSearchLevels).ToString());
            var numbers = model.Find("dbo", Owner, "Numbers", Object);
            // The sequence's type reference must resolve to sys int just as a column's does.
            Assert.Equal(model.Find("sys", Owner, "int", Type), Refers(model, numbers, ObjProperty.Infos.Type));
            // The is_cycling and cache_size fields must come through as Cycle and CacheSize.
            Assert.True(Value(model, numbers, ObjProperty.Infos.Cycle));
            Assert.Equal(20, Value(model, numbers, ObjProperty.Infos.CacheSize));
        }
    }
}
