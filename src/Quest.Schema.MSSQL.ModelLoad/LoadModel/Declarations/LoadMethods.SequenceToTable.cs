/*
 * Converts columns of the current row of a DataReader<FieldIndexes> into typed PropertyValue
 * objects for sequence, server principal, statistic, synonym and table properties. Most methods
 * read one column and return null when it is SQL null, so callers get null for an absent value
 * rather than a wrapped default. Properties that point at other objects come in pairs. The
 * FullLoad variant resolves a numeric id through the LoadContext, directly or through helpers such
 * as TypeId and AuthPrincipalId. The GranularLoad variant builds the reference from name columns
 * instead. ServerPrincipal_Define is the one method here that computes its value from a flag
 * instead of passing a column through.
 */
using System;
using Quest.Schema.Common.Interfaces.Model;
using Quest.Schema.Common.Interfaces.Snapshot.Data;
using Quest.Schema.Common.Interfaces.Tree;
using Quest.Schema.MSSQL.Interfaces;
using Quest.Schema.MSSQL.Interfaces.Utils.Languages;
using Quest.Schema.MSSQL.Snapshot;
using Quest.Schema.Common.Interfaces.Scripts;
using Quest.Schema.MSSQL.ModelLoad.LoadModel;
using Quest.Schema.MSSQL.ModelLoad.LoadModel.Declarations;
using Quest.Schema.Common.Interfaces.Snapshot.Data.Structure;
using Quest.Schema.Common.Interfaces.ObjectProperties.PropertyValues;
using Quest.Schema.Common.Interfaces.Tree.Search;

namespace Quest.Schema.MSSQL.ModelLoad.LoadModel.Declarations
{
    internal abstract partial class LoadMethods
    {        
        /// <summary>
        /// Reads scale as a byte. A SQL null column yields null rather than a PropertyValue holding
        /// 0, so a missing scale stays distinct from a scale of zero.
        /// </summary>
        public static Common.Interfaces.ObjectProperties.PropertyValues.PropertyValue<byte> Sequence_Scale(DataReader<FieldIndexes> reader, LoadContext context, ScriptInfo script)
        {
            if (reader.IsNull(Fields.Sequences.scale) == true)
            {
                return null;
            }
            else
            {
                return new PropertyValue<byte>(reader.GetValue<byte>(Fields.Sequences.scale));
            }
        }
        /// <summary>
        /// The current value is read and wrapped as object, so its runtime type is whatever the
        /// reader yields for the column. No conversion to a fixed numeric type happens here.
        /// </summary>
        public static Common.Interfaces.ObjectProperties.PropertyValues.PropertyValue<object> Sequence_SequenceCurrentValue(DataReader<FieldIndexes> reader, LoadContext context, ScriptInfo script)
        {
            if (reader.IsNull(Fields.Sequences.current_value) == true)
            {
                return null;
            }
            else
            {
                // Only reached when current_value is not null, so the wrapped object is never a
                // SQL null marker.
                return new PropertyValue<Object>(reader.GetValue<Object>(Fields.Sequences.current_value));
            }
        }
        /// <summary>
        /// Reads the increment as object, like the current value above, with the same null-to-null
        /// rule.
        /// </summary>
        public static Common.Interfaces.ObjectProperties.PropertyValues.PropertyValue<object> Sequence_SequenceIncrementBy(DataReader<FieldIndexes> reader, LoadContext context, ScriptInfo script)
        {
            if (reader.IsNull(Fields.Sequences.increment) == true)
            {
                return null;
            }
            else
            {
                return new PropertyValue<Object>(reader.GetValue<Object>(Fields.Sequences.increment));
            }
        }
        /// <summary>
        /// FullLoad form of the sequence's type. It resolves the type from type_id through the
        /// TypeId helper, which also receives the context; null handling for the id is left to that
        /// helper.
        /// </summary>
        public static Common.Interfaces.ObjectProperties.PropertyValues.PropertyValue<Quest.Schema.Common.Interfaces.Tree.Search.SearchLevels> Sequence_Type_FullLoadAllMore11(DataReader<FieldIndexes> reader, LoadContext context, ScriptInfo script)
        {
            return TypeId(reader, context, Fields.Sequences.type_id);
        }
        /// <summary>
        /// Granular form of the same property. It resolves the type from the owner and name columns
        /// through TypeName instead of from a numeric id.
        /// </summary>
        public static Common.Interfaces.ObjectProperties.PropertyValues.PropertyValue<Quest.Schema.Common.Interfaces.Tree.Search.SearchLevels> Sequence_Type_GranularLoadAllMore11(DataReader<FieldIndexes> reader, LoadContext context, ScriptInfo script)
        {
            return TypeName(reader, context, Fields.Sequences.type_owner, Fields.Sequences.type_name);
        }
        /// <summary>
        /// Each server principal string reader follows one pattern: an IsNull check on its own
        /// column, then a new PropertyValue&lt;string&gt; around the value. A non-null empty string
        /// is wrapped as is, not turned into null.
        /// </summary>
        public static Common.Interfaces.ObjectProperties.PropertyValues.PropertyValue<string> ServerPrincipal_AsymmetricKeyName(DataReader<FieldIndexes> reader, LoadContext context, ScriptInfo script)
        {
            if (reader.IsNull(Fields.ServerPrincipals.asymmetric_key_name) == true)
            {
                return null;
            }
            else
            {
                return new PropertyValue<string>(reader.GetValue<string>(Fields.ServerPrincipals.asymmetric_key_name));
            }
        }
        public static Common.Interfaces.ObjectProperties.PropertyValues.PropertyValue<string> ServerPrincipal_CertificateName(DataReader<FieldIndexes> reader, LoadContext context, ScriptInfo script)
        {
            if (reader.IsNull(Fields.ServerPrincipals.certificate_name) == true)
            {
                return null;
            }
            else
            {
                return new PropertyValue<string>(reader.GetValue<string>(Fields.ServerPrincipals.certificate_name));
            }
        }
        public static Common.Interfaces.ObjectProperties.PropertyValues.PropertyValue<string> ServerPrincipal_CredentialName(DataReader<FieldIndexes> reader, LoadContext context, ScriptInfo script)
        {
            if (reader.IsNull(Fields.ServerPrincipals.credential_name) == true)
            {
                return null;
            }
            else
            {
                return new PropertyValue<string>(reader.GetValue<string>(Fields.ServerPrincipals.credential_name));
            }
        }
        /// <summary>
        /// default_database is kept as a database name string, not resolved to a tree item.
        /// </summary>
        public static Common.Interfaces.ObjectProperties.PropertyValues.PropertyValue<string> ServerPrincipal_DefaultDatabase(DataReader<FieldIndexes> reader, LoadContext context, ScriptInfo script)
        {
            if (reader.IsNull(Fields.ServerPrincipals.default_database) == true)
            {
                return null;
            }
            else
            {
                return new PropertyValue<string>(reader.GetValue<string>(Fields.ServerPrincipals.default_database));
            }
        }
        /// <summary>
        /// Never returns null. It reads is_system without an IsNull check first, so the row must
        /// supply a value for that column. Only is_system decides the result: true gives 256 and
        /// false gives 512, so exactly one of the two values is set. For example, a row with
        /// is_system = false returns a PropertyValue holding 512.
        /// </summary>
        public static Common.Interfaces.ObjectProperties.PropertyValues.PropertyValue<int> ServerPrincipal_Define(DataReader<FieldIndexes> reader, LoadContext context, ScriptInfo script)
        {
            // The initial 0 is always overwritten by one of the two branches below, so 0 is never
            // returned.
            int defineBitwiseValue = 0;
            if (reader.GetValue<bool>(Fields.ServerPrincipals.is_system) == true)
            {
                defineBitwiseValue = 256;
            }
            else
            {
                defineBitwiseValue = 512;
            }
            
            // Uses PropertyValue<int>.GetCached instead of constructing a new PropertyValue as the
            // other methods here do. Only two distinct values can reach this call.
            return PropertyValue<int>.GetCached(defineBitwiseValue);
        }
        /// <summary>
        /// The boolean server principal readers each keep the same three-way result: null for SQL
        /// null, otherwise a wrapped true or false. An absent flag therefore differs from false.
        /// </summary>
        public static Common.Interfaces.ObjectProperties.PropertyValues.PropertyValue<bool> ServerPrincipal_DenyWindowsLogin(DataReader<FieldIndexes> reader, LoadContext context, ScriptInfo script)
        {
            if (reader.IsNull(Fields.ServerPrincipals.deny_windows_login) == true)
            {
                return null;
            }
            else
            {
                return new PropertyValue<bool>(reader.GetValue<bool>(Fields.ServerPrincipals.deny_windows_login));
            }
        }
        public static Common.Interfaces.ObjectProperties.PropertyValues.PropertyValue<bool> ServerPrincipal_HasAccess(DataReader<FieldIndexes> reader, LoadContext context, ScriptInfo script)
        {
            if (reader.IsNull(Fields.ServerPrincipals.has_access) == true)
            {
                return null;
            }
            else
            {
                return new PropertyValue<bool>(reader.GetValue<bool>(Fields.ServerPrincipals.has_access));
            }
        }
        public static Common.Interfaces.ObjectProperties.PropertyValues.PropertyValue<bool> ServerPrincipal_IsDisabled(DataReader<FieldIndexes> reader, LoadContext context, ScriptInfo script)
        {
            if (reader.IsNull(Fields.ServerPrincipals.is_disabled) == true)
            {
                return null;
            }
            else
            {
                return new PropertyValue<bool>(reader.GetValue<bool>(Fields.ServerPrincipals.is_disabled));
            }
        }
        public static Common.Interfaces.ObjectProperties.PropertyValues.PropertyValue<bool> ServerPrincipal_IsLocked(DataReader<FieldIndexes> reader, LoadContext context, ScriptInfo script)
        {
            if (reader.IsNull(Fields.ServerPrincipals.is_locked) == true)
            {
                return null;
            }
            else
            {
                return new PropertyValue<bool>(reader.GetValue<bool>(Fields.ServerPrincipals.is_locked));
            }
        }
        public static Common.Interfaces.ObjectProperties.PropertyValues.PropertyValue<bool> ServerPrincipal_IsPasswordExpired(DataReader<FieldIndexes> reader, LoadContext context, ScriptInfo script)
        {
            if (reader.IsNull(Fields.ServerPrincipals.is_password_expired) == true)
            {
                return null;
            }
            else
            {
                return new PropertyValue<bool>(reader.GetValue<bool>(Fields.ServerPrincipals.is_password_expired));
            }
        }
        /// <summary>
        /// Delegates to LanguageLocalize with the language_lcid column only; neither the context
        /// nor the script is passed on. Null handling for the LCID happens in that helper.
        /// </summary>
        public static Common.Interfaces.ObjectProperties.PropertyValues.PropertyValue<LanguageLCID> ServerPrincipal_LanguageLocalize(DataReader<FieldIndexes> reader, LoadContext context, ScriptInfo script)
        {
            return LanguageLocalize(reader, Fields.ServerPrincipals.language_lcid);
        }
        public static Common.Interfaces.ObjectProperties.PropertyValues.PropertyValue<bool> ServerPrincipal_MustChangePassword(DataReader<FieldIndexes> reader, LoadContext context, ScriptInfo script)
        {
            if (reader.IsNull(Fields.ServerPrincipals.must_change_password) == true)
            {
                return null;
            }
            else
            {
                return new PropertyValue<bool>(reader.GetValue<bool>(Fields.ServerPrincipals.must_change_password));
            }
        }
        public static Common.Interfaces.ObjectProperties.PropertyValues.PropertyValue<bool> ServerPrincipal_PasswordExpirationEnabled(DataReader<FieldIndexes> reader, LoadContext context, ScriptInfo script)
        {
            if (reader.IsNull(Fields.ServerPrincipals.password_expiration_enabled) == true)
            {
                return null;
            }
            else
            {
                return new PropertyValue<bool>(reader.GetValue<bool>(Fields.ServerPrincipals.password_expiration_enabled));
            }
        }
        public static Common.Interfaces.ObjectProperties.PropertyValues.PropertyValue<bool> ServerPrincipal_PasswordPolicyEnforced(DataReader<FieldIndexes> reader, LoadContext context, ScriptInfo script)
        {
            if (reader.IsNull(Fields.ServerPrincipals.password_policy_enforced) == true)
            {
                return null;
            }
            else
            {
                return new PropertyValue<bool>(reader.GetValue<bool>(Fields.ServerPrincipals.password_policy_enforced));
            }
        }
        /// <summary>
        /// The SID is returned as the byte array the reader yields for the column, wrapped without
        /// further processing.
        /// </summary>
        public static Common.Interfaces.ObjectProperties.PropertyValues.PropertyValue<byte[]> ServerPrincipal_SID(DataReader<FieldIndexes> reader, LoadContext context, ScriptInfo script)
        {
            if (reader.IsNull(Fields.ServerPrincipals.sid) == true)
            {
                return null;
            }
            else
            {
                return new PropertyValue<byte[]>(reader.GetValue<byte[]>(Fields.ServerPrincipals.sid));
            }
        }
        /// <summary>
        /// filter_definition is wrapped as raw text; no parsing of the filter expression happens
        /// here.
        /// </summary>
        public static Common.Interfaces.ObjectProperties.PropertyValues.PropertyValue<string> Statistic_StatisticFilter(DataReader<FieldIndexes> reader, LoadContext context, ScriptInfo script)
        {
            if (reader.IsNull(Fields.Statistics.filter_definition) == true)
            {
                return null;
            }
            else
            {
                return new PropertyValue<string>(reader.GetValue<string>(Fields.Statistics.filter_definition));
            }
        }
        /// <summary>
        /// Null means the column was SQL null, which is distinct from a wrapped false.
        /// </summary>
        public static Common.Interfaces.ObjectProperties.PropertyValues.PropertyValue<bool> Statistic_NoStatsRecompute(DataReader<FieldIndexes> reader, LoadContext context, ScriptInfo script)
        {
            if (reader.IsNull(Fields.Statistics.no_stats_recompute) == true)
            {
                return null;
            }
            else
            {
                return new PropertyValue<bool>(reader.GetValue<bool>(Fields.Statistics.no_stats_recompute));
            }
        }
        /// <summary>
        /// FullLoad form of the synonym's authorization principal. It resolves the
        /// auth_principal_id column through AuthPrincipalId with the context.
        /// </summary>
        public static Common.Interfaces.ObjectProperties.PropertyValues.PropertyValue<Quest.Schema.Common.Interfaces.Tree.Search.SearchLevels> Synonym_AuthorizationPrincipal_FullLoadAllMore9(DataReader<FieldIndexes> reader, LoadContext context, ScriptInfo script)
        {
            return AuthPrincipalId(reader, context, Fields.Synonyms.auth_principal_id);
        }
        /// <summary>
        /// Granular form. It builds a search link from the principal's name rather than resolving
        /// an id.
        /// </summary>
        public static Common.Interfaces.ObjectProperties.PropertyValues.PropertyValue<Quest.Schema.Common.Interfaces.Tree.Search.SearchLevels> Synonym_AuthorizationPrincipal_GranularLoadAllMore9(DataReader<FieldIndexes> reader, LoadContext context, ScriptInfo script)
        {
            if (reader.IsNull(Fields.Synonyms.auth_principal) == true)
            {
                return null;
            }

            string authPrincipal = reader.GetValue<string>(Fields.Synonyms.auth_principal);
            // A non-null but empty name is treated like SQL null. Both exits return null, so a
            // search link is only requested for a name with at least one character.
            if (string.IsNullOrEmpty(authPrincipal) == true)
            {
                return null;
            }

            // The link is a single search level holding the principal name at
            // DatabasePrincipalLevelIndex. It is passed with 4 and true to
            // context.Model.GetSearchLink, and whatever that returns is wrapped without a further
            // check.
            return new PropertyValue<SearchLevels>
                (context.Model.GetSearchLink(new SearchLevels<string>(4,
                                                                      new SearchLevel<string>(authPrincipal, DatabasePrincipalLevelIndex)), true));
        }
        /// <summary>
        /// ansi_nulls follows the same null-to-null rule as the other boolean readers.
        /// </summary>
        public static Common.Interfaces.ObjectProperties.PropertyValues.PropertyValue<bool> Table_AnsiNulls(DataReader<FieldIndexes> reader, LoadContext context, ScriptInfo script)
        {
            if (reader.IsNull(Fields.Tables.ansi_nulls) == true)
            {
                return null;
            }
            else
            {
                return new PropertyValue<bool>(reader.GetValue<bool>(Fields.Tables.ansi_nulls));
            }
        }
        /// <summary>
        /// Same as the synonym FullLoad method, but it reads the table's auth_principal_id column.
        /// </summary>
        public static Common.Interfaces.ObjectProperties.PropertyValues.PropertyValue<Quest.Schema.Common.Interfaces.Tree.Search.SearchLevels> Table_AuthorizationPrincipal_FullLoadAllMore9(DataReader<FieldIndexes> reader, LoadContext context, ScriptInfo script)
        {
            return AuthPrincipalId(reader, context, Fields.Tables.auth_principal_id);
        }
        /// <summary>
        /// Mirrors the synonym granular method step for step: the same null and empty-string exits
        /// and the same search link shape, reading the table's auth_principal column.
        /// </summary>
        public static Common.Interfaces.ObjectProperties.PropertyValues.PropertyValue<Quest.Schema.Common.Interfaces.Tree.Search.SearchLevels> Table_AuthorizationPrincipal_GranularLoadAllMore9(DataReader<FieldIndexes> reader, LoadContext context, ScriptInfo script)
        {
            if (reader.IsNull(Fields.Tables.auth_principal) == true)
            {
                return null;
            }

            string authPrincipal = reader.GetValue<string>(Fields.Tables.auth_principal);
            if (string.IsNullOrEmpty(authPrincipal) == true)
            {
                return null;
            }

            return new PropertyValue<SearchLevels>
                (context.Model.GetSearchLink(new SearchLevels<string>(4,
                                                                      new SearchLevel<string>(authPrincipal, DatabasePrincipalLevelIndex)), true));
        }
        /// <summary>
        /// FullLoad form of the table's filestream dataspace. It reads the numeric id and looks the
        /// object up by id through the context.
        /// </summary>
        public static Common.Interfaces.ObjectProperties.PropertyValues.PropertyValue<Quest.Schema.Common.Interfaces.Tree.Search.SearchLevels> Table_FilestreamDataspace_FullLoadExceptAzureMore10(DataReader<FieldIndexes> reader, LoadContext context, ScriptInfo script)
        {
            if (reader.IsNull(Fields.Tables.filestream_data_space_id) == true)
            {
                return null;
            }

            // Only reached when filestream_data_space_id is not null, so the id is read as a plain
            // int.
            int dataspaceId = reader.GetValue<int>(Fields.Tables.filestream_data_space_id);

            // The dataspace must be resolvable through the context when the table row is read. Its
            // search link is taken from the returned item directly, with no null check on the
            // item.
            ITreeItem<string> item = context.GetObjectById(ObjType.Infos.Dataspace, dataspaceId);
            
            return new PropertyValue<SearchLevels>(item.GetSearchLink());
        }
        /// <summary>
        /// Granular form. It builds the reference from the dataspace name and type columns through
        /// DataspaceName, which, unlike the FullLoad form, is not given the context.
        /// </summary>
        public static Common.Interfaces.ObjectProperties.PropertyValues.PropertyValue<Quest.Schema.Common.Interfaces.Tree.Search.SearchLevels> Table_FilestreamDataspace_GranularLoadExceptAzureMore10(DataReader<FieldIndexes> reader, LoadContext context, ScriptInfo script)
        {
            return DataspaceName(reader, Fields.Tables.filestream_data_space_name, Fields.Tables.filestream_data_space_type);
        }
        /// <summary>
        /// filename_collation is kept as the collation name string.
        /// </summary>
        public static Common.Interfaces.ObjectProperties.PropertyValues.PropertyValue<string> Table_FileTableCollateFilename(DataReader<FieldIndexes> reader, LoadContext context, ScriptInfo script)
        {
            if (reader.IsNull(Fields.Tables.filename_collation) == true)
            {
                return null;
            }
            else
            {
                return new PropertyValue<string>(reader.GetValue<string>(Fields.Tables.filename_collation));
            }
        }
        /// <summary>
        /// directory_name is wrapped as read; an empty string stays an empty string rather than
        /// becoming null.
        /// </summary>
        public static Common.Interfaces.ObjectProperties.PropertyValues.PropertyValue<string> Table_FileTableDirectory(DataReader<FieldIndexes> reader, LoadContext context, ScriptInfo script)
        {
            if (reader.IsNull(Fields.Tables.directory_name) == true)
            {
                return null;
            }
            else
            {
                return new PropertyValue<string>(reader.GetValue<string>(Fields.Tables.directory_name));
            }
        }
        /// <summary>
        /// has_vardecimal_storage_format follows the same null-to-null rule as the other boolean
        /// readers.
        /// </summary>
        public static Common.Interfaces.ObjectProperties.PropertyValues.PropertyValue<bool> Table_HasVarDecimalStorageFormat(DataReader<FieldIndexes> reader, LoadContext context, ScriptInfo script)
        {
            if (reader.IsNull(Fields.Tables.has_vardecimal_storage_format) == true)
            {
                return null;
            }
            else
            {
                return new PropertyValue<bool>(reader.GetValue<bool>(Fields.Tables.has_vardecimal_storage_format));
            }
        }
        /// <summary>
        /// large_value_types_out_of_row likewise returns null for SQL null and a wrapped bool
        /// otherwise.
        /// </summary>
        public static Common.Interfaces.ObjectProperties.PropertyValues.PropertyValue<bool> Table_LargeValueTypesOutOfRow(DataReader<FieldIndexes> reader, LoadContext context, ScriptInfo script)
        {
            if (reader.IsNull(Fields.Tables.large_value_types_out_of_row) == true)
            {
                return null;
            }
            else
            {
                return new PropertyValue<bool>(reader.GetValue<bool>(Fields.Tables.large_value_types_out_of_row));
            }
        }
    }
}
