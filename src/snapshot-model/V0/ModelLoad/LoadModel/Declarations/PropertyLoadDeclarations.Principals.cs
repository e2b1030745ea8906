using System;
using Quest.Schema.Common.ModelLoad.Declarations.PropertyLoaders;
using Quest.Schema.MSSQL.Interfaces;
using Quest.Schema.MSSQL.Interfaces.Divisors;
using Quest.Schema.MSSQL.Snapshot;
using LoadConditions = Quest.Schema.Common.Interfaces.TwoPartDivisor<Quest.Schema.Common.Interfaces.IntervalDivisor<System.Version>, Quest.Schema.Common.Interfaces.TwoPartDivisor<Quest.Schema.Common.Interfaces.ArrayDivisor<Quest.Schema.MSSQL.Interfaces.ServerEngineEditions>, Quest.Schema.Common.Interfaces.ArrayDivisor<Quest.Schema.Common.Interfaces.Snapshot.SnapshotLoadTypes>>>;
using ModelConditions = Quest.Schema.Common.Interfaces.TwoPartDivisor<Quest.Schema.Common.Interfaces.IntervalDivisor<System.Version>, Quest.Schema.Common.Interfaces.ArrayDivisor<Quest.Schema.MSSQL.Interfaces.ServerEngineEditions>>;

namespace Quest.Schema.MSSQL.ModelLoad.LoadModel.Declarations
{
    internal static partial class PropertyLoadDeclarations
    {
        /// <summary>Logins, database users and roles, aliases, role members, schemas, certificates and asymmetric keys.</summary>
        private static void FillPrincipals(ILoadDivisorConditions<LoadConditions> conditions,
            PropertyLoaderTypeSetGenerator<LoadConditions, ModelConditions, PropertyHolderContext, FieldIndexes, LoadContext> generator)
        {
            var login = generator.GetLoadMethodSetter(ObjType.Infos.ServerPrincipal);
            login.AddLoadMethod(conditions.All.All.More8, ObjProperty.Infos.SubType, LoadMethods.ServerPrincipal.SubType);
            login.AddLoadMethod(conditions.All.All.More8, ObjProperty.Infos.Define, LoadMethods.ServerPrincipal_Define);
            login.AddLoadMethod(conditions.All.All.More8, ObjProperty.Infos.DefaultDatabase, LoadMethods.ServerPrincipal_DefaultDatabase);
            login.AddLoadMethod(conditions.All.All.More8, ObjProperty.Infos.HasAccess, LoadMethods.ServerPrincipal_HasAccess);
            login.AddLoadMethod(conditions.All.All.More8, ObjProperty.Infos.LanguageLocalize, LoadMethods.ServerPrincipal_LanguageLocalize);
            login.AddLoadMethod(conditions.All.All.More8, ObjProperty.Infos.SID, LoadMethods.ServerPrincipal_SID);
            login.AddLoadMethod(conditions.All.ExceptAzure.More9, ObjProperty.Infos.IsDisabled, LoadMethods.ServerPrincipal_IsDisabled);
            login.AddLoadMethod(conditions.All.ExceptAzure.More9, ObjProperty.Infos.IsLocked, LoadMethods.ServerPrincipal_IsLocked);
            login.AddLoadMethod(conditions.All.ExceptAzure.More9, ObjProperty.Infos.AsymmetricKeyName, LoadMethods.ServerPrincipal_AsymmetricKeyName, 266, 522);
            login.AddLoadMethod(conditions.All.ExceptAzure.More9, ObjProperty.Infos.CertificateName, LoadMethods.ServerPrincipal_CertificateName, 268, 524);
            login.AddLoadMethod(conditions.All.ExceptAzure.More9, ObjProperty.Infos.CredentialName, LoadMethods.ServerPrincipal_CredentialName, 259, 515, 261, 517);
            login.AddLoadMethod(conditions.All.ExceptAzure.More8, ObjProperty.Infos.DenyWindowsLogin, LoadMethods.ServerPrincipal_DenyWindowsLogin, 261, 517);
            login.AddLoadMethod(conditions.All.ExceptAzure.More9, ObjProperty.Infos.IsPasswordExpired, LoadMethods.ServerPrincipal_IsPasswordExpired, 259, 515);
            login.AddLoadMethod(conditions.All.ExceptAzure.More9, ObjProperty.Infos.MustChangePassword, LoadMethods.ServerPrincipal_MustChangePassword, 259, 515);
            login.AddLoadMethod(conditions.All.ExceptAzure.More9, ObjProperty.Infos.PasswordExpirationEnabled, LoadMethods.ServerPrincipal_PasswordExpirationEnabled, 259, 515);
            login.AddLoadMethod(conditions.All.ExceptAzure.More9, ObjProperty.Infos.PasswordPolicyEnforced, LoadMethods.ServerPrincipal_PasswordPolicyEnforced, 259, 515);

            var principal = generator.GetLoadMethodSetter(ObjType.Infos.DatabasePrincipal);
            principal.AddLoadMethod(conditions.All.All.Only8, ObjProperty.Infos.SubType, LoadMethods.DatabasePrincipal.SubTypeOnly8);
            principal.AddLoadMethod(conditions.FullLoad.All.Only9To10, ObjProperty.Infos.SubType, LoadMethods.DatabasePrincipal.SubType9To10FullLoad);
            principal.AddLoadMethod(conditions.GranularLoad.All.Only9To10, ObjProperty.Infos.SubType, LoadMethods.DatabasePrincipal.SubType9To10GranularLoad);
            principal.AddLoadMethod(conditions.FullLoad.All.More11, ObjProperty.Infos.SubType, LoadMethods.DatabasePrincipal.SubTypeMore11FullLoad);
            principal.AddLoadMethod(conditions.GranularLoad.All.More11, ObjProperty.Infos.SubType, LoadMethods.DatabasePrincipal.SubTypeMore11GranularLoad);
            principal.AddLoadMethod(conditions.All.All.More8, ObjProperty.Infos.Define, LoadMethods.DatabasePrincipal_Define);
            principal.AddLoadMethod(conditions.All.ExceptAzure.Only8, ObjProperty.Infos.Login, LoadMethods.DatabasePrincipal_Login_AllExceptAzureOnly8, 259, 515);
            principal.AddLoadMethod(conditions.FullLoad.ExceptAzure.More9, ObjProperty.Infos.Login, LoadMethods.DatabasePrincipal_Login_FullLoadExceptAzureMore9, 259, 515);
            principal.AddLoadMethod(conditions.GranularLoad.ExceptAzure.More9, ObjProperty.Infos.Login, LoadMethods.DatabasePrincipal_Login_GranularLoadExceptAzureMore9, 259, 515);
            principal.AddLoadMethod(conditions.All.SQLAzure.More11, ObjProperty.Infos.Login, LoadMethods.DatabasePrincipal_Login_AllAllAzureMore11, 259, 515);
            principal.AddLoadMethod(conditions.FullLoad.All.More8, ObjProperty.Infos.AuthorizationPrincipal, LoadMethods.DatabasePrincipal.AuthorizationPrincipalFullLoad, Roles);
            principal.AddLoadMethod(conditions.GranularLoad.All.More8, ObjProperty.Infos.AuthorizationPrincipal, LoadMethods.DatabasePrincipal_AuthorizationPrincipal_GranularLoadAllMore8, Roles);
            principal.AddLoadMethod(conditions.All.All.More9, ObjProperty.Infos.DefaultSchema, LoadMethods.DatabasePrincipal_DefaultSchema, Users);
            principal.AddLoadMethod(conditions.FullLoad.ExceptAzure.More9, ObjProperty.Infos.AsymmetricKey, LoadMethods.DatabasePrincipal_AsymmetricKey_FullLoadExceptAzureMore9, 266, 522);
            principal.AddLoadMethod(conditions.GranularLoad.ExceptAzure.More9, ObjProperty.Infos.AsymmetricKey, LoadMethods.DatabasePrincipal_AsymmetricKey_GranularLoadExceptAzureMore9, 266, 522);
            principal.AddLoadMethod(conditions.FullLoad.ExceptAzure.More9, ObjProperty.Infos.Certificate, LoadMethods.DatabasePrincipal_Certificate_FullLoadExceptAzureMore9, 268, 524);
            principal.AddLoadMethod(conditions.GranularLoad.ExceptAzure.More9, ObjProperty.Infos.Certificate, LoadMethods.DatabasePrincipal_Certificate_GranularLoadExceptAzureMore9, 268, 524);
            principal.AddLoadMethod(conditions.All.ExceptAzure.More11, ObjProperty.Infos.LanguageName, LoadMethods.DatabasePrincipal_LanguageName, 265, 521, 274, 530);
            principal.AddLoadMethod(conditions.All.All.More8, ObjProperty.Infos.WindowsPrincipalName, LoadMethods.DatabasePrincipal_WindowsPrincipalName, 259, 515, 274, 530);

            var alias = generator.GetLoadMethodSetter(ObjType.Infos.DatabasePrincipalAlias);
            alias.AddLoadMethod(conditions.All.All.Only8To9, ObjProperty.Infos.SubType, LoadMethods.DatabasePrincipalAlias.SubType);
            alias.AddLoadMethod(conditions.All.All.Only8To9, ObjProperty.Infos.ReferencedLogin, LoadMethods.DatabasePrincipalAlias.ReferencedLogin);
            alias.AddLoadMethod(conditions.FullLoad.ExceptAzure.Only8To9, ObjProperty.Infos.AliasedUser, LoadMethods.DatabasePrincipalAlias_AliasedUser_FullLoadExceptAzureOnly8To9);
            alias.AddLoadMethod(conditions.GranularLoad.ExceptAzure.Only8To9, ObjProperty.Infos.AliasedUser, LoadMethods.DatabasePrincipalAlias_AliasedUser_GranularLoadExceptAzureOnly8To9);

            var roleMember = generator.GetLoadMethodSetter(ObjType.Infos.RoleMember);
            roleMember.AddLoadMethod(conditions.FullLoad.All.More8, ObjProperty.Infos.ReferencedPrincipal, LoadMethods.RoleMember_ReferencedPrincipal_FullLoadAllMore8);
            roleMember.AddLoadMethod(conditions.GranularLoad.All.More8, ObjProperty.Infos.ReferencedPrincipal, LoadMethods.RoleMember_ReferencedPrincipal_GranularLoadAllMore8);

            var schema = generator.GetLoadMethodSetter(ObjType.Infos.Schema);
            schema.AddLoadMethod(conditions.All.All.More9, ObjProperty.Infos.Define, LoadMethods.Schema_Define);
            schema.AddLoadMethod(conditions.FullLoad.All.More9, ObjProperty.Infos.AuthorizationPrincipal, LoadMethods.Schema_AuthorizationPrincipal_FullLoadAllMore9);
            schema.AddLoadMethod(conditions.GranularLoad.All.More9, ObjProperty.Infos.AuthorizationPrincipal, LoadMethods.Schema_AuthorizationPrincipal_GranularLoadAllMore9);

            var certificate = generator.GetLoadMethodSetter(ObjType.Infos.Certificate);
            certificate.AddLoadMethod(conditions.FullLoad.ExceptAzure.More9, ObjProperty.Infos.AuthorizationPrincipal, LoadMethods.Certificate_AuthorizationPrincipal_FullLoadExceptAzureMore9);
            certificate.AddLoadMethod(conditions.GranularLoad.ExceptAzure.More9, ObjProperty.Infos.AuthorizationPrincipal, LoadMethods.Certificate_AuthorizationPrincipal_GranularLoadExceptAzureMore9);
            certificate.AddLoadMethod(conditions.All.ExceptAzure.More9, ObjProperty.Infos.CertSerialNumber, LoadMethods.Certificate_CertSerialNumber);
            certificate.AddLoadMethod(conditions.All.ExceptAzure.More9, ObjProperty.Infos.ExpiryDate, LoadMethods.Certificate_ExpiryDate);
            certificate.AddLoadMethod(conditions.All.ExceptAzure.More9, ObjProperty.Infos.IsActiveForBeginDialog, LoadMethods.Certificate_IsActiveForBeginDialog);
            certificate.AddLoadMethod(conditions.All.ExceptAzure.More9, ObjProperty.Infos.IssuerName, LoadMethods.Certificate_IssuerName);
            certificate.AddLoadMethod(conditions.All.ExceptAzure.More9, ObjProperty.Infos.PvtKeyEncryptionType, LoadMethods.Certificate.PvtKeyEncriptionType);
            certificate.AddLoadMethod(conditions.All.ExceptAzure.More9, ObjProperty.Infos.SHACash, LoadMethods.Certificate_SHACash);
            certificate.AddLoadMethod(conditions.All.ExceptAzure.More9, ObjProperty.Infos.StartDate, LoadMethods.Certificate_StartDate);
            certificate.AddLoadMethod(conditions.All.ExceptAzure.More9, ObjProperty.Infos.Subject, LoadMethods.Certificate_Subject);

            var asymmetricKey = generator.GetLoadMethodSetter(ObjType.Infos.AsymmetricKey);
            asymmetricKey.AddLoadMethod(conditions.All.ExceptAzure.More9, ObjProperty.Infos.Algoritm, LoadMethods.DatabaseAsymmetricKey.Algoritm);
            asymmetricKey.AddLoadMethod(conditions.FullLoad.ExceptAzure.More9, ObjProperty.Infos.AuthorizationPrincipal, LoadMethods.AsymmetricKey_AuthorizationPrincipal_FullLoadExceptAzureMore9);
            asymmetricKey.AddLoadMethod(conditions.GranularLoad.ExceptAzure.More9, ObjProperty.Infos.AuthorizationPrincipal, LoadMethods.AsymmetricKey_AuthorizationPrincipal_GranularLoadExceptAzureMore9);
            asymmetricKey.AddLoadMethod(conditions.All.ExceptAzure.More9, ObjProperty.Infos.KeyLength, LoadMethods.AsymmetricKey_KeyLength);
            asymmetricKey.AddLoadMethod(conditions.All.ExceptAzure.More9, ObjProperty.Infos.PublicKey, LoadMethods.AsymmetricKey_PublicKey);
            asymmetricKey.AddLoadMethod(conditions.All.ExceptAzure.More9, ObjProperty.Infos.PvtKeyEncryptionType, LoadMethods.DatabaseAsymmetricKey.PvtKeyEncriptionType);
            asymmetricKey.AddLoadMethod(conditions.All.ExceptAzure.More9, ObjProperty.Infos.SHACash, LoadMethods.AsymmetricKey_SHACash);
        }

        /// <summary>The item types of database roles: database roles (system and user) and application roles.</summary>
        private static readonly int[] Roles = { 262, 518, 529 };

        /// <summary>The item types of database users.</summary>
        private static readonly int[] Users = { 259, 515, 261, 517, 265, 521, 274, 530, 266, 522, 268, 524 };
    }
}
