/*
 * Checks how the MSSQL model load turns CLR snapshot rows into tree items, properties, statuses
 * and dependencies. Each test starts from the Assemblies snapshot, adds rows for the objects under
 * test with With, loads it through TestLoad.Load and finds items by name and type index with the
 * Assembly and Object helpers. The shared snapshot has two assemblies. Tools has two files.
 * Helpers references Tools and also an id, 70000, that has no Assemblies row. This lets the tests
 * compare objects bound to a present assembly with objects bound to an absent one.
 */
using System.Linq;
using Quest.Schema.Common.Interfaces.Dependencies;
using Quest.Schema.Common.Interfaces.Model;
using Quest.Schema.Common.Interfaces.Snapshot;
using Quest.Schema.Common.Interfaces.Tree;
using Quest.Schema.Common.Interfaces.Tree.Search;
using Quest.Schema.Common.Interfaces.Types;
using Quest.Schema.MSSQL.Interfaces;
using Quest.Schema.MSSQL.Interfaces.Enums;
using Quest.Schema.MSSQL.Interfaces.ObjectProperties;
using Xunit;
using static Quest.Schema.MSSQL.ModelLoad.Tests.TestLoad;

namespace Quest.Schema.MSSQL.ModelLoad.Tests
{
    public class ClrTests
    {
        /// <summary>
        /// Type index of the owner level, read once so that Object can search under the dbo owner.
        /// </summary>
        private static readonly int Owner = ObjType.Infos.Owner.Index;

        /// <summary>The assemblies Tools (two files) and Helpers (which needs Tools and Legacy, not in the snapshot).</summary>
        private static SchemaSnapshot Assemblies(SnapshotLoadTypes loadType = SnapshotLoadTypes.FullLoad)
        {
            // Helpers carries no auth_principal columns, unlike Tools. Its second
            // AssemblyDependencies row names ref_id 70000 (reference Legacy), which the theory
            // expects to become a broken dependency under both load types.
            return TestLoad.Snapshot(loadType: loadType)
                .With("DatabasePrincipals", Row("id", 1, "name", "dbo", "type", "S", "is_system", false))
                .With("Schemas", Row("id", 1, "name", "dbo", "is_system", true))
                .With("Assemblies", Row("id", 65536, "name", "Tools", "is_system", false, "permission_set", 1, "auth_principal_id", 1, "auth_principal", "dbo"),
                    Row("id", 65537, "name", "Helpers", "is_system", false, "permission_set", 3))
                .With("AssemblyFiles", Row("parent_id", 65536, "id", 1, "name", "tools.dll"), Row("parent_id", 65536, "id", 2, "name", "tools.pdb"),
                    Row("parent_id", 65537, "id", 1, "name", "helpers.dll"))
                .With("AssemblyDependencies", Row("parent_id", 65537, "ref_id", 65536, "reference", "Tools"), Row("parent_id", 65537, "ref_id", 70000, "reference", "Legacy"));
        }

        private static ITreeItem<string> Assembly(ISingleModel model, string name)
        {
            // Assemblies are found by name and type index alone, with no owner level, unlike the
            // schema objects found by Object.
            return model.Find(name, ObjType.Infos.Assembly.Index);
        }

        private static ILoadModelObject Object(ISingleModel model, string name, TypeInfo type)
        {
            // Finds the item under the dbo owner and returns its load object, whose properties and
            // status the tests read. The TypeInfo picks the search index, so CLR functions and
            // procedures are searched as Object while the CLR type Point is searched as Type.
            return model.GetObject(model.Find("dbo", Owner, name, type.Index));
        }

        [Fact]
        public void AssembliesLoadWithTheirFilesAndPointAtTheirDll()
        {
            var model = Load(Assemblies());

            var tools = Assembly(model, "Tools");
            Assert.Equal(ObjType.Infos.Assembly.Index | 512, tools.TypeIndex);
            // The DLL is listed first, under the fixed tree name AssemblyFileDLL_TreeName rather
            // than its file name, while other files keep their own names. That is why First below
            // gives the DLL.
            Assert.Equal(new[] { PropertyConstants.AssemblyFileDLL_TreeName, "tools.pdb" }, tools.Children.Select(file => file.Index));
            var dll = tools.Children.First();
            Assert.Equal(ObjType.Infos.AssemblyFile.Index | 3, dll.TypeIndex);
            Assert.Equal("tools.dll", Value(model, dll, ObjProperty.Infos.Name));
            // DllFile holds a reference that model.Target resolves back to the same tree item as
            // that first child.
            Assert.Equal(dll, model.Target(Value(model, tools, ObjProperty.Infos.DllFile)));
        }

        [Theory]
        [InlineData(SnapshotLoadTypes.FullLoad)]
        [InlineData(SnapshotLoadTypes.GranularLoad)]
        public void AssemblyDependenciesReferToTheAssembliesTheyNeedAndAMissingOneIsBroken(SnapshotLoadTypes loadType)
        {
            var model = Load(Assemblies(loadType));

            // Only Requires dependencies are kept, so any other kind above Helpers does not change
            // the count. The order expected is Tools first, then Legacy, as in the snapshot rows.
            var depends = model.GetObject(Assembly(model, "Helpers")).Depends.Above.Where(depend => depend.Type.Type == DependencyTypes.Requires).ToList();
            Assert.Equal(2, depends.Count);
            Assert.Equal(Assembly(model, "Tools"), depends[0].Target.Item);
            // Even when broken, the dependency keeps its target's name as the last level of its
            // path.
            Assert.True(depends[1].Type.IsBroken);
            Assert.Equal("Legacy", depends[1].Target.Path.LastLevel.Index);
            // The same link is seen from the other side, in the Depends.Under of Tools.
            Assert.Contains(model.GetObject(Assembly(model, "Tools")).Depends.Under, depend => depend.Target.Item == Assembly(model, "Helpers"));
        }

        [Fact]
        public void ClrObjectsReferToTheirAssemblyAndWithoutItAreMarked()
        {
            // Lost and Orphan point at assembly_id 70000, which has no Assemblies row; the other
            // objects point at Tools or Helpers.
            var model = Load(Assemblies()
                .With("CLRTypes", Row("id", 257, "parent_id", 1, "name", "Point", "is_system", false, "assembly_id", 65536, "assembly_class", "Tools.Point"))
                .With("Aggregates", Row("id", 160, "parent_id", 1, "name", "Concat", "assembly_id", 65536), Row("id", 161, "parent_id", 1, "name", "Lost", "assembly_id", 70000))
                .With("CLRFunctions", Row("id", 120, "parent_id", 1, "name", "Distance", "type", "FS", "assembly_id", 65536, "assembly_class", "Tools.Geo", "assembly_method", "Distance"))
                .With("CLRProcedures", Row("id", 130, "parent_id", 1, "name", "Cleanup", "assembly_id", 65537, "assembly_method", "Run"),
                    Row("id", 131, "parent_id", 1, "name", "Orphan", "assembly_id", 70000, "assembly_method", "Run"))
                .With("CLRDDLTriggers", Row("id", 150, "name", "DdlAudit", "assembly_id", 65536, "assembly_method", "OnDdl")));

            var point = Object(model, "Point", ObjType.Infos.Type);
            Assert.Equal(ObjType.Infos.Type.Index | 581, point.TypeIndex);
            Assert.Equal(Assembly(model, "Tools"), model.Target(point.Properties.GetProperty(ObjProperty.Infos.Assembly).Value));
            var distance = Object(model, "Distance", ObjType.Infos.Object);
            Assert.Equal(ObjType.Infos.Function.Index | 69, distance.TypeIndex);
            Assert.Equal("Distance", distance.Properties.GetProperty(ObjProperty.Infos.Method).Value);
            Assert.Equal(TreeItemStatus.None, Object(model, "Cleanup", ObjType.Infos.Object).TreeItemStatus);
            // Bound to the same absent assembly, the procedure is expected to be only Suspect,
            // while the aggregate Lost is expected to be Unable and Missing.
            Assert.Equal(TreeItemStatus.Suspect, Object(model, "Orphan", ObjType.Infos.Object).TreeItemStatus);
            Assert.Equal(TreeItemStatus.None, Object(model, "Concat", ObjType.Infos.Object).TreeItemStatus);
            Assert.Equal(TreeItemStatus.Unable | TreeItemStatus.Missing, Object(model, "Lost", ObjType.Infos.Object).TreeItemStatus);
            // The DDL trigger row has no parent_id and hangs directly under the database item, so
            // it is found among the database's children.
            var trigger = model.Database().Children.FindItem(new SearchLevel<string>("DdlAudit", ObjType.Infos.DDLTrigger.Index));
            Assert.Equal(ObjType.Infos.DDLTrigger.Index | 64, trigger.TypeIndex);
        }

        [Fact]
        public void ClrModulesExecutingAsOwnerHaveNoExecutePrincipal()
        {
            // Every CLR module kind sets execute_principal_id to -2. The DML trigger attaches to
            // table T through parent_id 100, which is why the table row is added.
            var model = Load(Assemblies()
                .With("Tables", Row("id", 100, "parent_id", 1, "name", "T"))
                .With("CLRFunctions", Row("id", 120, "parent_id", 1, "name", "F", "type", "FS", "assembly_id", 65536, "assembly_method", "F", "execute_principal_id", -2))
                .With("CLRProcedures", Row("id", 130, "parent_id", 1, "name", "P", "assembly_id", 65536, "assembly_method", "P", "execute_principal_id", -2))
                .With("CLRDMLTriggers", Row("id", 140, "parent_id", 100, "name", "TR", "assembly_id", 65536, "assembly_method", "TR", "execute_principal_id", -2))
                .With("CLRDDLTriggers", Row("id", 150, "name", "DdlAudit", "assembly_id", 65536, "assembly_method", "OnDdl", "execute_principal_id", -2)));

            var table = model.Find("dbo", Owner, "T", ObjType.Infos.Object.Index);
            foreach (var module in new[] { Object(model, "F", ObjType.Infos.Object), Object(model, "P", ObjType.Infos.Object),
                model.GetObject(Child(table, "TR", ObjType.Infos.DMLTrigger.Index)), model.GetObject(Child(model.Database(), "DdlAudit", ObjType.Infos.DDLTrigger.Index)) })
            {
                // For -2 the type is SelfPrincipal, and GetProperty must return null: no
                // ExecutePrincipal property is set at all.
                Assert.Equal(ExecutePrincipalTypes.SelfPrincipal, module.Properties.GetProperty(ObjProperty.Infos.ExecutePrincipalType).Value);
                Assert.Null(module.Properties.GetProperty(ObjProperty.Infos.ExecutePrincipal));
            }
        }
    }
}
