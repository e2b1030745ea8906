/*
 * Checks how permissions and extended properties from the snapshot are attached to the securables
 * of the loaded tree. Under each securable, a holder item is created for each grantee, and the
 * action items sit beneath it. Actions renders those as "name:subtype" so that a test can compare
 * both the action and its state in one string. Securables supplies the principals, schema, table,
 * index and procedure that the rows point at. Permission builds the rows with clerk or dbo as
 * grantee and dbo as grantor. Other tests cover the SQL Server 2000 column bitmap, a grantee that
 * is not loaded, and the ignore options.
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
using LoadOptions = Quest.Schema.MSSQL.Interfaces.Options.Model.Load;

namespace Quest.Schema.MSSQL.ModelLoad.Tests
{
    public class PermissionTests
    {
        /// <summary>
        /// Holder is the type index of the item placed under a securable for each grantee.
        /// </summary>
        private static readonly int Holder = ObjType.Id.PermissionCase;

        /// <summary>The users dbo and clerk, the dbo schema, the table Orders (Id, Quantity) with its key index and the procedure Add (@n).</summary>
        private static SchemaSnapshot Securables(string version = "10.50.1600", SnapshotLoadTypes loadType = SnapshotLoadTypes.FullLoad)
        {
            // clerk's id 5 is the holder_id that Permission writes. Index PK (id 1 on table 100)
            // and parameter @n (id 1 of procedure 130) are the targets of the extended property
            // rows.
            return TestLoad.Snapshot(version, loadType: loadType)
                .With("DatabasePrincipals", Row("id", 1, "name", "dbo", "type", "S", "is_system", false), Row("id", 5, "name", "clerk", "type", "S", "is_system", false))
                .With("Schemas", Row("id", 1, "name", "dbo", "is_system", true))
                .With("SQLTypes", Row("id", 56, "parent_id", 1, "parent", "dbo", "name", "int", "system_type_id", 56, "is_system", true, "length", 4))
                .With("Tables", Row("id", 100, "parent_id", 1, "parent", "dbo", "name", "Orders"))
                .With("Columns", Row("parent_id", 100, "id", 1, "name", "Id", "type", "S", "type_id", 56, "system_type_id", 56, "length", 4),
                    Row("parent_id", 100, "id", 2, "name", "Quantity", "type", "S", "type_id", 56, "system_type_id", 56, "length", 4))
                .With("IndexesScript", Row("parent_id", 100, "id", 1, "name", "PK", "type", "PK", "is_clustered", true))
                .With("SQLProcedures", Row("id", 130, "parent_id", 1, "parent", "dbo", "name", "Add", "type", "P"))
                .With("Parameters", Row("parent_id", 130, "minor_id", 0, "id", 1, "name", "@n", "type", "S", "type_id", 56, "system_type_id", 56, "length", 4));
        }

        private static object[] Permission(int objClass, int parentId, int minorId, string action, string state, string holder = "clerk")
        {
            // holder_id is derived from the name: "clerk" gives 5, and any other name gives 1,
            // which is dbo. The grantor is always dbo.
            return Row("obj_class", objClass, "parent_id", parentId, "minor_id", minorId, "holder_id", holder == "clerk" ? 5 : 1, "holder", holder,
                "action", action, "state", state, "grantor_id", 1, "grantor", "dbo");
        }

        private static ITreeItem<string> Orders(ISingleModel model)
        {
            return model.Find("dbo", ObjType.Infos.Owner.Index, "Orders", ObjType.Infos.Object.Index);
        }

        private static string[] Actions(ISingleModel model, ITreeItem<string> securable, string holder = "clerk")
        {
            var item = Child(securable, holder, Holder);
            // Returns an empty array when the grantee has no holder under the securable. Masking
            // off the main type leaves the bits set by the permission's state.
            return item == null ? new string[0] : item.Children.Select(action => action.Index + ":" + (action.TypeIndex & ~TypeInfo.MainTypeMask)).ToArray();
        }

        /// <summary>A permission on an object that is not loaded is left out.</summary>
        [Theory]
        [InlineData(SnapshotLoadTypes.FullLoad)]
        [InlineData(SnapshotLoadTypes.GranularLoad)]
        public void PermissionsLoadUnderAHolderPerGranteeOfTheirSecurable(SnapshotLoadTypes loadType)
        {
            // The assertions give this mapping from class to target: class 0 goes to the database,
            // 1 to an object by parent_id, 10001 with minor_id 2 to column Quantity, 3 to schema
            // dbo and 4 to principal dbo. The states read back as G→3, W→5, D→6 and R→9. The last
            // row targets object 999, which does not exist.
            var model = Load(Securables(loadType: loadType)
                .With("Permissions", Permission(0, 0, 0, "CL", "G"), Permission(0, 0, 0, "SUQN", "G"), Permission(1, 100, 0, "SL", "G"), Permission(1, 100, 0, "IN", "W"),
                    Permission(1, 100, 0, "DL", "D", "dbo"), Permission(10001, 100, 2, "UP", "G"), Permission(1, 130, 0, "EX", "R"), Permission(3, 1, 0, "SL", "G"),
                    Permission(4, 1, 0, "IM", "G"), Permission(1, 999, 0, "SL", "G")));

            // Actions under one holder keep row order, and codes such as CL and SUQN are expanded
            // to action names.
            Assert.Equal(new[] { "Control:3", "SubscribeQueryNotifications:3" }, Actions(model, model.Database()));
            Assert.Equal(new[] { "Impersonate:3" }, Actions(model, Child(model.Database(), "dbo", ObjType.Infos.DatabasePrincipal.Index)));
            var orders = Orders(model);
            Assert.Equal(new[] { "Select:3", "Insert:5" }, Actions(model, orders));
            // The DL row with dbo as grantee makes a second holder under Orders, separate from
            // clerk's.
            Assert.Equal(new[] { "Delete:6" }, Actions(model, orders, "dbo"));
            Assert.Equal(new[] { "Update:3" }, Actions(model, Child(orders, "Quantity", ObjType.Infos.Column.Index)));
            Assert.Equal(new[] { "Execute:9" }, Actions(model, model.Find("dbo", ObjType.Infos.Owner.Index, "Add", ObjType.Infos.Object.Index)));
            Assert.Equal(new[] { "Select:3" }, Actions(model, Child(model.Database(), "dbo", ObjType.Infos.Schema.Index)));
            var select = Child(Child(orders, "clerk", Holder), "Select", ObjType.Infos.PermissionAction.Index);
            Assert.Equal(PermissionTypes.Select, Value(model, select, ObjProperty.Infos.Permission));
            // The grantor is a reference that prints with server and database prefixes, as
            // [SRV].[DB].[dbo].
            Assert.Equal("[SRV].[DB].[dbo]", Value(model, select, ObjProperty.Infos.Grantor).ToString());
        }

        [Theory]
        [InlineData(SnapshotLoadTypes.FullLoad)]
        [InlineData(SnapshotLoadTypes.GranularLoad)]
        public void SqlServer2000ColumnPermissionsComeFromTheColumnsBitmap(SnapshotLoadTypes loadType)
        {
            // Each 2000 row carries a columns_array bitmap. The assertions expect the UP row to
            // land on both columns and not on the table, while the SL and IN rows stay at table
            // level.
            var model = Load(Securables("8.0.2039", loadType)
                .With("Permissions", Permission(1, 100, 0, "UP", "G").Concat(Row("columns_array", new byte[] { 0x06 })).ToArray(),
                    Permission(1, 100, 0, "SL", "G").Concat(Row("columns_array", new byte[] { 0x01 })).ToArray(),
                    Permission(1, 100, 0, "IN", "G").Concat(Row("columns_array", new byte[] { 0x01 })).ToArray()));

            var orders = Orders(model);
            Assert.Equal(new[] { "Select:3", "Insert:3" }, Actions(model, orders));
            Assert.Equal(new[] { "Update:3" }, Actions(model, Child(orders, "Id", ObjType.Infos.Column.Index)));
            Assert.Equal(new[] { "Update:3" }, Actions(model, Child(orders, "Quantity", ObjType.Infos.Column.Index)));
        }

        [Fact]
        public void SqlServer2000PermissionsOfAGranteeThatIsNotLoadedAreLeftOut()
        {
            // The first row has holder_id 0 and no holder name, so no loaded principal matches it.
            // Only clerk's IN row is expected to produce a holder.
            var model = Load(Securables("8.0.2039")
                .With("Permissions", Row("obj_class", 1, "parent_id", 100, "minor_id", 0, "holder_id", 0, "action", "SL", "state", "G", "grantor_id", 1),
                    Permission(1, 100, 0, "IN", "G")));

            // Children are expected to list columns first, then indexes, then holders, with a
            // single holder for clerk.
            Assert.Equal(new[] { "Id", "Quantity", "PK", "clerk" }, Orders(model).Children.Select(item => item.Index));
        }

        [Fact]
        public void ExtendedPropertiesLoadUnderTheObjectOfTheirClassAndAMissingObjectGivesAMessage()
        {
            // Rows are matched by class: 0 goes to the database, 1 to an object, 10001 with
            // minor_id 2 to column Quantity, 2 to parameter id 1 of procedure 130, and 7 to index
            // id 1 of table 100. The last two rows point at object 999 and at index 384001, which
            // do not exist.
            var model = Load(Securables()
                .With("ExtendedProperties", Row("obj_class", 0, "parent_id", 0, "minor_id", 0, "name", "Owner", "value", "Sales"),
                    Row("obj_class", 1, "parent_id", 100, "minor_id", 0, "name", "MS_Description", "value", "Orders"),
                    Row("obj_class", 10001, "parent_id", 100, "minor_id", 2, "name", "MS_Description", "value", "Units"),
                    Row("obj_class", 2, "parent_id", 130, "minor_id", 1, "name", "MS_Description", "value", "Count"),
                    Row("obj_class", 7, "parent_id", 100, "minor_id", 1, "name", "Purpose", "value", true),
                    Row("obj_class", 1, "parent_id", 999, "minor_id", 0, "name", "Lost", "value", "x"),
                    Row("obj_class", 7, "parent_id", 100, "minor_id", 384001, "name", "Hypothetical", "value", "x")));

            var property = ObjType.Infos.ExtendedProperty.Index;
            Assert.Equal("N'Sales'", Value(model, Child(model.Database(), "Owner", property), ObjProperty.Infos.Value));
            var orders = Orders(model);
            Assert.NotNull(Child(orders, "MS_Description", property));
            Assert.NotNull(Child(Child(orders, "Quantity", ObjType.Infos.Column.Index), "MS_Description", property));
            Assert.Equal("1", Value(model, Child(Child(orders, "PK", ObjType.Infos.Index.Index), "Purpose", property), ObjProperty.Infos.Value));
            Assert.NotNull(Child(Child(model.Find("dbo", ObjType.Infos.Owner.Index, "Add", ObjType.Infos.Object.Index), "@n", ObjType.Infos.Parameter.Index), "MS_Description", property));
            // Exactly one message with the LoadExtendedPropertyFailed code is expected from these
            // rows.
            Assert.Single(model.LoadMessages, message => message.Info.Code == "LoadExtendedPropertyFailed");
        }

        [Fact]
        public void TheIgnoreOptionsLeavePermissionsAndExtendedPropertiesOut()
        {
            var snapshot = Securables()
                .With("Permissions", Permission(1, 100, 0, "SL", "G"))
                .With("ExtendedProperties", Row("obj_class", 1, "parent_id", 100, "minor_id", 0, "name", "MS_Description", "value", "Orders"));
            var options = new OptionsStorage();
            options.Set(LoadOptions.IgnorePermissions, true);
            options.Set(LoadOptions.IgnoreExtendedProperties, true);

            // With both ignore options set, Orders keeps only its columns and index.
            var model = Load(snapshot, options);
            Assert.Equal(new[] { "Id", "Quantity", "PK" }, Orders(model).Children.Select(item => item.Index));
            // The same snapshot without options shows the extended property and the clerk holder
            // after the index. This confirms that the options alone cause them to be left out.
            Assert.Equal(new[] { "Id", "Quantity", "PK", "MS_Description", "clerk" }, Orders(Load(snapshot)).Children.Select(item => item.Index));
        }
    }
}
