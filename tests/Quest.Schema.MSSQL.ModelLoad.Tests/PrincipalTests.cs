/*
 * Tests that SQL Server logins, database principals, role members, certificates, keys and schema
 * owners load from snapshot rows into the model tree, and that their reference properties point
 * back at the right items. Every test builds a snapshot with TestLoad.Snapshot and With, or with
 * the shared Principals builder, loads it through TestLoad.Load, and then checks items found by
 * name and type under the server or database node. Reference properties hold search levels, which
 * TestLoad.Target turns back into tree items, so a test can compare them with items found through
 * Find.
 */
using System.Linq;
using Quest.Schema.Common.Interfaces.Snapshot;
using Quest.Schema.Common.Interfaces.Tree.Search;
using Quest.Schema.MSSQL.Interfaces;
using Quest.Schema.MSSQL.Interfaces.Enums;
using Xunit;

namespace Quest.Schema.MSSQL.ModelLoad.Tests
{
    public class PrincipalTests
    {
        /// <summary>
        /// Type index of database principals, passed as the search type to Find so that a lookup by
        /// name alone can tell a user apart from a schema or owner with the same name.
        /// </summary>
        private static readonly int Principal = ObjType.Infos.DatabasePrincipal.Index;

        /// <summary>
        /// Builds one snapshot shared by several tests: two logins, a certificate and an asymmetric
        /// key owned by principal 5, four database principals, two role memberships in role 4 and
        /// two schemas owned by principals 5 and 6. Principal 4 names principal 5 as its owner
        /// before the row for 5 appears, so references must resolve regardless of row order.
        /// </summary>
        private static SchemaSnapshot Principals(SnapshotLoadTypes loadType = SnapshotLoadTypes.FullLoad)
        {
            // The doubled backslash in the C# literals gives a single backslash in the loaded
            // name, which is the form the later lookups use.
            return TestLoad.Snapshot(loadType: loadType)
                .With("ServerPrincipals",
                    new object[] { "id", 1, "name", "sa", "type", "S", "is_system", false, "default_database", "master" },
                    new object[] { "id", 2, "name", "CORP\\ann", "type", "U", "is_system", false, "deny_windows_login", true })
                .With("DatabaseCertificates", new object[] { "id", 10, "name", "Cert1", "auth_principal_id", 5, "auth_principal", "dbo", "pvt_key_encription_type", "PW", "subject", "S1" })
                .With("DatabaseAsymmetricKeys", new object[] { "id", 11, "name", "Key1", "auth_principal_id", 5, "auth_principal", "dbo", "algorithm", "3R", "pvt_key_encription_type", "NA", "key_length", 2048 })
                .With("DatabasePrincipals",
                    new object[] { "id", 4, "name", "readers", "type", "R", "is_system", false, "auth_principal_id", 5, "auth_principal", "dbo" },
                    new object[] { "id", 5, "name", "dbo", "type", "S", "is_system", false, "login_id", 1, "login_name", "sa", "default_schema", "dbo" },
                    new object[] { "id", 6, "name", "ann", "type", "U", "is_system", false, "login_id", 2, "login_name", "CORP\\ann" },
                    new object[] { "id", 7, "name", "signer", "type", "C", "is_system", false, "certificate_id", 10, "certificate", "Cert1" })
                .With("RoleMembers", new object[] { "parent_id", 4, "id", 6, "name", "ann" }, new object[] { "parent_id", 4, "id", 7, "name", "signer" })
                .With("Schemas", new object[] { "id", 5, "name", "dbo", "is_system", true, "auth_principal_id", 5, "auth_principal", "dbo" },
                    new object[] { "id", 6, "name", "ann", "is_system", false, "auth_principal_id", 6, "auth_principal", "ann" });
        }

        /// <summary>
        /// Runs once for each load type, so full and granular loading must give the same types and
        /// references.
        /// </summary>
        [Theory]
        [InlineData(SnapshotLoadTypes.FullLoad)]
        [InlineData(SnapshotLoadTypes.GranularLoad)]
        public void LoginsAndDatabasePrincipalsLoadWithTheirTypesAndReferences(SnapshotLoadTypes loadType)
        {
            var model = TestLoad.Load(Principals(loadType));

            // Logins sit directly under the server node rather than under the database, so this
            // lookup cannot use Find, which starts at the database.
            var ann = model.Server().Children.FindItem(new SearchLevel<string>("CORP\\ann", ObjType.Infos.ServerPrincipal.Index));
            // Compares the whole type index, extra bits included, so a change in how the loader
            // classifies logins fails here.
            Assert.Equal(ObjType.Infos.ServerPrincipal.Index | 512 | 5, ann.TypeIndex);
            // The deny_windows_login field of the login row comes through as the DenyWindowsLogin
            // property.
            Assert.True(model.GetObject(ann).Properties.GetProperty(ObjProperty.Infos.DenyWindowsLogin).Value);

            var dbo = model.Find("dbo", Principal);
            Assert.Equal(Principal | 512 | 3, dbo.TypeIndex);
            // The Login reference renders as a path under the server name "SRV" set by
            // TestLoad.Snapshot, while the default schema path also includes the database name
            // "DB".
            Assert.Equal("[SRV].[sa]", model.GetObject(dbo).Properties.GetProperty(ObjProperty.Infos.Login).Value.ToString());
            Assert.Equal("[SRV].[DB].[dbo]", model.GetObject(dbo).Properties.GetProperty(ObjProperty.Infos.DefaultSchema).Value.ToString());
            // The certificate-mapped principal must get its own type index value, different from
            // those of the other principals.
            Assert.Equal(Principal | 512 | 12, model.Find("signer", Principal).TypeIndex);
            // the role's owner comes in a later row
            var readers = model.GetObject(model.Find("readers", Principal));
            Assert.Equal(Principal | 512 | 6, readers.TypeIndex);
            // The owner is stored as search levels, and Target must resolve them to the same tree
            // item that a direct search for dbo returns.
            Assert.Equal(model.Find("dbo", Principal), model.Target(readers.Properties.GetProperty(ObjProperty.Infos.AuthorizationPrincipal).Value));
        }

        [Fact]
        public void UserWhoseLoginIsNotLoadedIsAUserWithoutLoginAndGivesOneMessage()
        {
            // The only row points at login 99, and this snapshot has no ServerPrincipals rows at
            // all, so the login cannot be found.
            var model = TestLoad.Load(TestLoad.Snapshot()
                .With("DatabasePrincipals", new object[] { "id", 5, "name", "orphan", "type", "S", "is_system", false, "login_id", 99 }));

            // The row has the same type code as dbo, yet the expected type index differs from
            // dbo's, so an unresolved login changes how the user is classified.
            Assert.Equal(Principal | 512 | 5, model.Find("orphan", Principal).TypeIndex);
            // Single requires exactly one message with this code, so a failure reported twice also
            // fails the test.
            Assert.Single(model.LoadMessages, message => message.Info.Code == "LoadLoginForDatabasePrincipalFailed");
        }

        [Fact]
        public void SqlServer2000UsersGetTheirOwnersAndAliasesLoseTheirBackslash()
        {
            // The version starts with "8.", which puts the loader on its SQL Server 2000 path.
            // Neither principal row carries a login_id, and the alias row names principal 1 as the
            // user it stands for.
            var model = TestLoad.Load(TestLoad.Snapshot(version: "8.0.2039")
                .With("DatabasePrincipals", new object[] { "id", 1, "name", "dbo", "type", "S", "is_system", false, "login_name", "sa" },
                    new object[] { "id", 5, "name", "bob", "type", "U", "is_system", false })
                .With("DatabasePrincipalsAliases", new object[] { "id", 7, "name", "\\CORP\\eve", "database_principal_id", 1 }));

            // On this path each user also gets an Owner item with the same name, whose OwnerHolder
            // must lead back to the user itself.
            var owner = model.GetObject(model.Find("bob", ObjType.Infos.Owner.Index));
            Assert.Equal(model.Find("bob", Principal), model.Target(owner.Properties.GetProperty(ObjProperty.Infos.OwnerHolder).Value));
            // The alias row's name starts with a backslash, but the item is found without it, so
            // the leading backslash must be stripped on load.
            var alias = model.GetObject(model.Find("CORP\\eve", ObjType.Infos.DatabasePrincipalAlias.Index));
            Assert.Equal(model.Find("dbo", Principal), model.Target(alias.Properties.GetProperty(ObjProperty.Infos.AliasedUser).Value));
        }

        [Fact]
        public void SchemasGetOwnersWhoseHolderIsTheSchema()
        {
            var model = TestLoad.Load(Principals());

            // The Owner item is looked up by the schema's name, and its holder must resolve to the
            // schema item rather than to the database principal of the same name.
            var owner = model.GetObject(model.Find("ann", ObjType.Infos.Owner.Index));
            Assert.Equal(model.Find("ann", ObjType.Infos.Schema.Index), model.Target(owner.Properties.GetProperty(ObjProperty.Infos.OwnerHolder).Value));
            // The dbo schema row is marked is_system, so its type index must be the schema type
            // combined with the system flag.
            Assert.Equal(ObjType.Infos.Schema.Index | ObjType.Define.SystemDefine, model.Find("dbo", ObjType.Infos.Schema.Index).TypeIndex);
        }

        [Theory]
        [InlineData(SnapshotLoadTypes.FullLoad)]
        [InlineData(SnapshotLoadTypes.GranularLoad)]
        public void RoleMembersReferToTheirPrincipals(SnapshotLoadTypes loadType)
        {
            var model = TestLoad.Load(Principals(loadType));

            // Members are children of the role item, and each child's Index is the member name
            // taken from its RoleMembers row.
            var members = model.Find("readers", Principal).Children.ToList();
            // Asserting the exact sequence also checks that members keep the order of their rows.
            Assert.Equal(new[] { "ann", "signer" }, members.Select(member => member.Index));
            Assert.Equal(model.Find("ann", Principal), model.Target(model.GetObject(members[0]).Properties.GetProperty(ObjProperty.Infos.ReferencedPrincipal).Value));
        }

        [Fact]
        public void CertificatesAndKeysGetOwnersThatLoadAfterThem()
        {
            var model = TestLoad.Load(Principals());

            var certificate = model.GetObject(model.Find("Cert1", ObjType.Infos.Certificate.Index));
            // The certificate row's encryption code must load as ByPassword.
            Assert.Equal(EncryptTypes.ByPassword, certificate.Properties.GetProperty(ObjProperty.Infos.PvtKeyEncryptionType).Value);
            Assert.Equal(model.Find("dbo", Principal), model.Target(certificate.Properties.GetProperty(ObjProperty.Infos.AuthorizationPrincipal).Value));
            var key = model.GetObject(model.Find("Key1", ObjType.Infos.AsymmetricKey.Index));
            // The key row's algorithm code must load as RSA_2048.
            Assert.Equal(AsymmetricKeyAlgorithms.RSA_2048, key.Properties.GetProperty(ObjProperty.Infos.Algoritm).Value);
            Assert.Equal(model.Find("dbo", Principal), model.Target(key.Properties.GetProperty(ObjProperty.Infos.AuthorizationPrincipal).Value));
            // The absence of this message shows that both owners were found, even though their
            // principal rows come from a script added after these rows.
            Assert.DoesNotContain(model.LoadMessages, message => message.Info.Code == "LoadAuthorizationPrincipalFailed");
        }
    }
}
