/*
 * Declares, for each kind of item in the SQL Server model, which load method fills each property,
 * and under which load type, server edition and version range. FillProperties is the one public
 * entry point. It hands the same conditions and generator to eight private Fill methods in a fixed
 * order. Each Fill method asks the generator for a setter per ObjType and adds entries to it, so
 * every result ends up in the generator and nothing is returned. An entry combines a condition
 * picked from conditions, an optional load script info, the property, the load method and optional
 * trailing item type values. The static arrays and constants between the Fill methods hold the
 * shared item type lists.
 */
using System;
using Quest.Schema.Common.ModelLoad.Declarations.PropertyLoaders;
using Quest.Schema.MSSQL.Interfaces;
using Quest.Schema.MSSQL.Interfaces.Divisors;
using Quest.Schema.MSSQL.Snapshot;
using LoadConditions = Quest.Schema.Common.Interfaces.TwoPartDivisor<Quest.Schema.Common.Interfaces.IntervalDivisor<System.Version>, Quest.Schema.Common.Interfaces.TwoPartDivisor<Quest.Schema.Common.Interfaces.ArrayDivisor<Quest.Schema.MSSQL.Interfaces.ServerEngineEditions>, Quest.Schema.Common.Interfaces.ArrayDivisor<Quest.Schema.Common.Interfaces.Snapshot.SnapshotLoadTypes>>>;
using ModelConditions = Quest.Schema.Common.Interfaces.TwoPartDivisor<Quest.Schema.Common.Interfaces.IntervalDivisor<System.Version>, Quest.Schema.Common.Interfaces.ArrayDivisor<Quest.Schema.MSSQL.Interfaces.ServerEngineEditions>>;

namespace Quest.Schema.MSSQL.ModelLoad.LoadModel.Declarations
{
    /// <summary>The load method of each property, per condition and item type.</summary>
    internal static class PropertyLoadDeclarations
    {
        /// <summary>
        /// Public entry point nested in an internal class. As a nested type it can call the outer
        /// private Fill methods and read the private item type arrays. Calling FillProperties
        /// touches those static fields, so the outer type's field initializers run before any array
        /// is passed to the generator, even though the arrays are declared after the methods that
        /// use them.
        /// </summary>
        public static class ModelLoader
        {
            /// <summary>
            /// The generator's five type arguments must match the aliases above. LoadConditions
            /// combines a Version interval, a set of ServerEngineEditions and a set of
            /// SnapshotLoadTypes. ModelConditions drops the load types. conditions supplies the
            /// ready-made combinations used in every entry. The method fills the generator in
            /// place.
            /// </summary>
            public static void FillProperties(ILoadDivisorConditions<LoadConditions> conditions,
                PropertyLoaderTypeSetGenerator<LoadConditions, ModelConditions, PropertyHolderContext, FieldIndexes, LoadContext> generator)
            {
                // The calls are independent, but several item types get entries from more than one
                // of them. Type, Procedure, Function, DMLTrigger and DDLTrigger get SQL entries in
                // FillTables or FillModules and CLR entries in FillAssemblies. Table gets entries
                // in both FillTables and FillPartitions. Removing one call leaves those types only
                // partly registered.
                FillPrincipals(conditions, generator);
                // Registers SQL types limited to the SQLTypes item values; the CLR types of the
                // same ObjType are added later by FillAssemblies.
                FillTables(conditions, generator);
                // Index entries also bind the spatial tessellation properties to their own load
                // script.
                FillIndexes(conditions, generator);
                // Registers the SQL variants of procedures, functions and triggers, filtered by
                // SQLModules or SQLLanguage. FillAssemblies adds the CLR variants for the same
                // ObjTypes.
                FillModules(conditions, generator);
                // Adds CLR entries to item types already set up by FillTables and FillModules,
                // separated from them by the CLRTypes, CLRModules, 67 and CLRLanguage filters.
                FillAssemblies(conditions, generator);
                // Besides partition objects, this call adds two federation properties to Table
                // that FillTables does not register.
                FillPartitions(conditions, generator);
                // Full-text entries are almost all limited to the ExceptAzure edition segment.
                FillFullText(conditions, generator);
                // Last group: permission actions and extended properties.
                FillPermissions(conditions, generator);
            }
        }

        #region Principals, schemas, role members, certificates and keys

        /// <summary>Logins, database users and roles, aliases, role members, schemas, certificates and asymmetric keys.</summary>
        private static void FillPrincipals(ILoadDivisorConditions<LoadConditions> conditions,
            PropertyLoaderTypeSetGenerator<LoadConditions, ModelConditions, PropertyHolderContext, FieldIndexes, LoadContext> generator)
        {
            // Every entry picks its condition through three segments, as in All.ExceptAzure.More9.
            // The first segment (All, FullLoad, GranularLoad) selects load types, the second (All,
            // ExceptAzure, SQLAzure, SQLAzureFederation) selects editions, and the third (More8,
            // Only8, Only9To10 and so on) selects a version interval. A property registered with
            // All in the first segment has one method for every load type. A property registered
            // twice, with FullLoad and GranularLoad and the same other segments, has a separate
            // method per load type.
            var login = generator.GetLoadMethodSetter(ObjType.Infos.ServerPrincipal);
            // The first six login entries use All.All.More8, the widest combination in this
            // method. They carry no trailing item type values.
            login.AddLoadMethod(conditions.All.All.More8, ObjProperty.Infos.SubType, LoadMethods.ServerPrincipal.SubType);
            login.AddLoadMethod(conditions.All.All.More8, ObjProperty.Infos.Define, LoadMethods.ServerPrincipal_Define);
            login.AddLoadMethod(conditions.All.All.More8, ObjProperty.Infos.DefaultDatabase, LoadMethods.ServerPrincipal_DefaultDatabase);
            login.AddLoadMethod(conditions.All.All.More8, ObjProperty.Infos.HasAccess, LoadMethods.ServerPrincipal_HasAccess);
            login.AddLoadMethod(conditions.All.All.More8, ObjProperty.Infos.LanguageLocalize, LoadMethods.ServerPrincipal_LanguageLocalize);
            login.AddLoadMethod(conditions.All.All.More8, ObjProperty.Infos.SID, LoadMethods.ServerPrincipal_SID);
            // IsDisabled and IsLocked narrow both the edition (ExceptAzure) and the version
            // (More9) compared with the entries above, and still list no item types.
            login.AddLoadMethod(conditions.All.ExceptAzure.More9, ObjProperty.Infos.IsDisabled, LoadMethods.ServerPrincipal_IsDisabled);
            login.AddLoadMethod(conditions.All.ExceptAzure.More9, ObjProperty.Infos.IsLocked, LoadMethods.ServerPrincipal_IsLocked);
            // From here on, trailing integers restrict an entry to the listed item type values.
            // AsymmetricKeyName takes 266 and 522, and CertificateName takes 268 and 524. The same
            // pairs are used for the database principal AsymmetricKey and Certificate entries
            // below and appear in Users, so a change to one list should be checked against the
            // others.
            login.AddLoadMethod(conditions.All.ExceptAzure.More9, ObjProperty.Infos.AsymmetricKeyName, LoadMethods.ServerPrincipal_AsymmetricKeyName, 266, 522);
            login.AddLoadMethod(conditions.All.ExceptAzure.More9, ObjProperty.Infos.CertificateName, LoadMethods.ServerPrincipal_CertificateName, 268, 524);
            // CredentialName accepts two pairs, 259/515 and 261/517. DenyWindowsLogin accepts only
            // 261/517 and uses More8 instead of More9. Where the version falls in More8 but not in
            // More9, a login of item 261 gets DenyWindowsLogin and none of the More9 properties.
            login.AddLoadMethod(conditions.All.ExceptAzure.More9, ObjProperty.Infos.CredentialName, LoadMethods.ServerPrincipal_CredentialName, 259, 515, 261, 517);
            login.AddLoadMethod(conditions.All.ExceptAzure.More8, ObjProperty.Infos.DenyWindowsLogin, LoadMethods.ServerPrincipal_DenyWindowsLogin, 261, 517);
            // The four password properties share one filter, 259/515, and the ExceptAzure.More9
            // condition. A login of item 261 therefore never gets them through these entries.
            login.AddLoadMethod(conditions.All.ExceptAzure.More9, ObjProperty.Infos.IsPasswordExpired, LoadMethods.ServerPrincipal_IsPasswordExpired, 259, 515);
            login.AddLoadMethod(conditions.All.ExceptAzure.More9, ObjProperty.Infos.MustChangePassword, LoadMethods.ServerPrincipal_MustChangePassword, 259, 515);
            login.AddLoadMethod(conditions.All.ExceptAzure.More9, ObjProperty.Infos.PasswordExpirationEnabled, LoadMethods.ServerPrincipal_PasswordExpirationEnabled, 259, 515);
            login.AddLoadMethod(conditions.All.ExceptAzure.More9, ObjProperty.Infos.PasswordPolicyEnforced, LoadMethods.ServerPrincipal_PasswordPolicyEnforced, 259, 515);

            // SubType is spread over three version ranges. Only8 has one method for every load
            // type, while Only9To10 and More11 each split by load type. For example, a granular
            // load whose version lies in Only9To10 resolves to SubType9To10GranularLoad, and a
            // full load in More11 resolves to SubTypeMore11FullLoad. Any new range must keep these
            // intervals apart, or one combination would receive two methods for the same property.
            var principal = generator.GetLoadMethodSetter(ObjType.Infos.DatabasePrincipal);
            principal.AddLoadMethod(conditions.All.All.Only8, ObjProperty.Infos.SubType, LoadMethods.DatabasePrincipal.SubTypeOnly8);
            principal.AddLoadMethod(conditions.FullLoad.All.Only9To10, ObjProperty.Infos.SubType, LoadMethods.DatabasePrincipal.SubType9To10FullLoad);
            principal.AddLoadMethod(conditions.GranularLoad.All.Only9To10, ObjProperty.Infos.SubType, LoadMethods.DatabasePrincipal.SubType9To10GranularLoad);
            principal.AddLoadMethod(conditions.FullLoad.All.More11, ObjProperty.Infos.SubType, LoadMethods.DatabasePrincipal.SubTypeMore11FullLoad);
            principal.AddLoadMethod(conditions.GranularLoad.All.More11, ObjProperty.Infos.SubType, LoadMethods.DatabasePrincipal.SubTypeMore11GranularLoad);
            // Define needs no split: one method for every load type, edition and More8 version.
            principal.AddLoadMethod(conditions.All.All.More8, ObjProperty.Infos.Define, LoadMethods.DatabasePrincipal_Define);
            // Login has four entries, all limited to 259/515. ExceptAzure Only8 uses one method
            // for any load type, ExceptAzure More9 splits by load type, and SQLAzure More11 has
            // one method for any load type. A full load of an ExceptAzure server in More9 resolves
            // to Login_FullLoadExceptAzureMore9.
            principal.AddLoadMethod(conditions.All.ExceptAzure.Only8, ObjProperty.Infos.Login, LoadMethods.DatabasePrincipal_Login_AllExceptAzureOnly8, 259, 515);
            principal.AddLoadMethod(conditions.FullLoad.ExceptAzure.More9, ObjProperty.Infos.Login, LoadMethods.DatabasePrincipal_Login_FullLoadExceptAzureMore9, 259, 515);
            principal.AddLoadMethod(conditions.GranularLoad.ExceptAzure.More9, ObjProperty.Infos.Login, LoadMethods.DatabasePrincipal_Login_GranularLoadExceptAzureMore9, 259, 515);
            principal.AddLoadMethod(conditions.All.SQLAzure.More11, ObjProperty.Infos.Login, LoadMethods.DatabasePrincipal_Login_AllAllAzureMore11, 259, 515);
            // AuthorizationPrincipal is limited to the Roles item values, so user item types get
            // no method from these two entries. The full-load method lives in the nested
            // LoadMethods.DatabasePrincipal class, while the granular one has a flat name.
            principal.AddLoadMethod(conditions.FullLoad.All.More8, ObjProperty.Infos.AuthorizationPrincipal, LoadMethods.DatabasePrincipal.AuthorizationPrincipalFullLoad, Roles);
            principal.AddLoadMethod(conditions.GranularLoad.All.More8, ObjProperty.Infos.AuthorizationPrincipal, LoadMethods.DatabasePrincipal_AuthorizationPrincipal_GranularLoadAllMore8, Roles);
            // DefaultSchema is limited to the Users item values and starts at More9 for every
            // edition and load type.
            principal.AddLoadMethod(conditions.All.All.More9, ObjProperty.Infos.DefaultSchema, LoadMethods.DatabasePrincipal_DefaultSchema, Users);
            // The AsymmetricKey and Certificate properties reuse the same item pairs as the login
            // entries (266/522 and 268/524) and split by load type under ExceptAzure.More9.
            principal.AddLoadMethod(conditions.FullLoad.ExceptAzure.More9, ObjProperty.Infos.AsymmetricKey, LoadMethods.DatabasePrincipal_AsymmetricKey_FullLoadExceptAzureMore9, 266, 522);
            principal.AddLoadMethod(conditions.GranularLoad.ExceptAzure.More9, ObjProperty.Infos.AsymmetricKey, LoadMethods.DatabasePrincipal_AsymmetricKey_GranularLoadExceptAzureMore9, 266, 522);
            principal.AddLoadMethod(conditions.FullLoad.ExceptAzure.More9, ObjProperty.Infos.Certificate, LoadMethods.DatabasePrincipal_Certificate_FullLoadExceptAzureMore9, 268, 524);
            principal.AddLoadMethod(conditions.GranularLoad.ExceptAzure.More9, ObjProperty.Infos.Certificate, LoadMethods.DatabasePrincipal_Certificate_GranularLoadExceptAzureMore9, 268, 524);
            // LanguageName takes four of the Users values (265, 521, 274, 530) and only applies
            // from More11 outside Azure. WindowsPrincipalName takes 259, 515, 274 and 530 for
            // every edition from More8.
            principal.AddLoadMethod(conditions.All.ExceptAzure.More11, ObjProperty.Infos.LanguageName, LoadMethods.DatabasePrincipal_LanguageName, 265, 521, 274, 530);
            principal.AddLoadMethod(conditions.All.All.More8, ObjProperty.Infos.WindowsPrincipalName, LoadMethods.DatabasePrincipal_WindowsPrincipalName, 259, 515, 274, 530);

            // Every alias entry is bounded by Only8To9, so no alias property has a method outside
            // that version range. SubType and ReferencedLogin work for every edition and load
            // type. AliasedUser is ExceptAzure only and split by load type.
            var alias = generator.GetLoadMethodSetter(ObjType.Infos.DatabasePrincipalAlias);
            alias.AddLoadMethod(conditions.All.All.Only8To9, ObjProperty.Infos.SubType, LoadMethods.DatabasePrincipalAlias.SubType);
            alias.AddLoadMethod(conditions.All.All.Only8To9, ObjProperty.Infos.ReferencedLogin, LoadMethods.DatabasePrincipalAlias.ReferencedLogin);
            alias.AddLoadMethod(conditions.FullLoad.ExceptAzure.Only8To9, ObjProperty.Infos.AliasedUser, LoadMethods.DatabasePrincipalAlias_AliasedUser_FullLoadExceptAzureOnly8To9);
            alias.AddLoadMethod(conditions.GranularLoad.ExceptAzure.Only8To9, ObjProperty.Infos.AliasedUser, LoadMethods.DatabasePrincipalAlias_AliasedUser_GranularLoadExceptAzureOnly8To9);

            // The only role member property is ReferencedPrincipal, split by load type for every
            // edition from More8.
            var roleMember = generator.GetLoadMethodSetter(ObjType.Infos.RoleMember);
            roleMember.AddLoadMethod(conditions.FullLoad.All.More8, ObjProperty.Infos.ReferencedPrincipal, LoadMethods.RoleMember_ReferencedPrincipal_FullLoadAllMore8);
            roleMember.AddLoadMethod(conditions.GranularLoad.All.More8, ObjProperty.Infos.ReferencedPrincipal, LoadMethods.RoleMember_ReferencedPrincipal_GranularLoadAllMore8);

            // Schema entries start at More9. Define has a single method, and
            // AuthorizationPrincipal splits by load type.
            var schema = generator.GetLoadMethodSetter(ObjType.Infos.Schema);
            schema.AddLoadMethod(conditions.All.All.More9, ObjProperty.Infos.Define, LoadMethods.Schema_Define);
            schema.AddLoadMethod(conditions.FullLoad.All.More9, ObjProperty.Infos.AuthorizationPrincipal, LoadMethods.Schema_AuthorizationPrincipal_FullLoadAllMore9);
            schema.AddLoadMethod(conditions.GranularLoad.All.More9, ObjProperty.Infos.AuthorizationPrincipal, LoadMethods.Schema_AuthorizationPrincipal_GranularLoadAllMore9);

            // Every certificate entry is ExceptAzure.More9. Only AuthorizationPrincipal splits by
            // load type; each other property has one method.
            var certificate = generator.GetLoadMethodSetter(ObjType.Infos.Certificate);
            certificate.AddLoadMethod(conditions.FullLoad.ExceptAzure.More9, ObjProperty.Infos.AuthorizationPrincipal, LoadMethods.Certificate_AuthorizationPrincipal_FullLoadExceptAzureMore9);
            certificate.AddLoadMethod(conditions.GranularLoad.ExceptAzure.More9, ObjProperty.Infos.AuthorizationPrincipal, LoadMethods.Certificate_AuthorizationPrincipal_GranularLoadExceptAzureMore9);
            certificate.AddLoadMethod(conditions.All.ExceptAzure.More9, ObjProperty.Infos.CertSerialNumber, LoadMethods.Certificate_CertSerialNumber);
            certificate.AddLoadMethod(conditions.All.ExceptAzure.More9, ObjProperty.Infos.ExpiryDate, LoadMethods.Certificate_ExpiryDate);
            certificate.AddLoadMethod(conditions.All.ExceptAzure.More9, ObjProperty.Infos.IsActiveForBeginDialog, LoadMethods.Certificate_IsActiveForBeginDialog);
            certificate.AddLoadMethod(conditions.All.ExceptAzure.More9, ObjProperty.Infos.IssuerName, LoadMethods.Certificate_IssuerName);
            // This is the only certificate method taken from the nested LoadMethods.Certificate
            // class. Property and method names such as PvtKeyEncriptionType and SHACash are used
            // as they stand.
            certificate.AddLoadMethod(conditions.All.ExceptAzure.More9, ObjProperty.Infos.PvtKeyEncryptionType, LoadMethods.Certificate.PvtKeyEncriptionType);
            certificate.AddLoadMethod(conditions.All.ExceptAzure.More9, ObjProperty.Infos.SHACash, LoadMethods.Certificate_SHACash);
            certificate.AddLoadMethod(conditions.All.ExceptAzure.More9, ObjProperty.Infos.StartDate, LoadMethods.Certificate_StartDate);
            certificate.AddLoadMethod(conditions.All.ExceptAzure.More9, ObjProperty.Infos.Subject, LoadMethods.Certificate_Subject);

            // Mirrors the certificate block: ExceptAzure.More9 throughout, with
            // AuthorizationPrincipal split by load type.
            var asymmetricKey = generator.GetLoadMethodSetter(ObjType.Infos.AsymmetricKey);
            asymmetricKey.AddLoadMethod(conditions.All.ExceptAzure.More9, ObjProperty.Infos.Algoritm, LoadMethods.DatabaseAsymmetricKey.Algoritm);
            asymmetricKey.AddLoadMethod(conditions.FullLoad.ExceptAzure.More9, ObjProperty.Infos.AuthorizationPrincipal, LoadMethods.AsymmetricKey_AuthorizationPrincipal_FullLoadExceptAzureMore9);
            asymmetricKey.AddLoadMethod(conditions.GranularLoad.ExceptAzure.More9, ObjProperty.Infos.AuthorizationPrincipal, LoadMethods.AsymmetricKey_AuthorizationPrincipal_GranularLoadExceptAzureMore9);
            asymmetricKey.AddLoadMethod(conditions.All.ExceptAzure.More9, ObjProperty.Infos.KeyLength, LoadMethods.AsymmetricKey_KeyLength);
            asymmetricKey.AddLoadMethod(conditions.All.ExceptAzure.More9, ObjProperty.Infos.PublicKey, LoadMethods.AsymmetricKey_PublicKey);
            // PvtKeyEncryptionType here uses LoadMethods.DatabaseAsymmetricKey, a different method
            // from the certificate's LoadMethods.Certificate version.
            asymmetricKey.AddLoadMethod(conditions.All.ExceptAzure.More9, ObjProperty.Infos.PvtKeyEncryptionType, LoadMethods.DatabaseAsymmetricKey.PvtKeyEncriptionType);
            asymmetricKey.AddLoadMethod(conditions.All.ExceptAzure.More9, ObjProperty.Infos.SHACash, LoadMethods.AsymmetricKey_SHACash);
        }

        /// <summary>The item types of database roles: database roles (system and user) and application roles.</summary>
        private static readonly int[] Roles = { 262, 518, 529 };

        /// <summary>The item types of database users.</summary>
        private static readonly int[] Users = { 259, 515, 261, 517, 265, 521, 274, 530, 266, 522, 268, 524 };

        #endregion

        #region Tables, columns, types, checks, defaults, rules, synonyms and sequences

        /// <summary>Tables, columns, types, checks, DRI defaults, rules and bound defaults, synonyms, sequences and XML schema collections.</summary>
        private static void FillTables(ILoadDivisorConditions<LoadConditions> conditions,
            PropertyLoaderTypeSetGenerator<LoadConditions, ModelConditions, PropertyHolderContext, FieldIndexes, LoadContext> generator)
        {
            // Table SubType switches method at the version boundary: Only8To10 uses SubTypeLess11
            // and More11 uses SubType11, for every edition and load type. AuthorizationPrincipal
            // starts at More9 and splits by load type.
            var table = generator.GetLoadMethodSetter(ObjType.Infos.Table);
            table.AddLoadMethod(conditions.All.All.Only8To10, ObjProperty.Infos.SubType, LoadMethods.Table.SubTypeLess11);
            table.AddLoadMethod(conditions.All.All.More11, ObjProperty.Infos.SubType, LoadMethods.Table.SubType11);
            table.AddLoadMethod(conditions.FullLoad.All.More9, ObjProperty.Infos.AuthorizationPrincipal, LoadMethods.Table_AuthorizationPrincipal_FullLoadAllMore9);
            table.AddLoadMethod(conditions.GranularLoad.All.More9, ObjProperty.Infos.AuthorizationPrincipal, LoadMethods.Table_AuthorizationPrincipal_GranularLoadAllMore9);
            // The session-option and bulk-load flags need no edition or load split. LockEscalation
            // is the same except that it starts at More10.
            table.AddLoadMethod(conditions.All.All.More8, ObjProperty.Infos.AnsiNulls, LoadMethods.Table_AnsiNulls);
            table.AddLoadMethod(conditions.All.All.More8, ObjProperty.Infos.QuotedIdentifier, LoadMethods.Table_QuotedIdentifier);
            table.AddLoadMethod(conditions.All.All.More8, ObjProperty.Infos.LockOnBulkLoad, LoadMethods.Table_LockOnBulkLoad);
            table.AddLoadMethod(conditions.All.All.More10, ObjProperty.Infos.LockEscalation, LoadMethods.Table.LockEscalation);
            // Storage options are ExceptAzure. TextInRowLimit starts at More8;
            // LargeValueTypesOutOfRow and HasVarDecimalStorageFormat start at More9.
            table.AddLoadMethod(conditions.All.ExceptAzure.More8, ObjProperty.Infos.TextInRowLimit, LoadMethods.Table_TextInRowLimit);
            table.AddLoadMethod(conditions.All.ExceptAzure.More9, ObjProperty.Infos.LargeValueTypesOutOfRow, LoadMethods.Table_LargeValueTypesOutOfRow);
            table.AddLoadMethod(conditions.All.ExceptAzure.More9, ObjProperty.Infos.HasVarDecimalStorageFormat, LoadMethods.Table_HasVarDecimalStorageFormat);
            // LOBDataspace splits asymmetrically. A full load uses one method for all of More8,
            // while a granular load uses one method for Only8 and another for More9. For example,
            // a granular load whose version lies in More9 resolves to
            // Table_LOBDataspace_GranularLoadExceptAzureMore9.
            table.AddLoadMethod(conditions.FullLoad.ExceptAzure.More8, ObjProperty.Infos.LOBDataspace, LoadMethods.Table_LOBDataspace_FullLoadExceptAzureMore8);
            table.AddLoadMethod(conditions.GranularLoad.ExceptAzure.Only8, ObjProperty.Infos.LOBDataspace, LoadMethods.Table_LOBDataspace_GranularLoadExceptAzureOnly8);
            table.AddLoadMethod(conditions.GranularLoad.ExceptAzure.More9, ObjProperty.Infos.LOBDataspace, LoadMethods.Table_LOBDataspace_GranularLoadExceptAzureMore9);
            // FilestreamDataspace is split by load type from More10. The two FileTable properties
            // below use a single method each from More11, all outside Azure.
            table.AddLoadMethod(conditions.FullLoad.ExceptAzure.More10, ObjProperty.Infos.FilestreamDataspace, LoadMethods.Table_FilestreamDataspace_FullLoadExceptAzureMore10);
            table.AddLoadMethod(conditions.GranularLoad.ExceptAzure.More10, ObjProperty.Infos.FilestreamDataspace, LoadMethods.Table_FilestreamDataspace_GranularLoadExceptAzureMore10);
            table.AddLoadMethod(conditions.All.ExceptAzure.More11, ObjProperty.Infos.FileTableCollateFilename, LoadMethods.Table_FileTableCollateFilename);
            table.AddLoadMethod(conditions.All.ExceptAzure.More11, ObjProperty.Infos.FileTableDirectory, LoadMethods.Table_FileTableDirectory);

            // Column entries carry no item type filter. Most properties use one method from More8
            // for every edition and load type. Type, XmlCollection, Default and Rule split by load
            // type.
            var column = generator.GetLoadMethodSetter(ObjType.Infos.Column);
            column.AddLoadMethod(conditions.All.All.More8, ObjProperty.Infos.SubType, LoadMethods.Column.SubType);
            column.AddLoadMethod(conditions.All.All.More8, ObjProperty.Infos.NativeType, LoadMethods.Column.NativeType);
            column.AddLoadMethod(conditions.FullLoad.All.More8, ObjProperty.Infos.Type, LoadMethods.Column_Type_FullLoadAllMore8);
            column.AddLoadMethod(conditions.GranularLoad.All.More8, ObjProperty.Infos.Type, LoadMethods.Column_Type_GranularLoadAllMore8);
            column.AddLoadMethod(conditions.All.All.More8, ObjProperty.Infos.Length, LoadMethods.Column.Length);
            column.AddLoadMethod(conditions.All.All.More8, ObjProperty.Infos.Precision, LoadMethods.Column_Precision);
            column.AddLoadMethod(conditions.All.All.More8, ObjProperty.Infos.Scale, LoadMethods.Column_Scale);
            column.AddLoadMethod(conditions.All.All.More8, ObjProperty.Infos.Collation, LoadMethods.Column_Collation);
            column.AddLoadMethod(conditions.All.All.More8, ObjProperty.Infos.IsNullable, LoadMethods.Column_IsNullable);
            column.AddLoadMethod(conditions.All.All.More8, ObjProperty.Infos.IsReplicated, LoadMethods.Column_IsReplicated);
            column.AddLoadMethod(conditions.All.All.More8, ObjProperty.Infos.Seed, LoadMethods.Column_Seed);
            column.AddLoadMethod(conditions.All.All.More8, ObjProperty.Infos.Increment, LoadMethods.Column_Increment);
            // IsRowGUID is the one More8 column property limited to ExceptAzure. IsPersisted and
            // Body start at More9 for every edition.
            column.AddLoadMethod(conditions.All.ExceptAzure.More8, ObjProperty.Infos.IsRowGUID, LoadMethods.Column_IsRowGUID);
            column.AddLoadMethod(conditions.All.All.More9, ObjProperty.Infos.IsPersisted, LoadMethods.Column_IsPersisted);
            column.AddLoadMethod(conditions.All.All.More9, ObjProperty.Infos.Body, LoadMethods.Column_Body_AllAllMore9);
            // XML-related column properties start at More9 outside Azure. The XmlCollection
            // reference splits by load type, while IsXMLDocument does not.
            column.AddLoadMethod(conditions.All.ExceptAzure.More9, ObjProperty.Infos.IsXMLDocument, LoadMethods.Column_IsXMLDocument);
            column.AddLoadMethod(conditions.FullLoad.ExceptAzure.More9, ObjProperty.Infos.XmlCollection, LoadMethods.Column_XmlCollection_FullLoadExceptAzureMore9);
            column.AddLoadMethod(conditions.GranularLoad.ExceptAzure.More9, ObjProperty.Infos.XmlCollection, LoadMethods.Column_XmlCollection_GranularLoadExceptAzureMore9);
            // Default is registered for every edition, while Rule is limited to ExceptAzure. Both
            // split by load type.
            column.AddLoadMethod(conditions.FullLoad.All.More8, ObjProperty.Infos.Default, LoadMethods.Column_Default_FullLoadAllMore8);
            column.AddLoadMethod(conditions.GranularLoad.All.More8, ObjProperty.Infos.Default, LoadMethods.Column_Default_GranularLoadAllMore8);
            column.AddLoadMethod(conditions.FullLoad.ExceptAzure.More8, ObjProperty.Infos.Rule, LoadMethods.Column_Rule_FullLoadExceptAzureMore8);
            column.AddLoadMethod(conditions.GranularLoad.ExceptAzure.More8, ObjProperty.Infos.Rule, LoadMethods.Column_Rule_GranularLoadExceptAzureMore8);

            // The Type setter is fetched again in FillAssemblies. Entries here are for SQL types
            // and are kept apart from the CLR entries by item values and load scripts.
            var type = generator.GetLoadMethodSetter(ObjType.Infos.Type);
            // sqlTypes is a load script info, not the SQLTypes int array declared after this
            // method. The two names differ only in case, and the overloads take them in different
            // argument positions.
            var sqlTypes = Snapshot.Declarations.LoadScripts.Infos.SQLTypes;
            // SubType passes the script before the property and has no item filter. Only8To9 uses
            // Type.SubType, and More10 uses Type.SubType10. FillAssemblies binds the same
            // Type.SubType method to the CLR types script from More9.
            type.AddLoadMethod(conditions.All.All.Only8To9, sqlTypes, ObjProperty.Infos.SubType, LoadMethods.Type.SubType);
            type.AddLoadMethod(conditions.All.All.More10, sqlTypes, ObjProperty.Infos.SubType, LoadMethods.Type.SubType10);
            // Define has neither a script nor an item filter. Every later entry in this block is
            // limited to the SQLTypes item values.
            type.AddLoadMethod(conditions.All.All.More8, ObjProperty.Infos.Define, LoadMethods.Type.Define);
            // NativeType uses SQL_SystemType here. The CLR entry in FillAssemblies registers the
            // same property with CLR_SystemType and the CLRTypes filter, so the item values decide
            // which method applies.
            type.AddLoadMethod(conditions.All.All.More8, ObjProperty.Infos.NativeType, LoadMethods.Type.SQL_SystemType, SQLTypes);
            type.AddLoadMethod(conditions.All.All.More8, ObjProperty.Infos.Type, LoadMethods.Type.TypeProperty, SQLTypes);
            // AuthorizationPrincipal starts at More9 and splits by load type, whereas the scalar
            // type properties below start at More8 with one method each.
            type.AddLoadMethod(conditions.FullLoad.All.More9, ObjProperty.Infos.AuthorizationPrincipal, LoadMethods.TypeSQL_AuthorizationPrincipal_FullLoadAllMore9, SQLTypes);
            type.AddLoadMethod(conditions.GranularLoad.All.More9, ObjProperty.Infos.AuthorizationPrincipal, LoadMethods.TypeSQL_AuthorizationPrincipal_GranularLoadAllMore9, SQLTypes);
            type.AddLoadMethod(conditions.All.All.More8, ObjProperty.Infos.Length, LoadMethods.Type.Length, SQLTypes);
            type.AddLoadMethod(conditions.All.All.More8, ObjProperty.Infos.Precision, LoadMethods.TypeSQL_Precision_AllAllMore8, SQLTypes);
            type.AddLoadMethod(conditions.All.All.More8, ObjProperty.Infos.Scale, LoadMethods.TypeSQL_Scale_AllAllMore8, SQLTypes);
            type.AddLoadMethod(conditions.All.All.More8, ObjProperty.Infos.Collation, LoadMethods.TypeSQL_Collation_AllAllMore8, SQLTypes);
            type.AddLoadMethod(conditions.All.All.More8, ObjProperty.Infos.IsNullable, LoadMethods.TypeSQL_IsNullable_AllAllMore8, SQLTypes);
            // Default and Rule for SQL types are ExceptAzure only and split by load type, matching
            // the column entries for Rule.
            type.AddLoadMethod(conditions.FullLoad.ExceptAzure.More8, ObjProperty.Infos.Default, LoadMethods.TypeSQL_Default_FullLoadExceptAzureMore8, SQLTypes);
            type.AddLoadMethod(conditions.GranularLoad.ExceptAzure.More8, ObjProperty.Infos.Default, LoadMethods.TypeSQL_Default_GranularLoadExceptAzureMore8, SQLTypes);
            type.AddLoadMethod(conditions.FullLoad.ExceptAzure.More8, ObjProperty.Infos.Rule, LoadMethods.TypeSQL_Rule_FullLoadExceptAzureMore8, SQLTypes);
            type.AddLoadMethod(conditions.GranularLoad.ExceptAzure.More8, ObjProperty.Infos.Rule, LoadMethods.TypeSQL_Rule_GranularLoadExceptAzureMore8, SQLTypes);

            // Check Body starts at More9, IsFileTableConstraint at ExceptAzure.More11, and
            // IsNotForReplication at ExceptAzure.More8. The rest use All.All.More8.
            var check = generator.GetLoadMethodSetter(ObjType.Infos.Check);
            check.AddLoadMethod(conditions.All.All.More9, ObjProperty.Infos.Body, LoadMethods.Check_Body_AllAllMore9);
            check.AddLoadMethod(conditions.All.All.More8, ObjProperty.Infos.IsDisabled, LoadMethods.Check_IsDisabled);
            check.AddLoadMethod(conditions.All.ExceptAzure.More11, ObjProperty.Infos.IsFileTableConstraint, LoadMethods.Check_IsFileTableConstraint);
            check.AddLoadMethod(conditions.All.ExceptAzure.More8, ObjProperty.Infos.IsNotForReplication, LoadMethods.Check_IsNotForReplication);
            check.AddLoadMethod(conditions.All.All.More8, ObjProperty.Infos.IsNotTrusted, LoadMethods.Check_IsNotTrusted);
            check.AddLoadMethod(conditions.All.All.More8, ObjProperty.Infos.IsSystemNamed, LoadMethods.Check_IsSystemNamed);

            // DRI defaults share the version and edition pattern of the matching check properties.
            // They are a separate ObjType from the bound defaults registered in FillModules.
            var defaultDri = generator.GetLoadMethodSetter(ObjType.Infos.DefaultDRI);
            defaultDri.AddLoadMethod(conditions.All.All.More9, ObjProperty.Infos.Body, LoadMethods.DefaultDRI_Body_AllAllMore9);
            defaultDri.AddLoadMethod(conditions.All.ExceptAzure.More11, ObjProperty.Infos.IsFileTableConstraint, LoadMethods.DefaultDRI_IsFileTableConstraint);
            defaultDri.AddLoadMethod(conditions.All.All.More8, ObjProperty.Infos.IsSystemNamed, LoadMethods.DefaultDRI_IsSystemNamed);

            // Synonym entries start at More9. AuthorizationPrincipal splits by load type, and
            // BaseObjectSearchLevels has a single method from the nested LoadMethods.Synonym
            // class.
            var synonym = generator.GetLoadMethodSetter(ObjType.Infos.Synonym);
            synonym.AddLoadMethod(conditions.FullLoad.All.More9, ObjProperty.Infos.AuthorizationPrincipal, LoadMethods.Synonym_AuthorizationPrincipal_FullLoadAllMore9);
            synonym.AddLoadMethod(conditions.GranularLoad.All.More9, ObjProperty.Infos.AuthorizationPrincipal, LoadMethods.Synonym_AuthorizationPrincipal_GranularLoadAllMore9);
            synonym.AddLoadMethod(conditions.All.All.More9, ObjProperty.Infos.BaseObjectSearchLevels, LoadMethods.Synonym.BaseObjectSearchLevels);

            // Every sequence entry is registered for ExceptAzure.More11; the condition argument,
            // not the method name, is what limits where each one runs. AuthorizationPrincipal and
            // Type split by load type, and the remaining properties have one method each.
            var sequence = generator.GetLoadMethodSetter(ObjType.Infos.Sequence);
            sequence.AddLoadMethod(conditions.FullLoad.ExceptAzure.More11, ObjProperty.Infos.AuthorizationPrincipal, LoadMethods.Sequence_AuthorizationPrincipal_FullLoadAllMore11);
            sequence.AddLoadMethod(conditions.GranularLoad.ExceptAzure.More11, ObjProperty.Infos.AuthorizationPrincipal, LoadMethods.Sequence_AuthorizationPrincipal_GranularLoadAllMore11);
            sequence.AddLoadMethod(conditions.FullLoad.ExceptAzure.More11, ObjProperty.Infos.Type, LoadMethods.Sequence_Type_FullLoadAllMore11);
            sequence.AddLoadMethod(conditions.GranularLoad.ExceptAzure.More11, ObjProperty.Infos.Type, LoadMethods.Sequence_Type_GranularLoadAllMore11);
            sequence.AddLoadMethod(conditions.All.ExceptAzure.More11, ObjProperty.Infos.NativeType, LoadMethods.Sequence.NativeType);
            sequence.AddLoadMethod(conditions.All.ExceptAzure.More11, ObjProperty.Infos.Precision, LoadMethods.Sequence_Precision);
            sequence.AddLoadMethod(conditions.All.ExceptAzure.More11, ObjProperty.Infos.Scale, LoadMethods.Sequence_Scale);
            // CurrentValue and SequenceCurrentValue are two distinct properties, each with its own
            // method.
            sequence.AddLoadMethod(conditions.All.ExceptAzure.More11, ObjProperty.Infos.CurrentValue, LoadMethods.Sequence_CurrentValue);
            sequence.AddLoadMethod(conditions.All.ExceptAzure.More11, ObjProperty.Infos.SequenceCurrentValue, LoadMethods.Sequence_SequenceCurrentValue);
            sequence.AddLoadMethod(conditions.All.ExceptAzure.More11, ObjProperty.Infos.SequenceIncrementBy, LoadMethods.Sequence_SequenceIncrementBy);
            sequence.AddLoadMethod(conditions.All.ExceptAzure.More11, ObjProperty.Infos.MinValue, LoadMethods.Sequence.MinValue);
            sequence.AddLoadMethod(conditions.All.ExceptAzure.More11, ObjProperty.Infos.MaxValue, LoadMethods.Sequence.MaxValue);
            sequence.AddLoadMethod(conditions.All.ExceptAzure.More11, ObjProperty.Infos.Cycle, LoadMethods.Sequence_Cycle);
            sequence.AddLoadMethod(conditions.All.ExceptAzure.More11, ObjProperty.Infos.Cache, LoadMethods.Sequence_Cache);
            sequence.AddLoadMethod(conditions.All.ExceptAzure.More11, ObjProperty.Infos.CacheSize, LoadMethods.Sequence_CacheSize);

            // XML schema collections are ExceptAzure.More9 throughout, with AuthorizationPrincipal
            // split by load type and Body single.
            var xmlSchemaCollection = generator.GetLoadMethodSetter(ObjType.Infos.XmlSchemaCollection);
            xmlSchemaCollection.AddLoadMethod(conditions.FullLoad.ExceptAzure.More9, ObjProperty.Infos.AuthorizationPrincipal, LoadMethods.XmlSchemaCollection_AuthorizationPrincipal_FullLoadAllMore9);
            xmlSchemaCollection.AddLoadMethod(conditions.GranularLoad.ExceptAzure.More9, ObjProperty.Infos.AuthorizationPrincipal, LoadMethods.XmlSchemaCollection_AuthorizationPrincipal_GranularLoadAllMore9);
            xmlSchemaCollection.AddLoadMethod(conditions.All.ExceptAzure.More9, ObjProperty.Infos.Body, LoadMethods.XmlSchemaCollection_Body);
        }

        /// <summary>The item types of the SQL (not CLR) types: system ones with and without parameters, user ones and table types.</summary>
        private static readonly int[] SQLTypes = { 387, 389, 645, 646 };

        #endregion

        #region Indexes, keys, foreign keys and statistics

        /// <summary>Indexes (with their spatial tessellations), keys, foreign keys and statistics.</summary>
        private static void FillIndexes(ILoadDivisorConditions<LoadConditions> conditions,
            PropertyLoaderTypeSetGenerator<LoadConditions, ModelConditions, PropertyHolderContext, FieldIndexes, LoadContext> generator)
        {
            // Index SubType and most flags apply to every edition from More8. The locking, fill
            // factor and padding options are limited to ExceptAzure. IndexFilter starts at More10.
            var index = generator.GetLoadMethodSetter(ObjType.Infos.Index);
            index.AddLoadMethod(conditions.All.All.More8, ObjProperty.Infos.SubType, LoadMethods.Index.SubType);
            index.AddLoadMethod(conditions.All.ExceptAzure.More8, ObjProperty.Infos.AllowPageLocks, LoadMethods.Index_AllowPageLocks);
            index.AddLoadMethod(conditions.All.ExceptAzure.More8, ObjProperty.Infos.AllowRowLocks, LoadMethods.Index_AllowRowLocks);
            index.AddLoadMethod(conditions.All.ExceptAzure.More8, ObjProperty.Infos.FillFactor, LoadMethods.Index_FillFactor);
            index.AddLoadMethod(conditions.All.ExceptAzure.More8, ObjProperty.Infos.IsPadded, LoadMethods.Index_IsPadded);
            index.AddLoadMethod(conditions.All.All.More8, ObjProperty.Infos.IsDisabled, LoadMethods.Index_IsDisabled);
            index.AddLoadMethod(conditions.All.All.More8, ObjProperty.Infos.NoStatsRecompute, LoadMethods.Index_NoStatsRecompute);
            index.AddLoadMethod(conditions.All.All.More8, ObjProperty.Infos.IgnoreDupKey, LoadMethods.Index_IgnoreDupKey);
            index.AddLoadMethod(conditions.All.All.More8, ObjProperty.Infos.IsClustered, LoadMethods.Index_IsClustered);
            index.AddLoadMethod(conditions.All.All.More8, ObjProperty.Infos.IsUnique, LoadMethods.Index_IsUnique);
            index.AddLoadMethod(conditions.All.All.More10, ObjProperty.Infos.IndexFilter, LoadMethods.Index_IndexFilter);
            // Dataspace repeats the LOBDataspace layout of tables: one full-load method for More8,
            // and granular methods split into Only8 and More9.
            index.AddLoadMethod(conditions.FullLoad.ExceptAzure.More8, ObjProperty.Infos.Dataspace, LoadMethods.Index_Dataspace_FullLoadExceptAzureMore8);
            index.AddLoadMethod(conditions.GranularLoad.ExceptAzure.Only8, ObjProperty.Infos.Dataspace, LoadMethods.Index_Dataspace_GranularLoadExceptAzureOnly8);
            index.AddLoadMethod(conditions.GranularLoad.ExceptAzure.More9, ObjProperty.Infos.Dataspace, LoadMethods.Index_Dataspace_GranularLoadExceptAzureMore9);
            // Both XML index properties use methods from the nested LoadMethods.Index class, for
            // ExceptAzure.More9.
            index.AddLoadMethod(conditions.All.ExceptAzure.More9, ObjProperty.Infos.PrimaryXmlIndex, LoadMethods.Index.PrimaryXmlIndex);
            index.AddLoadMethod(conditions.All.ExceptAzure.More9, ObjProperty.Infos.XmlSecondaryIndexType, LoadMethods.Index.XmlSecondaryIndexType);
            // tessellations is the load script info that every spatial entry below passes before
            // its property. All ten spatial properties share ExceptAzure.More10.
            var tessellations = Snapshot.Declarations.LoadScripts.Infos.SpatialIndexTessellations;
            index.AddLoadMethod(conditions.All.ExceptAzure.More10, tessellations, ObjProperty.Infos.BoundingBoxXMax, LoadMethods.Index_BoundingBoxXMax);
            index.AddLoadMethod(conditions.All.ExceptAzure.More10, tessellations, ObjProperty.Infos.BoundingBoxXMin, LoadMethods.Index_BoundingBoxXMin);
            index.AddLoadMethod(conditions.All.ExceptAzure.More10, tessellations, ObjProperty.Infos.BoundingBoxYMax, LoadMethods.Index_BoundingBoxYMax);
            index.AddLoadMethod(conditions.All.ExceptAzure.More10, tessellations, ObjProperty.Infos.BoundingBoxYMin, LoadMethods.Index_BoundingBoxYMin);
            index.AddLoadMethod(conditions.All.ExceptAzure.More10, tessellations, ObjProperty.Infos.CellsPerObject, LoadMethods.Index_CellsPerObject);
            index.AddLoadMethod(conditions.All.ExceptAzure.More10, tessellations, ObjProperty.Infos.Level1Grid, LoadMethods.Index_Level1Grid);
            index.AddLoadMethod(conditions.All.ExceptAzure.More10, tessellations, ObjProperty.Infos.Level2Grid, LoadMethods.Index_Level2Grid);
            index.AddLoadMethod(conditions.All.ExceptAzure.More10, tessellations, ObjProperty.Infos.Level3Grid, LoadMethods.Index_Level3Grid);
            index.AddLoadMethod(conditions.All.ExceptAzure.More10, tessellations, ObjProperty.Infos.Level4Grid, LoadMethods.Index_Level4Grid);
            index.AddLoadMethod(conditions.All.ExceptAzure.More10, tessellations, ObjProperty.Infos.TessellationScheme, LoadMethods.Index.TessellationScheme);

            // Key entries: SubType and IsSystemNamed for every edition from More8, and
            // IsFileTableConstraint from ExceptAzure.More11.
            var key = generator.GetLoadMethodSetter(ObjType.Infos.Key);
            key.AddLoadMethod(conditions.All.All.More8, ObjProperty.Infos.SubType, LoadMethods.Key.SubType);
            key.AddLoadMethod(conditions.All.ExceptAzure.More11, ObjProperty.Infos.IsFileTableConstraint, LoadMethods.Key_IsFileTableConstraint);
            key.AddLoadMethod(conditions.All.All.More8, ObjProperty.Infos.IsSystemNamed, LoadMethods.Key_IsSystemNamed);

            // The action and flag properties need one method each. The two reference properties,
            // RefTable and ReferencedIndex, split by load type. Their methods mix flat names with
            // the nested LoadMethods.ForeignKey class.
            var foreignKey = generator.GetLoadMethodSetter(ObjType.Infos.ForeignKey);
            foreignKey.AddLoadMethod(conditions.All.All.More8, ObjProperty.Infos.DeleteRefAction, LoadMethods.ForeignKey_DeleteRefAction);
            foreignKey.AddLoadMethod(conditions.All.All.More8, ObjProperty.Infos.UpdateRefAction, LoadMethods.ForeignKey_UpdateRefAction);
            foreignKey.AddLoadMethod(conditions.All.All.More8, ObjProperty.Infos.IsDisabled, LoadMethods.ForeignKey_IsDisabled);
            foreignKey.AddLoadMethod(conditions.All.ExceptAzure.More11, ObjProperty.Infos.IsFileTableConstraint, LoadMethods.ForeignKey_IsFileTableConstraint);
            foreignKey.AddLoadMethod(conditions.All.ExceptAzure.More8, ObjProperty.Infos.IsNotForReplication, LoadMethods.ForeignKey_IsNotForReplication);
            foreignKey.AddLoadMethod(conditions.All.All.More8, ObjProperty.Infos.IsNotTrusted, LoadMethods.ForeignKey_IsNotTrusted);
            foreignKey.AddLoadMethod(conditions.All.All.More8, ObjProperty.Infos.IsSystemNamed, LoadMethods.ForeignKey_IsSystemNamed);
            foreignKey.AddLoadMethod(conditions.FullLoad.All.More8, ObjProperty.Infos.RefTable, LoadMethods.ForeignKey_RefTable_FullLoadAllMore8);
            foreignKey.AddLoadMethod(conditions.GranularLoad.All.More8, ObjProperty.Infos.RefTable, LoadMethods.ForeignKey.RefTable_Granular);
            foreignKey.AddLoadMethod(conditions.FullLoad.All.More8, ObjProperty.Infos.ReferencedIndex, LoadMethods.ForeignKey.ReferencedIndex_FullLoad);
            foreignKey.AddLoadMethod(conditions.GranularLoad.All.More8, ObjProperty.Infos.ReferencedIndex, LoadMethods.ForeignKey.ReferencedIndex_Granular);

            // Statistics have two properties; StatisticFilter starts at More10.
            var statistic = generator.GetLoadMethodSetter(ObjType.Infos.Statistic);
            statistic.AddLoadMethod(conditions.All.All.More8, ObjProperty.Infos.NoStatsRecompute, LoadMethods.Statistic_NoStatsRecompute);
            statistic.AddLoadMethod(conditions.All.All.More10, ObjProperty.Infos.StatisticFilter, LoadMethods.Statistic_StatisticFilter);
        }

        #endregion

        #region Views, procedures, functions, triggers, parameters and module bodies

        /// <summary>Views, SQL procedures and functions, numbered procedures, triggers, parameters and the module bodies (ObjectBodies rows).</summary>
        private static void FillModules(ILoadDivisorConditions<LoadConditions> conditions,
            PropertyLoaderTypeSetGenerator<LoadConditions, ModelConditions, PropertyHolderContext, FieldIndexes, LoadContext> generator)
        {
            // bodies is the ObjectBodies load script info. Entries that pass it name that script
            // before the property. In this method, views, SQL procedures and functions, SQL DML
            // triggers, rules, bound defaults and the Only8 numbered-procedure entries pass it.
            // DDL triggers and parameters do not.
            var bodies = Snapshot.Declarations.LoadScripts.Infos.ObjectBodies;

            // View AuthorizationPrincipal passes no script and splits by load type. Every other
            // view property goes through bodies. Body starts at More9, the flags start at More8,
            // and Encrypted is limited to ExceptAzure.
            var view = generator.GetLoadMethodSetter(ObjType.Infos.View);
            view.AddLoadMethod(conditions.FullLoad.All.More9, ObjProperty.Infos.AuthorizationPrincipal, LoadMethods.View_AuthorizationPrincipal_FullLoadAllMore9);
            view.AddLoadMethod(conditions.GranularLoad.All.More9, ObjProperty.Infos.AuthorizationPrincipal, LoadMethods.View_AuthorizationPrincipal_GranularLoadAllMore9);
            view.AddLoadMethod(conditions.All.All.More9, bodies, ObjProperty.Infos.Body, LoadMethods.View_Body_AllAllMore9);
            view.AddLoadMethod(conditions.All.All.More8, bodies, ObjProperty.Infos.AnsiNulls, LoadMethods.View_AnsiNulls);
            view.AddLoadMethod(conditions.All.All.More8, bodies, ObjProperty.Infos.QuotedIdentifier, LoadMethods.View_QuotedIdentifier);
            view.AddLoadMethod(conditions.All.ExceptAzure.More8, bodies, ObjProperty.Infos.Encrypted, LoadMethods.View_Encrypted_AllExceptAzureMore8);
            view.AddLoadMethod(conditions.All.All.More8, bodies, ObjProperty.Infos.Schemabound, LoadMethods.View_Schemabound_AllAllMore8);

            // SubType is the only procedure entry without the SQLModules filter. Every other entry
            // here only matches item values 131 and 133. CLR procedures, registered in
            // FillAssemblies, use 67 instead. ExecutePrincipal splits by load type, while
            // ExecutePrincipalType does not.
            var procedure = generator.GetLoadMethodSetter(ObjType.Infos.Procedure);
            procedure.AddLoadMethod(conditions.All.All.More8, ObjProperty.Infos.SubType, LoadMethods.Procedure.SubType);
            procedure.AddLoadMethod(conditions.FullLoad.All.More9, ObjProperty.Infos.AuthorizationPrincipal, LoadMethods.ProcedureSQL_AuthorizationPrincipal_FullLoadAllMore9, SQLModules);
            procedure.AddLoadMethod(conditions.GranularLoad.All.More9, ObjProperty.Infos.AuthorizationPrincipal, LoadMethods.ProcedureSQL_AuthorizationPrincipal_GranularLoadAllMore9, SQLModules);
            procedure.AddLoadMethod(conditions.All.All.More9, bodies, ObjProperty.Infos.Body, LoadMethods.ProcedureSQL_Body_AllAllMore9, SQLModules);
            procedure.AddLoadMethod(conditions.All.All.More8, bodies, ObjProperty.Infos.AnsiNulls, LoadMethods.ProcedureSQL_AnsiNulls, SQLModules);
            procedure.AddLoadMethod(conditions.All.All.More8, bodies, ObjProperty.Infos.QuotedIdentifier, LoadMethods.ProcedureSQL_QuotedIdentifier, SQLModules);
            procedure.AddLoadMethod(conditions.All.All.More8, bodies, ObjProperty.Infos.Encrypted, LoadMethods.ProcedureSQL_Encrypted_AllAllMore8, SQLModules);
            procedure.AddLoadMethod(conditions.FullLoad.All.More9, bodies, ObjProperty.Infos.ExecutePrincipal, LoadMethods.ProcedureSQL_ExecutePrincipal_FullLoadAllMore9, SQLModules);
            procedure.AddLoadMethod(conditions.GranularLoad.All.More9, bodies, ObjProperty.Infos.ExecutePrincipal, LoadMethods.ProcedureSQL_ExecutePrincipal_GranularLoadAllMore9, SQLModules);
            procedure.AddLoadMethod(conditions.All.All.More9, bodies, ObjProperty.Infos.ExecutePrincipalType, LoadMethods.ProcedureSQL_ExecutePrincipalType, SQLModules);

            // Numbered procedures switch sources at the version boundary. In Only8 the three flags
            // come through bodies for every edition. From More9 outside Azure, the flags and Body
            // are registered without a script. No Body entry exists for Only8.
            var numberedProcedure = generator.GetLoadMethodSetter(ObjType.Infos.NumberedProcedure);
            numberedProcedure.AddLoadMethod(conditions.All.All.Only8, bodies, ObjProperty.Infos.AnsiNulls, LoadMethods.NumberedProcedure_AnsiNulls_AllAllOnly8);
            numberedProcedure.AddLoadMethod(conditions.All.All.Only8, bodies, ObjProperty.Infos.QuotedIdentifier, LoadMethods.NumberedProcedure_QuotedIdentifier_AllAllOnly8);
            numberedProcedure.AddLoadMethod(conditions.All.All.Only8, bodies, ObjProperty.Infos.Encrypted, LoadMethods.NumberedProcedure_Encrypted_AllAllOnly8);
            numberedProcedure.AddLoadMethod(conditions.All.ExceptAzure.More9, ObjProperty.Infos.Body, LoadMethods.NumberedProcedure_Body_AllExceptAzureMore9);
            numberedProcedure.AddLoadMethod(conditions.All.ExceptAzure.More9, ObjProperty.Infos.AnsiNulls, LoadMethods.NumberedProcedure_AnsiNulls_AllExceptAzureMore9);
            numberedProcedure.AddLoadMethod(conditions.All.ExceptAzure.More9, ObjProperty.Infos.QuotedIdentifier, LoadMethods.NumberedProcedure_QuotedIdentifier_AllExceptAzureMore9);
            numberedProcedure.AddLoadMethod(conditions.All.ExceptAzure.More9, ObjProperty.Infos.Encrypted, LoadMethods.NumberedProcedure_Encrypted_AllExceptAzureMore9);

            // Function SubType has no item filter. Inline uses SQLModules but no script. The
            // remaining SQL function entries pass bodies and SQLModules, and NullOnNullInput joins
            // from More9.
            var function = generator.GetLoadMethodSetter(ObjType.Infos.Function);
            function.AddLoadMethod(conditions.All.All.More8, ObjProperty.Infos.SubType, LoadMethods.Function.SubType);
            function.AddLoadMethod(conditions.All.All.More8, ObjProperty.Infos.Inline, LoadMethods.Function.Inline, SQLModules);
            function.AddLoadMethod(conditions.FullLoad.All.More9, ObjProperty.Infos.AuthorizationPrincipal, LoadMethods.FunctionSQL_AuthorizationPrincipal_FullLoadAllMore9, SQLModules);
            function.AddLoadMethod(conditions.GranularLoad.All.More9, ObjProperty.Infos.AuthorizationPrincipal, LoadMethods.FunctionSQL_AuthorizationPrincipal_GranularLoadAllMore9, SQLModules);
            function.AddLoadMethod(conditions.All.All.More9, bodies, ObjProperty.Infos.Body, LoadMethods.FunctionSQL_Body_AllAllMore9, SQLModules);
            function.AddLoadMethod(conditions.All.All.More8, bodies, ObjProperty.Infos.AnsiNulls, LoadMethods.FunctionSQL_AnsiNulls, SQLModules);
            function.AddLoadMethod(conditions.All.All.More8, bodies, ObjProperty.Infos.QuotedIdentifier, LoadMethods.FunctionSQL_QuotedIdentifier, SQLModules);
            function.AddLoadMethod(conditions.All.All.More8, bodies, ObjProperty.Infos.Encrypted, LoadMethods.FunctionSQL_Encrypted, SQLModules);
            function.AddLoadMethod(conditions.All.All.More8, bodies, ObjProperty.Infos.Schemabound, LoadMethods.FunctionSQL_Schemabound, SQLModules);
            function.AddLoadMethod(conditions.All.All.More9, bodies, ObjProperty.Infos.NullOnNullInput, LoadMethods.FunctionSQL_NullOnNullInput, SQLModules);
            function.AddLoadMethod(conditions.FullLoad.All.More9, bodies, ObjProperty.Infos.ExecutePrincipal, LoadMethods.FunctionSQL_ExecutePrincipal_FullLoadAllMore9, SQLModules);
            function.AddLoadMethod(conditions.GranularLoad.All.More9, bodies, ObjProperty.Infos.ExecutePrincipal, LoadMethods.FunctionSQL_ExecutePrincipal_GranularLoadAllMore9, SQLModules);
            function.AddLoadMethod(conditions.All.All.More9, bodies, ObjProperty.Infos.ExecutePrincipalType, LoadMethods.FunctionSQL_ExecutePrincipalType, SQLModules);

            // SQL DML trigger entries pass the single value SQLLanguage rather than an array.
            // Unlike procedures, Encrypted and ExecutePrincipalType are also split by load type
            // here.
            var dmlTrigger = generator.GetLoadMethodSetter(ObjType.Infos.DMLTrigger);
            dmlTrigger.AddLoadMethod(conditions.All.All.More8, ObjProperty.Infos.IsDisabled, LoadMethods.DMLTriggerSQL_IsDisabled, SQLLanguage);
            dmlTrigger.AddLoadMethod(conditions.All.All.More8, ObjProperty.Infos.IsNotForReplication, LoadMethods.DMLTriggerSQL_IsNotForReplication, SQLLanguage);
            dmlTrigger.AddLoadMethod(conditions.All.All.More8, ObjProperty.Infos.TriggerExecuteType, LoadMethods.DMLTriggerSQL_TriggerExecuteType, SQLLanguage);
            // Body, AnsiNulls and QuotedIdentifier come through bodies from More8, earlier than
            // the More9 Body of views and SQL modules.
            dmlTrigger.AddLoadMethod(conditions.All.All.More8, bodies, ObjProperty.Infos.Body, LoadMethods.DMLTriggerSQL_Body, SQLLanguage);
            dmlTrigger.AddLoadMethod(conditions.All.All.More8, bodies, ObjProperty.Infos.AnsiNulls, LoadMethods.DMLTriggerSQL_AnsiNulls, SQLLanguage);
            dmlTrigger.AddLoadMethod(conditions.All.All.More8, bodies, ObjProperty.Infos.QuotedIdentifier, LoadMethods.DMLTriggerSQL_QuotedIdentifier, SQLLanguage);
            dmlTrigger.AddLoadMethod(conditions.FullLoad.All.More8, bodies, ObjProperty.Infos.Encrypted, LoadMethods.DMLTriggerSQL_Encrypted_FullLoadAllMore8, SQLLanguage);
            dmlTrigger.AddLoadMethod(conditions.GranularLoad.All.More8, bodies, ObjProperty.Infos.Encrypted, LoadMethods.DMLTriggerSQL_Encrypted_GranularLoadAllMore8, SQLLanguage);
            dmlTrigger.AddLoadMethod(conditions.FullLoad.All.More9, bodies, ObjProperty.Infos.ExecutePrincipal, LoadMethods.DMLTriggerSQL_ExecutePrincipal_FullLoadAllMore9, SQLLanguage);
            dmlTrigger.AddLoadMethod(conditions.GranularLoad.All.More9, bodies, ObjProperty.Infos.ExecutePrincipal, LoadMethods.DMLTriggerSQL_ExecutePrincipal_GranularLoadAllMore9, SQLLanguage);
            dmlTrigger.AddLoadMethod(conditions.FullLoad.All.More9, bodies, ObjProperty.Infos.ExecutePrincipalType, LoadMethods.DMLTriggerSQL_ExecutePrincipalType_FullLoadAllMore9, SQLLanguage);
            dmlTrigger.AddLoadMethod(conditions.GranularLoad.All.More9, bodies, ObjProperty.Infos.ExecutePrincipalType, LoadMethods.DMLTriggerSQL_ExecutePrincipalType_GranularLoadAllMore9, SQLLanguage);

            // SQL DDL triggers start at More9 and pass no script. Only ExecutePrincipal is split
            // by load type.
            var ddlTrigger = generator.GetLoadMethodSetter(ObjType.Infos.DDLTrigger);
            ddlTrigger.AddLoadMethod(conditions.All.All.More9, ObjProperty.Infos.Body, LoadMethods.DDLTriggerSQL_Body, SQLLanguage);
            ddlTrigger.AddLoadMethod(conditions.All.All.More9, ObjProperty.Infos.AnsiNulls, LoadMethods.DDLTriggerSQL_AnsiNulls, SQLLanguage);
            ddlTrigger.AddLoadMethod(conditions.All.All.More9, ObjProperty.Infos.QuotedIdentifier, LoadMethods.DDLTriggerSQL_QuotedIdentifier, SQLLanguage);
            ddlTrigger.AddLoadMethod(conditions.All.All.More9, ObjProperty.Infos.Encrypted, LoadMethods.DDLTriggerSQL_Encrypted, SQLLanguage);
            ddlTrigger.AddLoadMethod(conditions.All.All.More9, ObjProperty.Infos.IsDisabled, LoadMethods.DDLTriggerSQL_IsDisabled, SQLLanguage);
            ddlTrigger.AddLoadMethod(conditions.FullLoad.All.More9, ObjProperty.Infos.ExecutePrincipal, LoadMethods.DDLTriggerSQL_ExecutePrincipal_FullLoadAllMore9, SQLLanguage);
            ddlTrigger.AddLoadMethod(conditions.GranularLoad.All.More9, ObjProperty.Infos.ExecutePrincipal, LoadMethods.DDLTriggerSQL_ExecutePrincipal_GranularLoadAllMore9, SQLLanguage);
            ddlTrigger.AddLoadMethod(conditions.All.All.More9, ObjProperty.Infos.ExecutePrincipalType, LoadMethods.DDLTriggerSQL_ExecutePrincipalType, SQLLanguage);

            // Rules and bound defaults are ExceptAzure only and read Body through bodies from
            // More8, together with the two session flags.
            var rule = generator.GetLoadMethodSetter(ObjType.Infos.Rule);
            rule.AddLoadMethod(conditions.All.ExceptAzure.More8, bodies, ObjProperty.Infos.Body, LoadMethods.Rule_Body);
            rule.AddLoadMethod(conditions.All.ExceptAzure.More8, bodies, ObjProperty.Infos.AnsiNulls, LoadMethods.Rule_AnsiNulls);
            rule.AddLoadMethod(conditions.All.ExceptAzure.More8, bodies, ObjProperty.Infos.QuotedIdentifier, LoadMethods.Rule_QuotedIdentifier);

            // ObjType.Infos.Default is the bound default object. The local name boundDefault keeps
            // it apart from the DRI default registered in FillTables.
            var boundDefault = generator.GetLoadMethodSetter(ObjType.Infos.Default);
            boundDefault.AddLoadMethod(conditions.All.ExceptAzure.More8, bodies, ObjProperty.Infos.Body, LoadMethods.Default_Body);
            boundDefault.AddLoadMethod(conditions.All.ExceptAzure.More8, bodies, ObjProperty.Infos.AnsiNulls, LoadMethods.Default_AnsiNulls);
            boundDefault.AddLoadMethod(conditions.All.ExceptAzure.More8, bodies, ObjProperty.Infos.QuotedIdentifier, LoadMethods.Default_QuotedIdentifier);

            // Parameter entries have no item filter and no script. Type and XmlCollection split by
            // load type, DefaultValue starts at More9, and the XML properties are ExceptAzure
            // only.
            var parameter = generator.GetLoadMethodSetter(ObjType.Infos.Parameter);
            parameter.AddLoadMethod(conditions.All.All.More8, ObjProperty.Infos.SubType, LoadMethods.Parameter.SubType);
            parameter.AddLoadMethod(conditions.All.All.More8, ObjProperty.Infos.NativeType, LoadMethods.Parameter.SystemType);
            parameter.AddLoadMethod(conditions.All.All.More8, ObjProperty.Infos.OrderIndex, LoadMethods.Parameter_OrderIndex);
            parameter.AddLoadMethod(conditions.FullLoad.All.More8, ObjProperty.Infos.Type, LoadMethods.Parameter_Type_FullLoadAllMore8);
            parameter.AddLoadMethod(conditions.GranularLoad.All.More8, ObjProperty.Infos.Type, LoadMethods.Parameter_Type_GranularLoadAllMore8);
            parameter.AddLoadMethod(conditions.All.All.More8, ObjProperty.Infos.Length, LoadMethods.Parameter.Length);
            parameter.AddLoadMethod(conditions.All.All.More8, ObjProperty.Infos.Precision, LoadMethods.Parameter_Precision);
            parameter.AddLoadMethod(conditions.All.All.More8, ObjProperty.Infos.Scale, LoadMethods.Parameter_Scale);
            parameter.AddLoadMethod(conditions.All.All.More9, ObjProperty.Infos.DefaultValue, LoadMethods.Parameter.DefaultValue);
            parameter.AddLoadMethod(conditions.All.ExceptAzure.More9, ObjProperty.Infos.IsXMLDocument, LoadMethods.Parameter_IsXMLDocument);
            parameter.AddLoadMethod(conditions.FullLoad.ExceptAzure.More9, ObjProperty.Infos.XmlCollection, LoadMethods.Parameter_XmlCollection_FullLoadExceptAzureMore9);
            parameter.AddLoadMethod(conditions.GranularLoad.ExceptAzure.More9, ObjProperty.Infos.XmlCollection, LoadMethods.Parameter_XmlCollection_GranularLoadExceptAzureMore9);
        }

        /// <summary>The item types of SQL (not CLR) procedures and functions; the SQL item type of triggers.</summary>
        private static readonly int[] SQLModules = { 131, 133 };
        /// <summary>
        /// Passed as a single trailing value by every SQL DML and DDL trigger entry in FillModules.
        /// CLRLanguage is the matching value for the CLR trigger entries.
        /// </summary>
        private const int SQLLanguage = 128;

        #endregion

        #region Assemblies and CLR objects

        /// <summary>Assemblies, their files and the CLR objects: types, aggregates, functions, procedures and triggers.</summary>
        private static void FillAssemblies(ILoadDivisorConditions<LoadConditions> conditions,
            PropertyLoaderTypeSetGenerator<LoadConditions, ModelConditions, PropertyHolderContext, FieldIndexes, LoadContext> generator)
        {
            // Assembly Define, CLRName, IsVisible and PermissionSet apply to every edition from
            // More9. AuthorizationPrincipal is ExceptAzure only and split by load type.
            var assembly = generator.GetLoadMethodSetter(ObjType.Infos.Assembly);
            assembly.AddLoadMethod(conditions.All.All.More9, ObjProperty.Infos.Define, LoadMethods.Assembly_Define);
            assembly.AddLoadMethod(conditions.FullLoad.ExceptAzure.More9, ObjProperty.Infos.AuthorizationPrincipal, LoadMethods.Assembly_AuthorizationPrincipal_FullLoadExceptAzureMore9);
            assembly.AddLoadMethod(conditions.GranularLoad.ExceptAzure.More9, ObjProperty.Infos.AuthorizationPrincipal, LoadMethods.Assembly_AuthorizationPrincipal_GranularLoadExceptAzureMore9);
            assembly.AddLoadMethod(conditions.All.All.More9, ObjProperty.Infos.CLRName, LoadMethods.Assembly_CLRName);
            assembly.AddLoadMethod(conditions.All.All.More9, ObjProperty.Infos.IsVisible, LoadMethods.Assembly_IsVisible);
            assembly.AddLoadMethod(conditions.All.All.More9, ObjProperty.Infos.PermissionSet, LoadMethods.Assembly.PermissionSet);

            // All assembly file entries are ExceptAzure.More9. Name is further limited to item
            // value 3, while SubType and Content list no item type.
            var assemblyFile = generator.GetLoadMethodSetter(ObjType.Infos.AssemblyFile);
            assemblyFile.AddLoadMethod(conditions.All.ExceptAzure.More9, ObjProperty.Infos.SubType, LoadMethods.AssemblyFile.SubType);
            assemblyFile.AddLoadMethod(conditions.All.ExceptAzure.More9, ObjProperty.Infos.Content, LoadMethods.AssemblyFile_Content);
            assemblyFile.AddLoadMethod(conditions.All.ExceptAzure.More9, ObjProperty.Infos.Name, LoadMethods.AssemblyFileDLL_Name, 3);

            // Aggregates: Assembly and AuthorizationPrincipal split by load type; Class uses one
            // method. All are ExceptAzure.More9.
            var aggregate = generator.GetLoadMethodSetter(ObjType.Infos.Aggregate);
            aggregate.AddLoadMethod(conditions.FullLoad.ExceptAzure.More9, ObjProperty.Infos.Assembly, LoadMethods.Aggregate_Assembly_FullLoadExceptAzureMore9);
            aggregate.AddLoadMethod(conditions.GranularLoad.ExceptAzure.More9, ObjProperty.Infos.Assembly, LoadMethods.Aggregate_Assembly_GranularLoadExceptAzureMore9);
            aggregate.AddLoadMethod(conditions.FullLoad.ExceptAzure.More9, ObjProperty.Infos.AuthorizationPrincipal, LoadMethods.Aggregate_AuthorizationPrincipal_FullLoadExceptAzureMore9);
            aggregate.AddLoadMethod(conditions.GranularLoad.ExceptAzure.More9, ObjProperty.Infos.AuthorizationPrincipal, LoadMethods.Aggregate_AuthorizationPrincipal_GranularLoadExceptAzureMore9);
            aggregate.AddLoadMethod(conditions.All.ExceptAzure.More9, ObjProperty.Infos.Class, LoadMethods.Aggregate_Class);

            // A second setter request for ObjType.Infos.Type. Entries here add the CLR side next
            // to the SQL entries made in FillTables.
            var type = generator.GetLoadMethodSetter(ObjType.Infos.Type);
            // The script here is the CLRTypes member of LoadScripts.Infos. It is not the CLRTypes
            // int array used as the filter on the next lines, though both share one simple name.
            type.AddLoadMethod(conditions.All.All.More9, Snapshot.Declarations.LoadScripts.Infos.CLRTypes, ObjProperty.Infos.SubType, LoadMethods.Type.SubType);
            type.AddLoadMethod(conditions.All.All.More9, ObjProperty.Infos.NativeType, LoadMethods.Type.CLR_SystemType, CLRTypes);
            // CLR type AuthorizationPrincipal applies to every edition, while Assembly, Class and
            // the two layout flags are ExceptAzure only. Every entry after SubType is limited to
            // the CLRTypes item values.
            type.AddLoadMethod(conditions.FullLoad.All.More9, ObjProperty.Infos.AuthorizationPrincipal, LoadMethods.TypeCLR_AuthorizationPrincipal_FullLoadAllMore9, CLRTypes);
            type.AddLoadMethod(conditions.GranularLoad.All.More9, ObjProperty.Infos.AuthorizationPrincipal, LoadMethods.TypeCLR_AuthorizationPrincipal_GranularLoadAllMore9, CLRTypes);
            type.AddLoadMethod(conditions.FullLoad.ExceptAzure.More9, ObjProperty.Infos.Assembly, LoadMethods.TypeCLR_Assembly_FullLoadExceptAzureMore9, CLRTypes);
            type.AddLoadMethod(conditions.GranularLoad.ExceptAzure.More9, ObjProperty.Infos.Assembly, LoadMethods.TypeCLR_Assembly_GranularLoadExceptAzureMore9, CLRTypes);
            type.AddLoadMethod(conditions.All.ExceptAzure.More9, ObjProperty.Infos.Class, LoadMethods.TypeCLR_Class_AllExceptAzureMore9, CLRTypes);
            type.AddLoadMethod(conditions.All.ExceptAzure.More9, ObjProperty.Infos.IsBinaryOrdered, LoadMethods.TypeCLR_IsBinaryOrdered_AllExceptAzureMore9, CLRTypes);
            type.AddLoadMethod(conditions.All.ExceptAzure.More9, ObjProperty.Infos.IsFixedLength, LoadMethods.TypeCLR_IsFixedLength_AllExceptAzureMore9, CLRTypes);

            // Every CLR function entry is ExceptAzure.More9 and filtered by CLRModules. Assembly,
            // AuthorizationPrincipal and ExecutePrincipal split by load type.
            var function = generator.GetLoadMethodSetter(ObjType.Infos.Function);
            function.AddLoadMethod(conditions.FullLoad.ExceptAzure.More9, ObjProperty.Infos.Assembly, LoadMethods.FunctionCLR_Assembly_FullLoadExceptAzureMore9, CLRModules);
            function.AddLoadMethod(conditions.GranularLoad.ExceptAzure.More9, ObjProperty.Infos.Assembly, LoadMethods.FunctionCLR_Assembly_GranularLoadExceptAzureMore9, CLRModules);
            function.AddLoadMethod(conditions.FullLoad.ExceptAzure.More9, ObjProperty.Infos.AuthorizationPrincipal, LoadMethods.FunctionCLR_AuthorizationPrincipal_FullLoadExceptAzureMore9, CLRModules);
            function.AddLoadMethod(conditions.GranularLoad.ExceptAzure.More9, ObjProperty.Infos.AuthorizationPrincipal, LoadMethods.FunctionCLR_AuthorizationPrincipal_GranularLoadExceptAzureMore9, CLRModules);
            function.AddLoadMethod(conditions.FullLoad.ExceptAzure.More9, ObjProperty.Infos.ExecutePrincipal, LoadMethods.FunctionCLR_ExecutePrincipal_FullLoadExceptAzureMore9, CLRModules);
            function.AddLoadMethod(conditions.GranularLoad.ExceptAzure.More9, ObjProperty.Infos.ExecutePrincipal, LoadMethods.FunctionCLR_ExecutePrincipal_GranularLoadExceptAzureMore9, CLRModules);
            function.AddLoadMethod(conditions.All.ExceptAzure.More9, ObjProperty.Infos.ExecutePrincipalType, LoadMethods.FunctionCLR_ExecutePrincipalType, CLRModules);
            function.AddLoadMethod(conditions.All.ExceptAzure.More9, ObjProperty.Infos.Class, LoadMethods.FunctionCLR_Class, CLRModules);
            function.AddLoadMethod(conditions.All.ExceptAzure.More9, ObjProperty.Infos.Method, LoadMethods.FunctionCLR_Method, CLRModules);
            function.AddLoadMethod(conditions.All.ExceptAzure.More9, ObjProperty.Infos.NullOnNullInput, LoadMethods.FunctionCLR_NullOnNullInput, CLRModules);

            // CLR procedure entries pass the single item value 67 instead of an array. Otherwise
            // they mirror the CLR function block, apart from NullOnNullInput.
            var procedure = generator.GetLoadMethodSetter(ObjType.Infos.Procedure);
            procedure.AddLoadMethod(conditions.FullLoad.ExceptAzure.More9, ObjProperty.Infos.Assembly, LoadMethods.ProcedureCLR_Assembly_FullLoadExceptAzureMore9, 67);
            procedure.AddLoadMethod(conditions.GranularLoad.ExceptAzure.More9, ObjProperty.Infos.Assembly, LoadMethods.ProcedureCLR_Assembly_GranularLoadExceptAzureMore9, 67);
            procedure.AddLoadMethod(conditions.FullLoad.ExceptAzure.More9, ObjProperty.Infos.AuthorizationPrincipal, LoadMethods.ProcedureCLR_AuthorizationPrincipal_FullLoadExceptAzureMore9, 67);
            procedure.AddLoadMethod(conditions.GranularLoad.ExceptAzure.More9, ObjProperty.Infos.AuthorizationPrincipal, LoadMethods.ProcedureCLR_AuthorizationPrincipal_GranularLoadExceptAzureMore9, 67);
            procedure.AddLoadMethod(conditions.FullLoad.ExceptAzure.More9, ObjProperty.Infos.ExecutePrincipal, LoadMethods.ProcedureCLR_ExecutePrincipal_FullLoadExceptAzureMore9, 67);
            procedure.AddLoadMethod(conditions.GranularLoad.ExceptAzure.More9, ObjProperty.Infos.ExecutePrincipal, LoadMethods.ProcedureCLR_ExecutePrincipal_GranularLoadExceptAzureMore9, 67);
            procedure.AddLoadMethod(conditions.All.ExceptAzure.More9, ObjProperty.Infos.ExecutePrincipalType, LoadMethods.ProcedureCLR_ExecutePrincipalType, 67);
            procedure.AddLoadMethod(conditions.All.ExceptAzure.More9, ObjProperty.Infos.Class, LoadMethods.ProcedureCLR_Class, 67);
            procedure.AddLoadMethod(conditions.All.ExceptAzure.More9, ObjProperty.Infos.Method, LoadMethods.ProcedureCLR_Method, 67);

            // CLR DML triggers pass CLRLanguage. Their IsDisabled, IsNotForReplication and
            // TriggerExecuteType start at ExceptAzure.More9, whereas the SQL trigger versions
            // start at All.All.More8.
            var dmlTrigger = generator.GetLoadMethodSetter(ObjType.Infos.DMLTrigger);
            dmlTrigger.AddLoadMethod(conditions.FullLoad.ExceptAzure.More9, ObjProperty.Infos.Assembly, LoadMethods.DMLTriggerCLR_Assembly_FullLoadExceptAzureMore9, CLRLanguage);
            dmlTrigger.AddLoadMethod(conditions.GranularLoad.ExceptAzure.More9, ObjProperty.Infos.Assembly, LoadMethods.DMLTriggerCLR_Assembly_GranularLoadExceptAzureMore9, CLRLanguage);
            dmlTrigger.AddLoadMethod(conditions.FullLoad.ExceptAzure.More9, ObjProperty.Infos.ExecutePrincipal, LoadMethods.DMLTriggerCLR_ExecutePrincipal_FullLoadExceptAzureMore9, CLRLanguage);
            dmlTrigger.AddLoadMethod(conditions.GranularLoad.ExceptAzure.More9, ObjProperty.Infos.ExecutePrincipal, LoadMethods.DMLTriggerCLR_ExecutePrincipal_GranularLoadExceptAzureMore9, CLRLanguage);
            dmlTrigger.AddLoadMethod(conditions.All.ExceptAzure.More9, ObjProperty.Infos.ExecutePrincipalType, LoadMethods.DMLTriggerCLR_ExecutePrincipalType, CLRLanguage);
            dmlTrigger.AddLoadMethod(conditions.All.ExceptAzure.More9, ObjProperty.Infos.Class, LoadMethods.DMLTriggerCLR_Class, CLRLanguage);
            dmlTrigger.AddLoadMethod(conditions.All.ExceptAzure.More9, ObjProperty.Infos.Method, LoadMethods.DMLTriggerCLR_Method, CLRLanguage);
            dmlTrigger.AddLoadMethod(conditions.All.ExceptAzure.More9, ObjProperty.Infos.IsDisabled, LoadMethods.DMLTriggerCLR_IsDisabled, CLRLanguage);
            dmlTrigger.AddLoadMethod(conditions.All.ExceptAzure.More9, ObjProperty.Infos.IsNotForReplication, LoadMethods.DMLTriggerCLR_IsNotForReplication, CLRLanguage);
            dmlTrigger.AddLoadMethod(conditions.All.ExceptAzure.More9, ObjProperty.Infos.TriggerExecuteType, LoadMethods.DMLTriggerCLR_TriggerExecuteType, CLRLanguage);

            // CLR DDL triggers have the same reference and class entries as CLR DML triggers, plus
            // IsDisabled. They have no replication or execute-type properties.
            var ddlTrigger = generator.GetLoadMethodSetter(ObjType.Infos.DDLTrigger);
            ddlTrigger.AddLoadMethod(conditions.FullLoad.ExceptAzure.More9, ObjProperty.Infos.Assembly, LoadMethods.DDLTriggerCLR_Assembly_FullLoadExceptAzureMore9, CLRLanguage);
            ddlTrigger.AddLoadMethod(conditions.GranularLoad.ExceptAzure.More9, ObjProperty.Infos.Assembly, LoadMethods.DDLTriggerCLR_Assembly_GranularLoadExceptAzureMore9, CLRLanguage);
            ddlTrigger.AddLoadMethod(conditions.FullLoad.ExceptAzure.More9, ObjProperty.Infos.ExecutePrincipal, LoadMethods.DDLTriggerCLR_ExecutePrincipal_FullLoadExceptAzureMore9, CLRLanguage);
            ddlTrigger.AddLoadMethod(conditions.GranularLoad.ExceptAzure.More9, ObjProperty.Infos.ExecutePrincipal, LoadMethods.DDLTriggerCLR_ExecutePrincipal_GranularLoadExceptAzureMore9, CLRLanguage);
            ddlTrigger.AddLoadMethod(conditions.All.ExceptAzure.More9, ObjProperty.Infos.ExecutePrincipalType, LoadMethods.DDLTriggerCLR_ExecutePrincipalType, CLRLanguage);
            ddlTrigger.AddLoadMethod(conditions.All.ExceptAzure.More9, ObjProperty.Infos.Class, LoadMethods.DDLTriggerCLR_Class, CLRLanguage);
            ddlTrigger.AddLoadMethod(conditions.All.ExceptAzure.More9, ObjProperty.Infos.Method, LoadMethods.DDLTriggerCLR_Method, CLRLanguage);
            ddlTrigger.AddLoadMethod(conditions.All.ExceptAzure.More9, ObjProperty.Infos.IsDisabled, LoadMethods.DDLTriggerCLR_IsDisabled, CLRLanguage);
        }

        /// <summary>The item types of CLR types (user and system) and of CLR functions (the CLR procedure is 67); CLR triggers are 64.</summary>
        private static readonly int[] CLRTypes = { 325, 581 };
        /// <summary>
        /// Passed with every CLR function entry in FillAssemblies. The CLR procedure entries pass
        /// the literal 67 instead of this array.
        /// </summary>
        private static readonly int[] CLRModules = { 67, 69 };
        /// <summary>
        /// Passed as the single trailing value of every CLR DML and DDL trigger entry.
        /// </summary>
        private const int CLRLanguage = 64;

        #endregion

        #region File groups, partitions and Azure federations

        /// <summary>File groups, partition functions with their parameters, partition schemes, and the distributions of Azure federations.</summary>
        private static void FillPartitions(ILoadDivisorConditions<LoadConditions> conditions,
            PropertyLoaderTypeSetGenerator<LoadConditions, ModelConditions, PropertyHolderContext, FieldIndexes, LoadContext> generator)
        {
            // File groups are ExceptAzure only. SubType switches from SubType8Or9 under Only8To9
            // to a flat method under More10, while Define, IsDefault and IsReadOnly span all of
            // More8.
            var fileGroup = generator.GetLoadMethodSetter(ObjType.Infos.FileGroup);
            fileGroup.AddLoadMethod(conditions.All.ExceptAzure.More8, ObjProperty.Infos.Define, LoadMethods.FileGroup.Define);
            fileGroup.AddLoadMethod(conditions.All.ExceptAzure.Only8To9, ObjProperty.Infos.SubType, LoadMethods.FileGroup.SubType8Or9);
            fileGroup.AddLoadMethod(conditions.All.ExceptAzure.More10, ObjProperty.Infos.SubType, LoadMethods.FileGroup_SubType_AllExceptAzureMore10);
            fileGroup.AddLoadMethod(conditions.All.ExceptAzure.More8, ObjProperty.Infos.IsDefault, LoadMethods.FileGroup_IsDefault);
            fileGroup.AddLoadMethod(conditions.All.ExceptAzure.More8, ObjProperty.Infos.IsReadOnly, LoadMethods.FileGroup_IsReadOnly);

            // Partition function properties share ExceptAzure.More9; SubType and SideBoundary come
            // from the nested LoadMethods.PartitionFunction class.
            var function = generator.GetLoadMethodSetter(ObjType.Infos.PartitionFunction);
            function.AddLoadMethod(conditions.All.ExceptAzure.More9, ObjProperty.Infos.SubType, LoadMethods.PartitionFunction.SubType);
            function.AddLoadMethod(conditions.All.ExceptAzure.More9, ObjProperty.Infos.SideBoundary, LoadMethods.PartitionFunction.SideBoundary);
            function.AddLoadMethod(conditions.All.ExceptAzure.More9, ObjProperty.Infos.CountCreatedPartition, LoadMethods.PartitionFunction_CountCreatedPartition);

            // Partition parameters carry the type-shape properties (native type, order, length,
            // precision, scale, collation), all ExceptAzure.More9.
            var parameter = generator.GetLoadMethodSetter(ObjType.Infos.PartitionParameter);
            parameter.AddLoadMethod(conditions.All.ExceptAzure.More9, ObjProperty.Infos.NativeType, LoadMethods.PartitionParameter.NativeType);
            parameter.AddLoadMethod(conditions.All.ExceptAzure.More9, ObjProperty.Infos.OrderIndex, LoadMethods.PartitionParameter_OrderIndex);
            parameter.AddLoadMethod(conditions.All.ExceptAzure.More9, ObjProperty.Infos.Length, LoadMethods.PartitionParameter.Length);
            parameter.AddLoadMethod(conditions.All.ExceptAzure.More9, ObjProperty.Infos.Precision, LoadMethods.PartitionParameter_Precision);
            parameter.AddLoadMethod(conditions.All.ExceptAzure.More9, ObjProperty.Infos.Scale, LoadMethods.PartitionParameter_Scale);
            parameter.AddLoadMethod(conditions.All.ExceptAzure.More9, ObjProperty.Infos.Collation, LoadMethods.PartitionParameter_Collation);

            // Federation distributions exist only under SQLAzure.More11. Type splits by load type,
            // and the other three properties use one method each.
            var distribution = generator.GetLoadMethodSetter(ObjType.Infos.FederationDistribution);
            distribution.AddLoadMethod(conditions.All.SQLAzure.More11, ObjProperty.Infos.SubType, LoadMethods.FederationDistribution.SubType);
            distribution.AddLoadMethod(conditions.All.SQLAzure.More11, ObjProperty.Infos.NativeType, LoadMethods.FederationDistribution.NativeType);
            distribution.AddLoadMethod(conditions.All.SQLAzure.More11, ObjProperty.Infos.Length, LoadMethods.FederationDistribution.Length);
            distribution.AddLoadMethod(conditions.FullLoad.SQLAzure.More11, ObjProperty.Infos.Type, LoadMethods.FederationDistribution_Type_FullLoadSQLAzureMore11);
            distribution.AddLoadMethod(conditions.GranularLoad.SQLAzure.More11, ObjProperty.Infos.Type, LoadMethods.FederationDistribution_Type_GranularLoadSQLAzureMore11);

            // federatedColumns is the load script info passed by the two federation entries. They
            // are limited to the SQLAzureFederation edition segment and item value 3, and add to
            // the Table setter already filled in FillTables.
            var federatedColumns = Snapshot.Declarations.LoadScripts.Infos.FederatedColumns;
            var table = generator.GetLoadMethodSetter(ObjType.Infos.Table);
            table.AddLoadMethod(conditions.All.SQLAzureFederation.More11, federatedColumns, ObjProperty.Infos.FederatedColumn, LoadMethods.Table.FederatedColumn, 3);
            table.AddLoadMethod(conditions.All.SQLAzureFederation.More11, federatedColumns, ObjProperty.Infos.FederatedDistribution, LoadMethods.Table.FederatedDistribution, 3);

            // Partition schemes have one property, Function, split by load type under
            // ExceptAzure.More9.
            var scheme = generator.GetLoadMethodSetter(ObjType.Infos.PartitionScheme);
            scheme.AddLoadMethod(conditions.FullLoad.ExceptAzure.More9, ObjProperty.Infos.Function, LoadMethods.PartitionScheme_Function_FullLoadExceptAzureMore9);
            scheme.AddLoadMethod(conditions.GranularLoad.ExceptAzure.More9, ObjProperty.Infos.Function, LoadMethods.PartitionScheme_Function_GranularLoadExceptAzureMore9);
        }

        #endregion

        #region Full-text catalogs, stoplists and indexes

        /// <summary>Full-text catalogs, stoplists, full-text indexes and their columns.</summary>
        private static void FillFullText(ILoadDivisorConditions<LoadConditions> conditions,
            PropertyLoaderTypeSetGenerator<LoadConditions, ModelConditions, PropertyHolderContext, FieldIndexes, LoadContext> generator)
        {
            // AccentSensitivity and IsDefault use one method each, and AuthorizationPrincipal
            // splits by load type, all ExceptAzure.More9. Dataspace applies only to Only9, split
            // by load type.
            var catalog = generator.GetLoadMethodSetter(ObjType.Infos.FullTextCatalog);
            catalog.AddLoadMethod(conditions.All.ExceptAzure.More9, ObjProperty.Infos.AccentSensitivity, LoadMethods.FullTextCatalog_AccentSensitivity);
            catalog.AddLoadMethod(conditions.All.ExceptAzure.More9, ObjProperty.Infos.IsDefault, LoadMethods.FullTextCatalog_IsDefault);
            catalog.AddLoadMethod(conditions.FullLoad.ExceptAzure.More9, ObjProperty.Infos.AuthorizationPrincipal, LoadMethods.FullTextCatalog_AuthorizationPrincipal_FullLoadExceptAzureMore9);
            catalog.AddLoadMethod(conditions.GranularLoad.ExceptAzure.More9, ObjProperty.Infos.AuthorizationPrincipal, LoadMethods.FullTextCatalog_AuthorizationPrincipal_GranularLoadExceptAzureMore9);
            catalog.AddLoadMethod(conditions.FullLoad.ExceptAzure.Only9, ObjProperty.Infos.Dataspace, LoadMethods.FullTextCatalog_Dataspace_FullLoadExceptAzureOnly9);
            catalog.AddLoadMethod(conditions.GranularLoad.ExceptAzure.Only9, ObjProperty.Infos.Dataspace, LoadMethods.FullTextCatalog_Dataspace_GranularLoadExceptAzureOnly9);
            // Path uses two methods on adjoining single-version ranges, Only8 and Only9, for every
            // edition. No Path entry exists beyond Only9.
            catalog.AddLoadMethod(conditions.All.All.Only8, ObjProperty.Infos.Path, LoadMethods.FullTextCatalog.PathOnly8);
            catalog.AddLoadMethod(conditions.All.All.Only9, ObjProperty.Infos.Path, LoadMethods.FullTextCatalog.Path);

            // Stoplists start at More10 outside Azure; only AuthorizationPrincipal splits by load
            // type.
            var stopList = generator.GetLoadMethodSetter(ObjType.Infos.FullTextStopList);
            stopList.AddLoadMethod(conditions.All.ExceptAzure.More10, ObjProperty.Infos.Define, LoadMethods.FullTextStopList.Define);
            stopList.AddLoadMethod(conditions.FullLoad.ExceptAzure.More10, ObjProperty.Infos.AuthorizationPrincipal, LoadMethods.FullTextStopList_AuthorizationPrincipal_FullLoadExceptAzureMore10);
            stopList.AddLoadMethod(conditions.GranularLoad.ExceptAzure.More10, ObjProperty.Infos.AuthorizationPrincipal, LoadMethods.FullTextStopList_AuthorizationPrincipal_GranularLoadExceptAzureMore10);

            // The first three full-text index entries use one method from More8. FullTextCatalog
            // splits by load type from More8, and Dataspace splits from More10.
            var index = generator.GetLoadMethodSetter(ObjType.Infos.FullTextIndex);
            index.AddLoadMethod(conditions.All.ExceptAzure.More8, ObjProperty.Infos.BackgroundUpdateFullTextIndex, LoadMethods.FullTextIndex_BackgroundUpdateFullTextIndex);
            index.AddLoadMethod(conditions.All.ExceptAzure.More8, ObjProperty.Infos.ChangeTracking, LoadMethods.FullTextIndex.ChangeTracking);
            index.AddLoadMethod(conditions.All.ExceptAzure.More8, ObjProperty.Infos.IsDisabled, LoadMethods.FullTextIndex.IsDisabled);
            index.AddLoadMethod(conditions.FullLoad.ExceptAzure.More8, ObjProperty.Infos.FullTextCatalog, LoadMethods.FullTextIndex_FullTextCatalog_FullLoadExceptAzureMore8);
            index.AddLoadMethod(conditions.GranularLoad.ExceptAzure.More8, ObjProperty.Infos.FullTextCatalog, LoadMethods.FullTextIndex_FullTextCatalog_GranularLoadExceptAzureMore8);
            index.AddLoadMethod(conditions.FullLoad.ExceptAzure.More10, ObjProperty.Infos.Dataspace, LoadMethods.FullTextIndex_Dataspace_FullLoadExceptAzureMore10);
            index.AddLoadMethod(conditions.GranularLoad.ExceptAzure.More10, ObjProperty.Infos.Dataspace, LoadMethods.FullTextIndex_Dataspace_GranularLoadExceptAzureMore10);
            // The stoplist reference uses the nested _Full and _Granular methods rather than the
            // flat names used above.
            index.AddLoadMethod(conditions.FullLoad.ExceptAzure.More10, ObjProperty.Infos.FullTextStopList, LoadMethods.FullTextIndex.FullTextStopList_Full);
            index.AddLoadMethod(conditions.GranularLoad.ExceptAzure.More10, ObjProperty.Infos.FullTextStopList, LoadMethods.FullTextIndex.FullTextStopList_Granular);
            // ReferencedIndex and, for columns, TypeColumn each switch method between Only8 and
            // More9, always outside Azure.
            index.AddLoadMethod(conditions.All.ExceptAzure.Only8, ObjProperty.Infos.ReferencedIndex, LoadMethods.FullTextIndex.ReferencedIndexOnly8);
            index.AddLoadMethod(conditions.All.ExceptAzure.More9, ObjProperty.Infos.ReferencedIndex, LoadMethods.FullTextIndex.ReferencedIndex);

            // LanguageLocalize applies from ExceptAzure.More8 and StatisticalSemantics from
            // ExceptAzure.More11.
            var column = generator.GetLoadMethodSetter(ObjType.Infos.FullTextIndexColumn);
            column.AddLoadMethod(conditions.All.ExceptAzure.More8, ObjProperty.Infos.LanguageLocalize, LoadMethods.FullTextIndexColumn_LanguageLocalize);
            column.AddLoadMethod(conditions.All.ExceptAzure.More11, ObjProperty.Infos.StatisticalSemantics, LoadMethods.FullTextIndexColumn_StatisticalSemantics);
            column.AddLoadMethod(conditions.All.ExceptAzure.Only8, ObjProperty.Infos.TypeColumn, LoadMethods.FullTextIndexColumn.TypeColumnOnly8);
            column.AddLoadMethod(conditions.All.ExceptAzure.More9, ObjProperty.Infos.TypeColumn, LoadMethods.FullTextIndexColumn.TypeColumn);
        }

        #endregion

        #region Permissions and extended properties

        /// <summary>Permission actions (their state is the sub type) and extended properties.</summary>
        private static void FillPermissions(ILoadDivisorConditions<LoadConditions> conditions,
            PropertyLoaderTypeSetGenerator<LoadConditions, ModelConditions, PropertyHolderContext, FieldIndexes, LoadContext> generator)
        {
            // Permission actions apply to every edition from More8. SubType and Permission use
            // nested methods, and Grantor splits by load type with a nested full-load method and a
            // flat granular one.
            var action = generator.GetLoadMethodSetter(ObjType.Infos.PermissionAction);
            action.AddLoadMethod(conditions.All.All.More8, ObjProperty.Infos.SubType, LoadMethods.PermissionAction.SubType);
            action.AddLoadMethod(conditions.All.All.More8, ObjProperty.Infos.Permission, LoadMethods.PermissionAction.Permission);
            action.AddLoadMethod(conditions.FullLoad.All.More8, ObjProperty.Infos.Grantor, LoadMethods.PermissionAction.GrantorFullLoad);
            action.AddLoadMethod(conditions.GranularLoad.All.More8, ObjProperty.Infos.Grantor, LoadMethods.PermissionAction_Grantor_GranularLoadAllMore8);

            // The single extended property entry reads Value outside Azure from More8.
            var extendedProperty = generator.GetLoadMethodSetter(ObjType.Infos.ExtendedProperty);
            extendedProperty.AddLoadMethod(conditions.All.ExceptAzure.More8, ObjProperty.Infos.Value, LoadMethods.ExtendedProperty.Value);
        }

        #endregion
    }
}
