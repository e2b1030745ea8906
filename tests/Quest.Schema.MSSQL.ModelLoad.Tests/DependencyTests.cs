/*
 * Checks which dependencies the MSSQL model load records, and how the LoadDependType option
 * narrows them. Load builds one snapshot of principals, schemas, tables, synonyms, a view,
 * procedures with bodies, columns, a check, a key, a foreign key and a permission, then loads it
 * with the chosen option. The theories compare the results across option values. Targets renders
 * each dependency above an item as its path and numeric flags, and Depends uses the dependency's
 * own text, so every assertion compares plain strings. The partition test builds its own snapshot
 * and loads it with default options.
 */
using System.Linq;
using Quest.Schema.Common.Interfaces.Model;
using Quest.Schema.Common.Interfaces.Options;
using Quest.Schema.Common.Interfaces.Snapshot;
using Quest.Schema.Common.Interfaces.Tree;
using Quest.Schema.Common.Interfaces.Tree.Search;
using Quest.Schema.MSSQL.Interfaces;
using Quest.Schema.MSSQL.Interfaces.Dependencies;
using Xunit;
using static Quest.Schema.MSSQL.ModelLoad.Tests.TestLoad;
using LoadOptions = Quest.Schema.MSSQL.Interfaces.Options.Model.Load;

namespace Quest.Schema.MSSQL.ModelLoad.Tests
{
    public class DependencyTests
    {
        /// <summary>
        /// Type indexes of the owner and object levels, which Find uses to reach schema objects.
        /// </summary>
        private static readonly int Owner = ObjType.Infos.Owner.Index;
        private static readonly int Object = ObjType.Infos.Object.Index;

        private static object[] Body(int id, string body, bool schemabound = false)
        {
            // An ObjectBodies row for the whole object (minor_id 0). schemabound is passed through
            // so that the view can be loaded as schema-bound.
            return Row("parent_id", id, "minor_id", 0, "body", body, "schemabound", schemabound);
        }

        /// <summary>dbo.Orders (a check on Quantity, a foreign key to sales.Customers), a schema-bound view sales.Both over
        /// both tables, dbo.Report reading the view and Orders (unqualified), dbo.Again calling itself, a synonym, and
        /// sales.Near naming Customers by a one-part name, the user clerk whose default schema is sales and who has SELECT on Orders.</summary>
        private static ISingleModel Load(DependLoadTypes dependType)
        {
            // A fresh storage on each call, so LoadDependType is the only option that differs
            // between theory cases.
            var options = new OptionsStorage();
            options.Set(LoadOptions.LoadDependType, dependType);
            // Both tables get the same Id and Quantity columns of type id 56, so the foreign key's
            // referenced column and the check's column exist on either side.
            int[] tables = { 100, 101 };
            // The synonym Near has no schema_name, so its one-part target must resolve in the
            // synonym's own schema, sales. Report names Orders without a schema, and Again calls
            // itself.
            return TestLoad.Load(TestLoad.Snapshot()
                .With("DatabasePrincipals", Row("id", 1, "name", "dbo", "type", "S", "is_system", false),
                    Row("id", 5, "name", "clerk", "type", "S", "is_system", false, "default_schema", "sales"))
                .With("Schemas", Row("id", 1, "name", "dbo", "is_system", true), Row("id", 4, "name", "sys", "is_system", true), Row("id", 5, "name", "sales", "is_system", false))
                .With("SQLTypes", Row("id", 56, "parent_id", 4, "name", "int", "system_type_id", 56, "is_system", true, "length", 4))
                .With("Tables", Row("id", 100, "parent_id", 1, "name", "Orders"), Row("id", 101, "parent_id", 5, "name", "Customers"))
                .With("Synonyms", Row("id", 102, "parent_id", 5, "name", "AllOrders", "schema_name", "dbo", "object_name", "Orders"),
                    Row("id", 103, "parent_id", 5, "name", "Near", "object_name", "Customers"))
                .With("Views", Row("id", 110, "parent_id", 5, "name", "Both"))
                .With("SQLProcedures", Row("id", 130, "parent_id", 1, "name", "Report", "type", "P"), Row("id", 131, "parent_id", 1, "name", "Again", "type", "P"))
                .With("ObjectBodies", Body(110, "CREATE VIEW sales.Both WITH SCHEMABINDING AS SELECT c.Id FROM sales.Customers c JOIN dbo.Orders o ON o.Id = c.Id", true),
                    Body(130, "CREATE PROCEDURE dbo.Report AS SELECT * FROM sales.Both; SELECT COUNT(*) FROM Orders"),
                    Body(131, "CREATE PROCEDURE dbo.Again @n int AS IF @n > 0 EXEC dbo.Again @n - 1"))
                .With("Columns", tables.SelectMany(id => new[] { Row("parent_id", id, "id", 1, "name", "Id", "type", "S", "type_id", 56, "system_type_id", 56, "length", 4),
                    Row("parent_id", id, "id", 2, "name", "Quantity", "type", "S", "type_id", 56, "system_type_id", 56, "length", 4) }).ToArray())
                .With("Checks", Row("id", 200, "parent_id", 100, "name", "CK", "body", "([Quantity]>(0))"))
                .With("IndexesScript", Row("parent_id", 101, "id", 1, "name", "PK", "type", "PK", "is_clustered", true))
                .With("ForeignKeys", Row("parent_id", 100, "id", 210, "name", "FK", "ref_object_id", 101, "ref_index_id", 1))
                .With("ForeignKeysColumns", Row("parent_id", 210, "id", 1, "ref_object_id", 101, "ref_id", 1))
                .With("Permissions", Row("obj_class", 1, "parent_id", 100, "minor_id", 0, "holder_id", 5, "action", "SL", "state", "G")), options);
        }

        private static ITreeItem<string> Find(ISingleModel model, string schema, string name)
        {
            // Reaches only objects directly under a schema owner; keys, checks and permission
            // holders are then searched in that object's children.
            return model.Find(schema, Owner, name, Object);
        }

        /// <summary>The items the item depends on, with the flags of each dependency.</summary>
        private static string[] Targets(ISingleModel model, ITreeItem<string> item)
        {
            // Gives strings such as "[SRV].[DB].[sales] 3": the bracketed path from server and
            // database down to the target, then the flags as a number.
            return model.GetObject(item).Depends.Above.Select(depend => depend.Target.Path + " " + depend.Type.Flags).ToArray();
        }

        private static string[] Depends(ISingleModel model, ITreeItem<string> item)
        {
            // Each string holds the target path, then a name and a number in parentheses, which is
            // the form the partition test compares.
            return model.GetObject(item).Depends.Above.Select(depend => depend.ToString()).ToArray();
        }

        [Theory]
        [InlineData(DependLoadTypes.NoLimitation)]
        [InlineData(DependLoadTypes.WithoutSystem)]
        public void ReferencesBecomeDependenciesAndWithoutSystemLeavesSystemTargetsOut(DependLoadTypes dependType)
        {
            var model = Load(dependType);

            var clerk = model.Database().Children.FindItem(new SearchLevel<string>("clerk", ObjType.Infos.DatabasePrincipal.Index));
            // The clerk principal depends on sales, its default_schema.
            Assert.Contains("[SRV].[DB].[sales] 3", Targets(model, clerk));
            var foreignKey = Find(model, "dbo", "Orders").Children.FindItem(new SearchLevel<string>("FK", ObjType.Infos.ForeignKey.Index));
            Assert.Contains("[SRV].[DB].[sales].[Customers] 3", Targets(model, foreignKey));
            Assert.Contains("[SRV].[DB].[sales].[Customers].[Id] 3", Targets(model, foreignKey));
            Assert.Contains("[SRV].[DB].[dbo].[Orders] 5", Targets(model, Find(model, "sales", "AllOrders")));
            // Permission holders sit under the object they grant on, and are searched with the
            // permission case index instead of a type info index.
            var holder = Find(model, "dbo", "Orders").Children.FindItem(new SearchLevel<string>("clerk", ObjType.Id.PermissionCase));
            Assert.Contains("[SRV].[DB].[clerk] 69", Targets(model, holder));
            // The int type lives in schema sys. Orders' dependency on it is expected only under
            // NoLimitation, while every other target above must appear with both options.
            Assert.Equal(dependType == DependLoadTypes.NoLimitation, Targets(model, Find(model, "dbo", "Orders")).Contains("[SRV].[DB].[sys].[int] 3"));
        }

        [Fact]
        public void ARelativeNameResolvesInTheSchemaOfItsObject()
        {
            var model = Load(DependLoadTypes.NoLimitation);

            // The one-part name Customers resolves in sales, the synonym's own schema, not in dbo.
            // It is the only dependency, and its flags differ from those of the two-part AllOrders
            // synonym.
            Assert.Equal(new[] { "[SRV].[DB].[sales].[Customers] 2053" }, Targets(model, Find(model, "sales", "Near")));
        }

        /// <summary>A partition scheme on its file groups, an index on its key, partition column and included column, a DRI
        /// default on its column and an owner on its schema: properties the loaders set themselves.</summary>
        [Fact]
        public void PropertiesTheLoadersSetThemselvesMakeTheirDependencies()
        {
            // The scheme lists ARCHIVE before PRIMARY in its file group rows, and the assertion on
            // ps below expects the same order, after the partition function.
            var model = TestLoad.Load(TestLoad.Snapshot()
                .With("Schemas", Row("id", 1, "name", "dbo", "is_system", true), Row("id", 4, "name", "sys", "is_system", true))
                .With("SQLTypes", Row("id", 56, "parent_id", 4, "name", "int", "system_type_id", 56, "is_system", true, "length", 4))
                .With("Filegroups", Row("id", 1, "name", "PRIMARY", "type", "FG", "is_default", true), Row("id", 2, "name", "ARCHIVE", "type", "FG"))
                .With("PartitionFunctions", Row("id", 65536, "name", "pf", "type", "R ", "side_boundary", false))
                .With("PartitionParameters", Row("parent_id", 65536, "id", 1, "name", "1", "type_id", 56, "length", 4))
                .With("PartitionSchemes", Row("id", 65601, "name", "ps", "function_id", 65536, "function", "pf"))
                .With("PartitionSchemesFileGroups", Row("parent_id", 65601, "filegroup_id", 2, "filegroup", "ARCHIVE", "filegroup_type", "FG"),
                    Row("parent_id", 65601, "filegroup_id", 1, "filegroup", "PRIMARY", "filegroup_type", "FG"))
                .With("Tables", Row("id", 100, "parent_id", 1, "name", "T"))
                .With("DRIDefaults", Row("id", 201, "parent_id", 100, "name", "DF_Qty", "body", "((0))", "is_system_named", false))
                .With("Columns", Row("parent_id", 100, "id", 1, "name", "Id", "type", "S", "type_id", 56, "system_type_id", 56, "length", 4),
                    Row("parent_id", 100, "id", 2, "name", "Qty", "type", "S", "type_id", 56, "system_type_id", 56, "length", 4, "default_id", 201))
                .With("IndexesScript", Row("parent_id", 100, "id", 1, "name", "PK_T", "type", "PK", "is_clustered", true, "data_space_id", 65601),
                    Row("parent_id", 100, "id", 2, "name", "IX_T", "type", "I", "is_clustered", false, "data_space_id", 1))
                .With("IndexedColumns", Row("parent_id", 100, "minor_id", 1, "id", 1, "partition_ordinal", 1),
                    Row("parent_id", 100, "minor_id", 2, "id", 2, "partition_ordinal", 0), Row("parent_id", 100, "minor_id", 2, "id", 1, "is_included_column", true, "partition_ordinal", 0))
                .With("Keys", Row("parent_id", 100, "id", 200, "name", "PK_T", "type", "PK", "index_id", 1, "is_system_named", false)));
            var table = model.Find("dbo", Owner, "T", Object);

            Assert.Equal(new[] { "[SRV].[DB].[pf] Function (3)", "[SRV].[DB].[ARCHIVE] FileGroups (3)", "[SRV].[DB].[PRIMARY] FileGroups (3)" },
                Depends(model, Child(model.Database(), "ps", ObjType.Infos.PartitionScheme.Index)));
            // PK_T is placed on scheme ps and partitioned on Id (partition_ordinal 1). It also
            // depends on PK_T, the Keys row whose index_id is 1.
            var primaryKey = Depends(model, Child(table, "PK_T", ObjType.Infos.Index.Index));
            Assert.Contains("[SRV].[DB].[dbo].[T].[PK_T] DependedKey (69)", primaryKey);
            Assert.Contains("[SRV].[DB].[dbo].[T].[Id] PartitionColumn (3)", primaryKey);
            // Id is IX_T's included column, taken from the IndexedColumns row with
            // is_included_column set.
            Assert.Contains("[SRV].[DB].[dbo].[T].[Id] IncludedColumns (3)", Depends(model, Child(table, "IX_T", ObjType.Infos.Index.Index)));
            // Qty names this default through default_id 201, and the default depends back on that
            // column.
            Assert.Contains("[SRV].[DB].[dbo].[T].[Qty] ReferencedColumn (69)", Depends(model, Child(table, "DF_Qty", ObjType.Infos.DefaultDRI.Index)));
            // Assert.Equal checks that the dbo owner depends on the schema dbo and on nothing
            // else.
            Assert.Equal(new[] { "[SRV].[DB].[dbo] OwnerHolder (67)" }, Depends(model, Child(model.Database(), "dbo", Owner)));
        }

        [Theory]
        [InlineData(DependLoadTypes.NoLimitation)]
        [InlineData(DependLoadTypes.WithoutParseBodies)]
        public void BodiesDependOnTheObjectsTheyNameUnlessBodiesAreNotParsed(DependLoadTypes dependType)
        {
            var model = Load(dependType);
            // Only NoLimitation parses bodies. Under WithoutParseBodies every body-derived
            // expectation becomes false or an empty list, even though the same snapshot is loaded.
            var parsed = dependType == DependLoadTypes.NoLimitation;

            // a schema-bound view carries the schema-binding flags, on tables in two schemas
            var view = Targets(model, Find(model, "sales", "Both"));
            // The true case needs both tables. The false case also holds if only one of the two is
            // absent.
            Assert.Equal(parsed, view.Contains("[SRV].[DB].[sales].[Customers] 1035") && view.Contains("[SRV].[DB].[dbo].[Orders] 1035"));
            // an unqualified name is in dbo; a procedure naming itself does not depend on itself
            Assert.Equal(parsed ? new[] { "[SRV].[DB].[sales].[Both] 13", "[SRV].[DB].[dbo].[Orders] 13" } : new string[0], Targets(model, Find(model, "dbo", "Report")));
            // Empty under both options, since the body's only reference is to the procedure
            // itself.
            Assert.Empty(Targets(model, Find(model, "dbo", "Again")));
            // a check's one-part name is its table's column
            var check = Find(model, "dbo", "Orders").Children.FindItem(new SearchLevel<string>("CK", ObjType.Infos.Check.Index));
            // Only the column is expected, not the table Orders that owns the check.
            Assert.Equal(parsed ? new[] { "[SRV].[DB].[dbo].[Orders].[Quantity] 11" } : new string[0], Targets(model, check));
        }
    }
}
