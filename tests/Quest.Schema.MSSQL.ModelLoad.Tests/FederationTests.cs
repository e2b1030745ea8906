/*
 * Tests that an Azure snapshot's federation rows load into database children, each with a typed
 * distribution and ordered boundary values. It also tests that tables in a federation member
 * database get their federated column and distribution. Azure builds the base snapshot for an
 * edition, and Federations adds federation, distribution and boundary rows on top of it. Each test
 * loads the result through TestLoad and reads properties with Value and Target. An unsupported
 * distribution type is expected to fail the whole load with an ApplicationException.
 */
using System;
using System.Linq;
using Quest.Schema.Common.Interfaces.Model;
using Quest.Schema.Common.Interfaces.Snapshot;
using Quest.Schema.Common.Interfaces.Tree.Search;
using Quest.Schema.MSSQL.Interfaces;
using Xunit;
using static Quest.Schema.MSSQL.ModelLoad.Tests.TestLoad;

namespace Quest.Schema.MSSQL.ModelLoad.Tests
{
    public class FederationTests
    {
        /// <summary>
        /// Builds a header snapshot at version 11.0.9214 for the given edition, holding the dbo
        /// schema and the bigint system type (id 127) that the distribution and column rows point
        /// to by type_id.
        /// </summary>
        private static SchemaSnapshot Azure(ServerEngineEditions edition)
        {
            return TestLoad.Snapshot("11.0.9214", edition)
                .With("Schemas", Row("id", 1, "name", "dbo", "is_system", true))
                .With("SQLTypes", Row("id", 127, "parent_id", 1, "name", "bigint", "system_type_id", 127, "is_system", true, "length", 8));
        }

        /// <summary>
        /// Adds the federations Customers and Regions, one distribution each, plus boundary rows:
        /// two for cid (-5 and 1000) and one for rid (7). Only the Customers distribution takes its
        /// type from distributionType, so passing HASH makes just that one row unsupported.
        /// </summary>
        private static SchemaSnapshot Federations(string distributionType = "RANGE")
        {
            return Azure(ServerEngineEditions.SQLAzure)
                .With("Federations", Row("id", 65536, "name", "Customers"), Row("id", 65537, "name", "Regions"))
                .With("FederationDistributions", Row("parent_id", 65536, "id", 1, "name", "cid", "type", distributionType, "type_id", 127, "system_type_id", 127, "length", 8),
                    Row("parent_id", 65537, "id", 1, "name", "rid", "type", "RANGE", "type_id", 127, "system_type_id", 127, "length", 8))
                .With("FederationDistributionMembers", Row("parent_id", 65536, "distr_name", "cid", "range_low", -5L), Row("parent_id", 65536, "distr_name", "cid", "range_low", 1000L),
                    Row("parent_id", 65537, "distr_name", "rid", "range_low", 7L));
        }

        [Fact]
        public void FederationsLoadWithTheirDistributionAndItsBoundaryValuesInOrder()
        {
            var model = Load(Federations());

            var federation = model.Database().Children.FindItem(new SearchLevel<string>("Customers", ObjType.Infos.Federation.Index));
            var distribution = federation.Children.Single();
            // The distribution's sub type 3 is combined into its type index by bitwise OR.
            Assert.Equal(ObjType.Infos.FederationDistribution.Index | 3, distribution.TypeIndex);
            Assert.Equal((short)8, Value(model, distribution, ObjProperty.Infos.Length));
            // Type holds a reference that model.Target resolves back to the bigint type item.
            Assert.Equal("bigint", model.Target(Value(model, distribution, ObjProperty.Infos.Type)).Index);
            // The range_low values become strings, kept in the order of their rows.
            Assert.Equal(new[] { "-5", "1000" }, Value(model, distribution, ObjProperty.Infos.BoundaryValues));

            var error = Assert.Throws<ApplicationException>(() => Load(Federations("HASH")));
            Assert.Equal("Not supported FederationDistribution sub type detected", error.Message);
        }

        [Fact]
        public void TablesOfAFederationMemberGetTheirFederatedColumnAndDistribution()
        {
            var model = Load(Azure(ServerEngineEditions.SQLAzureFederation)
                .With("Tables", Row("id", 100, "parent_id", 1, "name", "Orders", "is_filetable", false))
                .With("Columns", Row("parent_id", 100, "id", 1, "name", "OrderId", "type", "S", "type_id", 127, "system_type_id", 127, "length", 8),
                    Row("parent_id", 100, "id", 2, "name", "CustomerId", "type", "S", "type_id", 127, "system_type_id", 127, "length", 8))
                .With("FederatedColumns", Row("parent_id", 100, "column_id", 2, "distribution_name", "cid")));

            // The member database has no federation rows; the table's FederatedColumn refers to
            // column_id 2, CustomerId, and the distribution is expected to render by its name
            // only.
            var orders = model.Find("dbo", ObjType.Infos.Owner.Index, "Orders", ObjType.Infos.Object.Index);
            Assert.Equal("CustomerId", model.Target(Value(model, orders, ObjProperty.Infos.FederatedColumn)).Index);
            Assert.Equal("[cid]", Value(model, orders, ObjProperty.Infos.FederatedDistribution).ToString());
        }
    }
}
