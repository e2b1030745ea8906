/*
 * Checks that the MSSQL model loader turns snapshot rows for views, procedures, numbered
 * procedures, functions, triggers, parameters and SQL Server 2000 body rows into tree items with
 * the expected type indexes and properties. Each test starts from Base and adds row tables with
 * With. It loads the snapshot through Load, finds items with Find or Child, and reads properties
 * with Value. Body and Parameter fix the columns shared by ObjectBodies and Parameters rows, so
 * each test only states what differs. Versions starting with "8." take the SQL Server 2000 path,
 * where bodies and numbered procedures arrive in a different row shape.
 */
using System.Linq;
using Quest.Schema.Common.Interfaces.Model;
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
    public class ModuleTests
    {
        /// <summary>
        /// Owner and Object are the type indexes of the two levels in a schema-qualified path: dbo
        /// as owner, then the object under it.
        /// </summary>
        private static readonly int Owner = ObjType.Infos.Owner.Index;
        private static readonly int Object = ObjType.Infos.Object.Index;

        /// <summary>The dbo schema and user, the int type and the Orders table (Id, Quantity).</summary>
        private static SchemaSnapshot Base(string version = "10.50.1600", SnapshotLoadTypes loadType = SnapshotLoadTypes.FullLoad)
        {
            // Principal 5 (auditor) is the one the execute-as test resolves by id. Table 100 with
            // column ids 1 and 2 is the parent that the trigger, default, check and
            // computed-column rows refer to.
            return TestLoad.Snapshot(version, loadType: loadType)
                .With("DatabasePrincipals", Row("id", 1, "name", "dbo", "type", "S", "is_system", false), Row("id", 5, "name", "auditor", "type", "S", "is_system", false))
                .With("Schemas", Row("id", 1, "name", "dbo", "is_system", true))
                .With("SQLTypes", Row("id", 56, "parent_id", 1, "parent", "dbo", "name", "int", "system_type_id", 56, "is_system", true, "length", 4))
                .With("Tables", Row("id", 100, "parent_id", 1, "parent", "dbo", "name", "Orders"))
                .With("Columns", Row("parent_id", 100, "id", 1, "name", "Id", "type", "S", "type_id", 56, "system_type_id", 56, "length", 4),
                    Row("parent_id", 100, "id", 2, "name", "Quantity", "type", "S", "type_id", 56, "system_type_id", 56, "length", 4));
        }

        /// <summary>
        /// Sets minor_id 0 and turns ansi_nulls and quoted_identifier on. "encrypted" is derived
        /// from the body, so passing a null body yields a row marked as encrypted. Columns in more
        /// are appended after the fixed ones; for example, "schemabound", true adds that flag to
        /// the row.
        /// </summary>
        private static object[] Body(int id, string body, params object[] more)
        {
            return Row("parent_id", id, "minor_id", 0, "body", body, "ansi_nulls", true, "quoted_identifier", true, "encrypted", body == null).Concat(more).ToArray();
        }

        /// <summary>
        /// Every parameter is an int (type 56, length 4). type defaults to "S", and the tests pass
        /// "O" for an output parameter. minor names the numbered procedure the parameter belongs
        /// to; it is 0 for the main procedure.
        /// </summary>
        private static object[] Parameter(int parent, int id, string name, string type = "S", int minor = 0)
        {
            return Row("parent_id", parent, "minor_id", minor, "id", id, "name", name, "type", type, "type_id", 56, "system_type_id", 56, "length", 4);
        }

        /// <summary>
        /// When type is null, it falls back to Object, which covers tables, views, procedures and
        /// functions alike.
        /// </summary>
        private static ITreeItem<string> Find(ISingleModel model, string name, TypeInfo type = null)
        {
            return model.Find("dbo", Owner, name, (type ?? ObjType.Infos.Object).Index);
        }

        [Theory]
        [InlineData("8.0.2039")]
        [InlineData("10.50.1600")]
        public void ViewsLoadWithTheirBodiesAndSettingsAndAMissingBodyMeansEncrypted(string version)
        {
            // View 111 gets a null body, so its row says encrypted. View 110 adds schemabound
            // through the extra columns of Body.
            var model = Load(Base(version)
                .With("Views", Row("id", 110, "parent_id", 1, "name", "Big"), Row("id", 111, "parent_id", 1, "name", "Secret"))
                .With("ObjectBodies", Body(110, "CREATE VIEW Big WITH SCHEMABINDING AS SELECT Id FROM dbo.Orders", "schemabound", true), Body(111, null)));

            var big = Find(model, "Big");
            // The loaded body is expected to carry the schema-qualified, bracketed name
            // [dbo].[Big] in place of the bare name written in the row.
            Assert.Equal("CREATE VIEW [dbo].[Big] WITH SCHEMABINDING AS SELECT Id FROM dbo.Orders", Value(model, big, ObjProperty.Infos.Body));
            Assert.True(Value(model, big, ObjProperty.Infos.Schemabound));
            Assert.False(Value(model, big, ObjProperty.Infos.Encrypted));
            // The view's upward dependencies are expected to include the Orders table that its
            // body selects from.
            Assert.Contains(model.GetObject(big).Depends.Above, depend => depend.Target.Item == Find(model, "Orders"));
            Assert.True(Value(model, Find(model, "Secret"), ObjProperty.Infos.Encrypted));
            // An encrypted view keeps no body at all rather than an empty one.
            Assert.Null(Value(model, Find(model, "Secret"), ObjProperty.Infos.Body));
        }

        [Theory]
        [InlineData("8.0.2039")]
        [InlineData("10.50.1600")]
        public void ProceduresAndNumberedProceduresLoadWithTheirBodiesAndParameters(string version)
        {
            var sql2000 = version.StartsWith("8.");
            // Under 2000, @all is given minor 2 so that it belongs to Report;2. Later versions
            // list only the main procedure's parameters.
            var snapshot = Base(version)
                .With("SQLProcedures", Row("id", 130, "parent_id", 1, "name", "Report", "type", "P"))
                .With("Parameters", sql2000 ? new[] { Parameter(130, 1, "@from"), Parameter(130, 2, "@count", "O"), Parameter(130, 1, "@all", "S", 2) }
                    : new[] { Parameter(130, 1, "@from"), Parameter(130, 2, "@count", "O") });
            if (sql2000)
                snapshot.With("ObjectBodies",
                    Row("parent_id", 130, "minor_id", 1, "type", "P ", "body", "CREATE PROCEDURE Report @from int, @count int OUTPUT ", "ansi_nulls", true),
                    Row("parent_id", 130, "minor_id", 1, "type", "P ", "body", "AS SELECT 1"),
                    Row("parent_id", 130, "minor_id", 2, "type", "P ", "body", "CREATE PROCEDURE Report;2 @all int AS SELECT 2", "ansi_nulls", false));
            else
                snapshot.With("ObjectBodies", Body(130, "CREATE PROCEDURE Report @from int, @count int OUTPUT AS SELECT 1"))
                    .With("SQLNumberedProcedures", Row("parent_id", 130, "number", 2, "body", "CREATE PROCEDURE Report;2 @all int AS SELECT 2", "ansi_nulls", false));
            var model = Load(snapshot);

            var report = Find(model, "Report");
            // A "P" row is expected to load as Procedure with sub-type bits 131 OR-ed into the
            // type index.
            Assert.Equal(ObjType.Infos.Procedure.Index | 131, report.TypeIndex);
            Assert.Equal("CREATE PROCEDURE [dbo].[Report] @from int, @count int OUTPUT AS SELECT 1", Value(model, report, ObjProperty.Infos.Body));
            // Report's children also hold the numbered procedure, so the sub-type bits are masked
            // off to keep only parameter items.
            var parameters = report.Children.Where(item => (item.TypeIndex & TypeInfo.MainTypeMask) == ObjType.Infos.Parameter.Index).ToList();
            Assert.Equal(new[] { "@from", "@count" }, parameters.Select(item => item.Index));
            // @count, given type "O", is expected to carry sub-type 6.
            Assert.Equal(ObjType.Infos.Parameter.Index | 6, parameters[1].TypeIndex);
            // The numbered procedure is a child of Report indexed by its number as text, "2".
            var numbered = Child(report, "2", ObjType.Infos.NumberedProcedure.Index);
            Assert.Equal("CREATE PROCEDURE [dbo].[Report];2 @all int AS SELECT 2", Value(model, numbered, ObjProperty.Infos.Body));
            Assert.False(Value(model, numbered, ObjProperty.Infos.AnsiNulls));
            // Only the 2000 shape gives the numbered procedure parameters, through the minor-2 row
            // of @all.
            if (sql2000)
                Assert.Equal("@all", numbered.Children.Single().Index);
        }

        [Fact]
        public void FunctionsLoadWithTheirSubTypesAndTheComputedColumnsOfATableFunctionTakeTheirBodiesFromIt()
        {
            var model = Load(Base()
                .With("SQLFunctions", Row("id", 120, "parent_id", 1, "name", "Total", "type", "FN"), Row("id", 121, "parent_id", 1, "name", "Lines", "type", "TF"),
                    Row("id", 122, "parent_id", 1, "name", "Broken", "type", "TF"))
                .With("ObjectBodies", Body(120, "CREATE FUNCTION Total() RETURNS int AS BEGIN RETURN 1 END", "null_on_null_input", true),
                    Body(121, "CREATE FUNCTION Lines() RETURNS @t TABLE (Quantity int, Doubled AS Quantity * 2) AS BEGIN RETURN END"),
                    Body(122, "CREATE FUNCTION Broken() RETURNS"))
                .With("Columns", Row("parent_id", 121, "id", 1, "name", "Quantity", "type", "S", "type_id", 56, "system_type_id", 56, "length", 4),
                    Row("parent_id", 121, "id", 2, "name", "Doubled", "type", "C", "type_id", 56, "system_type_id", 56, "length", 4),
                    Row("parent_id", 122, "id", 1, "name", "Doubled", "type", "C", "type_id", 56, "system_type_id", 56, "length", 4)));

            // An "FN" row loads with sub-type 133, and its null_on_null_input flag comes from the
            // extra Body column.
            Assert.Equal(ObjType.Infos.Function.Index | 133, Find(model, "Total").TypeIndex);
            Assert.True(Value(model, Find(model, "Total"), ObjProperty.Infos.NullOnNullInput));
            var lines = Find(model, "Lines");
            // A "TF" row loads with sub-type 131 and is expected not to be inline.
            Assert.Equal(ObjType.Infos.Function.Index | 131, lines.TypeIndex);
            Assert.False(Value(model, lines, ObjProperty.Infos.Inline));
            // Doubled is a "C" (computed) column with no body row of its own. Its body "Quantity *
            // 2" is expected to come from the AS clause in the function's RETURNS TABLE
            // definition.
            Assert.Equal("Quantity * 2", Value(model, Child(lines, "Doubled", ObjType.Infos.Column.Index), ObjProperty.Infos.Body));
            Assert.Contains(model.LoadMessages, message => message.Info.Code == "GetComputedColumnBodyForTableFunctionFailed");
        }

        [Fact]
        public void TriggersLoadWithTheirKindAndTheirEventsInOrder()
        {
            // DML triggers 140 and 141 have parent 100, so they load under Orders. DDL triggers
            // have no parent and load under the database. Event rows are keyed by trigger id, and
            // their order types F, N and L go with each event.
            var model = Load(Base()
                .With("SQLDMLTriggers", Row("id", 140, "parent_id", 100, "name", "Log", "is_instead_of", false, "is_not_for_replication", true),
                    Row("id", 141, "parent_id", 100, "name", "Guard", "is_instead_of", true, "is_disabled", true))
                .With("AllDMLTriggersEvents", Row("parent_id", 140, "event_type", 1, "event_order_type", "F"), Row("parent_id", 140, "event_type", 2, "event_order_type", "N"),
                    Row("parent_id", 141, "event_type", 3, "event_order_type", "L"))
                .With("SQLDDLTriggers", Row("id", 150, "name", "NoDrops", "body", "CREATE TRIGGER NoDrops ON DATABASE FOR DROP_TABLE AS ROLLBACK", "is_disabled", true),
                    Row("id", 151, "name", "Audit", "body", "CREATE TRIGGER Audit ON DATABASE FOR CREATE_TABLE AS PRINT 1"))
                .With("AllDDLTriggersEvents", Row("parent_id", 150, "event_type", 23, "event_order_type", "N"), Row("parent_id", 151, "event_type", 21, "event_order_type", "N"))
                .With("ObjectBodies", Body(140, "CREATE TRIGGER Log ON dbo.Orders AFTER INSERT AS PRINT 1"), Body(141, "CREATE TRIGGER Guard ON dbo.Orders INSTEAD OF DELETE AS PRINT 1")));

            var orders = Find(model, "Orders");
            var log = Child(orders, "Log", ObjType.Infos.DMLTrigger.Index);
            Assert.Equal(TriggerExecuteTypes.ExecuteAfter, Value(model, log, ObjProperty.Infos.TriggerExecuteType));
            Assert.True(Value(model, log, ObjProperty.Infos.IsNotForReplication));
            Assert.Equal("CREATE TRIGGER [dbo].[Log] ON dbo.Orders AFTER INSERT AS PRINT 1", Value(model, log, ObjProperty.Infos.Body));
            // Trigger 140's rows with event_type 1 and 2 are expected back as Insert then Update,
            // in row order. The "F" order type of the first one becomes TriggerEventOrder.First.
            var events = Value(model, log, ObjProperty.Infos.TriggerEvents);
            Assert.Equal(new[] { EventTypes.Insert, EventTypes.Update }, events.Select(e => e.Type));
            Assert.Equal(TriggerEventOrder.First, events[0].Order);
            var guard = Child(orders, "Guard", ObjType.Infos.DMLTrigger.Index);
            // is_instead_of true gives ExecuteInstead, and the absent flag on Log gives
            // ExecuteAfter.
            Assert.Equal(TriggerExecuteTypes.ExecuteInstead, Value(model, guard, ObjProperty.Infos.TriggerExecuteType));
            Assert.True(Value(model, guard, ObjProperty.Infos.IsDisabled));
            // A DDL trigger sits directly under the database, so it is found with a one-level
            // SearchLevel on the database's children.
            var noDrops = model.Database().Children.FindItem(new SearchLevel<string>("NoDrops", ObjType.Infos.DDLTrigger.Index));
            Assert.Equal(EventTypes.DropTable, Value(model, noDrops, ObjProperty.Infos.TriggerEvents).Single().Type);
            Assert.Equal("CREATE TRIGGER [NoDrops] ON DATABASE FOR DROP_TABLE AS ROLLBACK", Value(model, noDrops, ObjProperty.Infos.Body));
        }

        [Fact]
        public void ParametersLoadInOrderWithTypeOutputAndDefault()
        {
            // The default is added by appending has_default_value and default_value columns to the
            // plain parameter row.
            var model = Load(Base()
                .With("SQLProcedures", Row("id", 130, "parent_id", 1, "name", "Add", "type", "P"))
                .With("Parameters", Parameter(130, 1, "@quantity").Concat(Row("has_default_value", true, "default_value", 5)).ToArray(), Parameter(130, 2, "@id", "O")));

            var add = Find(model, "Add");
            var quantity = Child(add, "@quantity", ObjType.Infos.Parameter.Index);
            // OrderIndex follows the parameter's id, so @quantity with id 1 gets 1.
            Assert.Equal(1, Value(model, quantity, ObjProperty.Infos.OrderIndex));
            // The Type property holds a reference, and model.Target resolves it to the int type
            // item under dbo.
            Assert.Equal(model.Find("dbo", Owner, "int", ObjType.Infos.Type.Index), model.Target(Value(model, quantity, ObjProperty.Infos.Type)));
            // The stored default is compared through Convert.ToInt32, so the check does not depend
            // on which numeric type holds the 5.
            Assert.Equal(5, System.Convert.ToInt32(Value(model, quantity, ObjProperty.Infos.DefaultValue)));
            Assert.Equal(ObjType.Infos.Parameter.Index | 6, Child(add, "@id", ObjType.Infos.Parameter.Index).TypeIndex);
        }

        [Theory]
        [InlineData(null, ExecutePrincipalTypes.NotSpecified, null)]
        [InlineData(-2, ExecutePrincipalTypes.SelfPrincipal, null)]
        [InlineData(5, ExecutePrincipalTypes.PrincipalName, "[SRV].[DB].[auditor]")]
        [InlineData(99, ExecutePrincipalTypes.PrincipalName, "[SRV].[DB].[reader]")]
        public void ExecuteAsPrincipalComesFromItsIdOrElseFromTheBody(int? principalId, ExecutePrincipalTypes type, string principal)
        {
            // The id decides the outcome whenever it is given. With null, the type is NotSpecified
            // even though the body says N'reader'. With -2 the body says OWNER and the type is
            // SelfPrincipal. With 5 the name is auditor from the principals in Base. With 99 no
            // principal matches, so the name is read from N'reader' in the body.
            var model = Load(Base()
                .With("SQLProcedures", Row("id", 130, "parent_id", 1, "name", "Run", "type", "P"))
                .With("ObjectBodies", Body(130, "CREATE PROCEDURE Run WITH EXECUTE AS " + (principalId == -2 ? "OWNER" : "N'reader'") + " AS SELECT 1", "execute_principal_id", principalId)));

            var run = model.GetObject(Find(model, "Run"));
            Assert.Equal(type, run.Properties.GetProperty(ObjProperty.Infos.ExecutePrincipalType).Value);
            var value = run.Properties.GetProperty(ObjProperty.Infos.ExecutePrincipal);
            // The property may be absent or hold null, so both cases count as no principal.
            Assert.Equal(principal, value == null || value.Value == null ? null : value.Value.ToString());
            // an owner's (or self's) name is not in the body
            Assert.Equal(principalId == -2, model.LoadMessages.Any(message => message.Info.Code == "GetExecuteAsPrincipalNameFromBodyFailed"));
        }

        [Fact]
        public void SqlServer2000BodiesOfChecksDefaultsAndComputedColumnsComeFromTheBodyRows()
        {
            // Column Id points to default 201 through default_id. Body rows are matched by
            // parent_id: 201 is the default, 202 is the check, and table 100 with minor_id 2 is
            // the computed column Twice.
            var model = Load(Base("8.0.2039")
                .With("Columns", Row("parent_id", 100, "id", 1, "name", "Id", "type", "S", "type_id", 56, "system_type_id", 56, "length", 4, "default_id", 201),
                    Row("parent_id", 100, "id", 2, "name", "Twice", "type", "C", "type_id", 56, "system_type_id", 56, "length", 4))
                .With("DRIDefaults", Row("id", 201, "parent_id", 100, "name", "DF_Id"))
                .With("Checks", Row("id", 202, "parent_id", 100, "name", "CK_Id"))
                .With("ObjectBodies", Row("parent_id", 201, "minor_id", 0, "type", "D ", "body", "((0))"),
                    Row("parent_id", 202, "minor_id", 0, "type", "C ", "body", "([Id]>"), Row("parent_id", 202, "minor_id", 0, "type", "C ", "body", "(0))"),
                    Row("parent_id", 100, "minor_id", 2, "type", "U ", "body", "([Id]*(2))")));

            var orders = Find(model, "Orders");
            Assert.Equal("((0))", Value(model, Child(orders, "DF_Id", ObjType.Infos.DefaultDRI.Index), ObjProperty.Infos.Body));
            // The check's two body rows "([Id]>" and "(0))" are expected to be joined in row
            // order.
            Assert.Equal("([Id]>(0))", Value(model, Child(orders, "CK_Id", ObjType.Infos.Check.Index), ObjProperty.Infos.Body));
            Assert.Equal("([Id]*(2))", Value(model, Child(orders, "Twice", ObjType.Infos.Column.Index), ObjProperty.Infos.Body));
        }
    }
}
