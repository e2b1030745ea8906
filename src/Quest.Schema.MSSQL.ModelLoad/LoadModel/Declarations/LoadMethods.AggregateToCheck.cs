/*
 * Supplies static loader functions that map columns of a catalog row into typed PropertyValue
 * objects for aggregates, assemblies, assembly files, asymmetric keys, certificates and check
 * constraints. Each method reads from the DataReader through a FieldIndexes constant and, for
 * nullable columns, returns null instead of a wrapped default when the column holds a database
 * NULL. Owner and assembly references come in two forms: FullLoad methods hand an id column to the
 * shared AssemblyId or AuthPrincipalId helpers, while GranularLoad methods read a name column and
 * turn it into a search link through context.Model. The methods keep no state of their own, so any
 * of them can be called for any row in any order.
 */
using System;
using Quest.Schema.Common.Interfaces;
using Quest.Schema.Common.Interfaces.Model;
using Quest.Schema.Common.Interfaces.ObjectProperties;
using Quest.Schema.Common.Interfaces.ObjectProperties.PropertyValues;
using Quest.Schema.Common.Interfaces.Scripts;
using Quest.Schema.Common.Interfaces.Snapshot.Data;
using Quest.Schema.Common.Interfaces.Tree.Search;
using Quest.Schema.Common.ModelLoad;
using Quest.Schema.Common.ModelLoad.Load;
using Quest.Schema.Common.Model;
using Quest.Schema.MSSQL.Interfaces;
using Quest.Schema.Common.Parser;
using Quest.Schema.MSSQL.Snapshot;
using Quest.Shared;
using Quest.Shared.MSSQL;
using Quest.Schema.MSSQL.Snapshot.Fields;

namespace Quest.Schema.MSSQL.ModelLoad.LoadModel.Declarations
{
    abstract partial class LoadMethods : Quest.Schema.Common.ModelLoad.Load.Declarations.PropertyLoadMethods.LoadMethods<TwoPartDivisor<IntervalDivisor<Version>, ArrayDivisor<ServerEngineEditions>>, PropertyHolderContext, FieldIndexes, LoadContext>
    {
        #region Load Methods

        #region Aggregate

        /// <summary>
        /// Passes only the id column to AssemblyId. The granular method below receives the name and
        /// user-defined flag as well, so the two variants resolve the same reference from different
        /// row shapes.
        /// </summary>
        public static PropertyValue<SearchLevels> Aggregate_Assembly_FullLoadExceptAzureMore9(DataReader<FieldIndexes> reader, LoadContext context, ScriptInfo script)
        {
            return AssemblyId(reader, context, Aggregates.assembly_id);
        }

        public static PropertyValue<SearchLevels> Aggregate_Assembly_GranularLoadExceptAzureMore9(DataReader<FieldIndexes> reader, LoadContext context, ScriptInfo script)
        {
            // Hands three columns of the same row (id, name and the is_user_defined flag) to
            // AssemblyName, which builds the result from them.
            return AssemblyName(reader, context, Aggregates.assembly_id, Aggregates.assembly, Aggregates.assembly_is_user_defined);
        }

        /// <summary>
        /// Uses the id column through AuthPrincipalId; this is the id-based path matching the
        /// name-based method that follows.
        /// </summary>
        public static PropertyValue<SearchLevels> Aggregate_AuthorizationPrincipal_FullLoadExceptAzureMore9(DataReader<FieldIndexes> reader, LoadContext context, ScriptInfo script)
        {
            return AuthPrincipalId(reader, context, Aggregates.auth_principal_id);
        }

        /// <summary>
        /// Returns null both for a database NULL and for an empty string, so a row with a blank
        /// owner name never produces a search link.
        /// </summary>
        public static PropertyValue<SearchLevels> Aggregate_AuthorizationPrincipal_GranularLoadExceptAzureMore9(DataReader<FieldIndexes> reader, LoadContext context, ScriptInfo script)
        {
            if (reader.IsNull(Aggregates.auth_principal))
                return null;

            string name = reader.GetValue<string>(Aggregates.auth_principal);

            if (string.IsNullOrEmpty(name))
                return null;

            // Builds a one-level path holding only the principal name at
            // DatabasePrincipalLevelIndex and asks the model for a link to it, passing true as the
            // second argument. The same construction, with the constant 4, is repeated for
            // assemblies, asymmetric keys and certificates, so a change to the principal path must
            // be made in all four places.
            return new PropertyValue<SearchLevels>(context.Model.GetSearchLink(
                new SearchLevels<string>(4, new SearchLevel<string>[] { new SearchLevel<string>(name, DatabasePrincipalLevelIndex) }), true));
        }

        /// <summary>
        /// Reads the assembly_class column of the aggregate row as a plain string; a NULL yields no
        /// value.
        /// </summary>
        public static PropertyValue<string> Aggregate_Class(DataReader<FieldIndexes> reader, LoadContext context, ScriptInfo script)
        {
            if (reader.IsNull(Aggregates.assembly_class))
                return null;

            return new PropertyValue<string>(reader.GetValue<string>(Aggregates.assembly_class));
        }

        #endregion

        #region Assembly

        /// <summary>
        /// Assembly owner by id, delegated to the same AuthPrincipalId helper used for aggregates,
        /// keys and certificates.
        /// </summary>
        public static PropertyValue<SearchLevels> Assembly_AuthorizationPrincipal_FullLoadExceptAzureMore9(DataReader<FieldIndexes> reader, LoadContext context, ScriptInfo script)
        {
            return AuthPrincipalId(reader, context, Assemblies.auth_principal_id);
        }

        public static PropertyValue<SearchLevels> Assembly_AuthorizationPrincipal_GranularLoadExceptAzureMore9(DataReader<FieldIndexes> reader, LoadContext context, ScriptInfo script)
        {
            // Same NULL-then-empty guard as the aggregate version, applied to the assemblies
            // auth_principal column.
            if (reader.IsNull(Assemblies.auth_principal))
                return null;

            string name = reader.GetValue<string>(Assemblies.auth_principal);

            if (string.IsNullOrEmpty(name))
                return null;

            return new PropertyValue<SearchLevels>(context.Model.GetSearchLink(
                new SearchLevels<string>(4, new SearchLevel<string>[] { new SearchLevel<string>(name, DatabasePrincipalLevelIndex) }), true));
        }

        /// <summary>
        /// Copies clr_name unchanged; a NULL column gives a null result.
        /// </summary>
        public static PropertyValue<string> Assembly_CLRName(DataReader<FieldIndexes> reader, LoadContext context, ScriptInfo script)
        {
            if (reader.IsNull(Assemblies.clr_name))
                return null;

            return new PropertyValue<string>(reader.GetValue<string>(Assemblies.clr_name));
        }

        public static PropertyValue<int> Assembly_Define(DataReader<FieldIndexes> reader, LoadContext context, ScriptInfo script)
        {
            // No NULL guard: is_system is read as a bool and always produces a value. For example
            // is_system true gives 0x0100 (256) and false gives 0x0200 (512), both taken from
            // PropertyValue.GetCached instead of allocating a new wrapper.
            return PropertyValue<int>.GetCached(reader.GetValue<bool>(Assemblies.is_system) ? 0x0100 : 0x0200);
        }

        public static PropertyValue<bool> Assembly_IsVisible(DataReader<FieldIndexes> reader, LoadContext context, ScriptInfo script)
        {
            // The visibility flag is nullable, so NULL leaves the property unset rather than
            // false.
            if (reader.IsNull(Assemblies.is_visible))
                return null;

            return new PropertyValue<bool>(reader.GetValue<bool>(Assemblies.is_visible));
        }

        #endregion

        #region AssemblyFile

        /// <summary>
        /// Returns the whole content column as one byte array; NULL yields null.
        /// </summary>
        public static PropertyValue<byte[]> AssemblyFile_Content(DataReader<FieldIndexes> reader, LoadContext context, ScriptInfo script)
        {
            if (reader.IsNull(AssemblyFiles.content))
                return null;

            return new PropertyValue<byte[]>(reader.GetValue<byte[]>(AssemblyFiles.content));
        }

        #endregion

        #region AssemblyFileDLL

        /// <summary>
        /// Reads the name column from the same AssemblyFiles field set that supplies the content
        /// above.
        /// </summary>
        public static PropertyValue<string> AssemblyFileDLL_Name(DataReader<FieldIndexes> reader, LoadContext context, ScriptInfo script)
        {
            if (reader.IsNull(AssemblyFiles.name))
                return null;

            return new PropertyValue<string>(reader.GetValue<string>(AssemblyFiles.name));
        }

        #endregion

        #region AsymmetricKey

        /// <summary>
        /// Asymmetric key owner by id, through the shared AuthPrincipalId helper.
        /// </summary>
        public static PropertyValue<SearchLevels> AsymmetricKey_AuthorizationPrincipal_FullLoadExceptAzureMore9(DataReader<FieldIndexes> reader, LoadContext context, ScriptInfo script)
        {
            return AuthPrincipalId(reader, context, DatabaseAsymmetricKeys.auth_principal_id);
        }

        public static PropertyValue<SearchLevels> AsymmetricKey_AuthorizationPrincipal_GranularLoadExceptAzureMore9(DataReader<FieldIndexes> reader, LoadContext context, ScriptInfo script)
        {
            // A NULL or empty owner name both yield null before any search link is built.
            if (reader.IsNull(DatabaseAsymmetricKeys.auth_principal))
                return null;

            string name = reader.GetValue<string>(DatabaseAsymmetricKeys.auth_principal);

            if (string.IsNullOrEmpty(name))
                return null;

            return new PropertyValue<SearchLevels>(context.Model.GetSearchLink(
                new SearchLevels<string>(4, new SearchLevel<string>[] { new SearchLevel<string>(name, DatabasePrincipalLevelIndex) }), true));
        }

        /// <summary>
        /// key_length is read as an int; NULL gives no value rather than zero.
        /// </summary>
        public static PropertyValue<int> AsymmetricKey_KeyLength(DataReader<FieldIndexes> reader, LoadContext context, ScriptInfo script)
        {
            if (reader.IsNull(DatabaseAsymmetricKeys.key_length))
                return null;

            return new PropertyValue<int>(reader.GetValue<int>(DatabaseAsymmetricKeys.key_length));
        }

        /// <summary>
        /// The public key is taken as raw bytes without conversion.
        /// </summary>
        public static PropertyValue<byte[]> AsymmetricKey_PublicKey(DataReader<FieldIndexes> reader, LoadContext context, ScriptInfo script)
        {
            if (reader.IsNull(DatabaseAsymmetricKeys.public_key))
                return null;

            return new PropertyValue<byte[]>(reader.GetValue<byte[]>(DatabaseAsymmetricKeys.public_key));
        }

        /// <summary>
        /// Reads the sha_cash column as a byte array, unchanged; NULL gives null.
        /// </summary>
        public static PropertyValue<byte[]> AsymmetricKey_SHACash(DataReader<FieldIndexes> reader, LoadContext context, ScriptInfo script)
        {
            if (reader.IsNull(DatabaseAsymmetricKeys.sha_cash))
                return null;

            return new PropertyValue<byte[]>(reader.GetValue<byte[]>(DatabaseAsymmetricKeys.sha_cash));
        }

        #endregion

        #region Certificate

        /// <summary>
        /// Certificate owner by id, through AuthPrincipalId.
        /// </summary>
        public static PropertyValue<SearchLevels> Certificate_AuthorizationPrincipal_FullLoadExceptAzureMore9(DataReader<FieldIndexes> reader, LoadContext context, ScriptInfo script)
        {
            return AuthPrincipalId(reader, context, DatabaseCertificates.auth_principal_id);
        }

        public static PropertyValue<SearchLevels> Certificate_AuthorizationPrincipal_GranularLoadExceptAzureMore9(DataReader<FieldIndexes> reader, LoadContext context, ScriptInfo script)
        {
            // Same owner-name guard as the other granular methods, on the certificates
            // auth_principal column.
            if (reader.IsNull(DatabaseCertificates.auth_principal))
                return null;

            string name = reader.GetValue<string>(DatabaseCertificates.auth_principal);

            if (string.IsNullOrEmpty(name))
                return null;

            return new PropertyValue<SearchLevels>(context.Model.GetSearchLink(
                new SearchLevels<string>(4, new SearchLevel<string>[] { new SearchLevel<string>(name, DatabasePrincipalLevelIndex) }), true));
        }

        /// <summary>
        /// The serial number is kept as the string the reader returns.
        /// </summary>
        public static PropertyValue<string> Certificate_CertSerialNumber(DataReader<FieldIndexes> reader, LoadContext context, ScriptInfo script)
        {
            if (reader.IsNull(DatabaseCertificates.cert_serial_number))
                return null;

            return new PropertyValue<string>(reader.GetValue<string>(DatabaseCertificates.cert_serial_number));
        }

        /// <summary>
        /// A NULL expiry date yields null, so callers can tell a missing date apart from
        /// DateTime.MinValue.
        /// </summary>
        public static PropertyValue<DateTime> Certificate_ExpiryDate(DataReader<FieldIndexes> reader, LoadContext context, ScriptInfo script)
        {
            if (reader.IsNull(DatabaseCertificates.expiry_date))
                return null;

            return new PropertyValue<DateTime>(reader.GetValue<DateTime>(DatabaseCertificates.expiry_date));
        }

        /// <summary>
        /// Nullable flag; NULL leaves it unset instead of false.
        /// </summary>
        public static PropertyValue<bool> Certificate_IsActiveForBeginDialog(DataReader<FieldIndexes> reader, LoadContext context, ScriptInfo script)
        {
            if (reader.IsNull(DatabaseCertificates.is_active_for_begin_dialog))
                return null;

            return new PropertyValue<bool>(reader.GetValue<bool>(DatabaseCertificates.is_active_for_begin_dialog));
        }

        /// <summary>
        /// Issuer name is copied as read; NULL gives null.
        /// </summary>
        public static PropertyValue<string> Certificate_IssuerName(DataReader<FieldIndexes> reader, LoadContext context, ScriptInfo script)
        {
            if (reader.IsNull(DatabaseCertificates.issuer_name))
                return null;

            return new PropertyValue<string>(reader.GetValue<string>(DatabaseCertificates.issuer_name));
        }

        /// <summary>
        /// Certificate sha_cash bytes, returned unchanged like the asymmetric key version.
        /// </summary>
        public static PropertyValue<byte[]> Certificate_SHACash(DataReader<FieldIndexes> reader, LoadContext context, ScriptInfo script)
        {
            if (reader.IsNull(DatabaseCertificates.sha_cash))
                return null;

            return new PropertyValue<byte[]>(reader.GetValue<byte[]>(DatabaseCertificates.sha_cash));
        }

        /// <summary>
        /// Start date, with the same NULL handling as the expiry date.
        /// </summary>
        public static PropertyValue<DateTime> Certificate_StartDate(DataReader<FieldIndexes> reader, LoadContext context, ScriptInfo script)
        {
            if (reader.IsNull(DatabaseCertificates.start_date))
                return null;

            return new PropertyValue<DateTime>(reader.GetValue<DateTime>(DatabaseCertificates.start_date));
        }

        /// <summary>
        /// Subject string copied as read.
        /// </summary>
        public static PropertyValue<string> Certificate_Subject(DataReader<FieldIndexes> reader, LoadContext context, ScriptInfo script)
        {
            if (reader.IsNull(DatabaseCertificates.subject))
                return null;

            return new PropertyValue<string>(reader.GetValue<string>(DatabaseCertificates.subject));
        }

        #endregion

        #region Check

        public static PropertyValue<string> Check_Body_AllAllMore9(DataReader<FieldIndexes> reader, LoadContext context, ScriptInfo script)
        {
            // Unlike the other loaders there is no IsNull guard here; the body column and the
            // context go to LoadTrimmedBodyMarkObjectBrokenIfNull, which decides the result for a
            // NULL body.
            return LoadTrimmedBodyMarkObjectBrokenIfNull(reader, context, Checks.body);
        }

        /// <summary>
        /// The check flags below all follow one rule: NULL gives null, otherwise the bool is
        /// wrapped as read.
        /// </summary>
        public static PropertyValue<bool> Check_IsDisabled(DataReader<FieldIndexes> reader, LoadContext context, ScriptInfo script)
        {
            if (reader.IsNull(Checks.is_disabled))
                return null;

            return new PropertyValue<bool>(reader.GetValue<bool>(Checks.is_disabled));
        }

        public static PropertyValue<bool> Check_IsFileTableConstraint(DataReader<FieldIndexes> reader, LoadContext context, ScriptInfo script)
        {
            if (reader.IsNull(Checks.is_filetable_constraint))
                return null;

            return new PropertyValue<bool>(reader.GetValue<bool>(Checks.is_filetable_constraint));
        }

        public static PropertyValue<bool> Check_IsNotForReplication(DataReader<FieldIndexes> reader, LoadContext context, ScriptInfo script)
        {
            if (reader.IsNull(Checks.is_not_for_replication))
                return null;

            return new PropertyValue<bool>(reader.GetValue<bool>(Checks.is_not_for_replication));
        }

        public static PropertyValue<bool> Check_IsNotTrusted(DataReader<FieldIndexes> reader, LoadContext context, ScriptInfo script)
        {
            if (reader.IsNull(Checks.is_not_trusted))
                return null;

            return new PropertyValue<bool>(reader.GetValue<bool>(Checks.is_not_trusted));
        }

        /// <summary>
        /// is_system_named reports the flag from the row as read, with NULL mapped to null like the
        /// other flags.
        /// </summary>
        public static PropertyValue<bool> Check_IsSystemNamed(DataReader<FieldIndexes> reader, LoadContext context, ScriptInfo script)
        {
            if (reader.IsNull(Checks.is_system_named))
                return null;

            return new PropertyValue<bool>(reader.GetValue<bool>(Checks.is_system_named));
        }

        #endregion

        #endregion
    }
}
