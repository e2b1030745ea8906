/*
 * Reads the catalog columns for tables, SQL and CLR user types and views from a DataReader row and
 * turns each one into a PropertyValue for the schema model. Every method takes the same reader,
 * context and script arguments, and most return null when the source column is null, which leaves
 * the property unset. Reference properties come in pairs. The FullLoad variant turns a numeric id
 * into a search link through the LoadContext or a shared helper. The GranularLoad variant builds
 * or resolves a SearchLevels path from names in the same row. Repeated patterns such as principal,
 * assembly, body and dataspace handling go through shared LoadMethods helpers.
 */
using System;
using Quest.Schema.Common;
using Quest.Schema.Common.Interfaces;
using Quest.Schema.Common.Interfaces.Model;
using Quest.Schema.Common.Interfaces.ObjectProperties.PropertyValues;
using Quest.Schema.Common.Interfaces.Scripts;
using Quest.Schema.Common.Interfaces.Snapshot.Data;
using Quest.Schema.Common.Interfaces.Tree;
using Quest.Schema.Common.Interfaces.Tree.Search;
using Quest.Schema.Common.ModelLoad.Load;
using Quest.Schema.Common.ModelLoad.Load.Declarations.PropertyLoadMethods;
using Quest.Schema.Common.Parser;
using Quest.Schema.MSSQL.Interfaces;
using Quest.Schema.MSSQL.Snapshot;
namespace Quest.Schema.MSSQL.ModelLoad.LoadModel.Declarations {
#region Attribute Load Methods
    partial class LoadMethods {
        #region Abstract
        #region Table
        /// <summary>
        /// A null lock_on_bulk_load gives a null property instead of false, so a missing setting
        /// stays separate from an explicit off.
        /// </summary>
        public static PropertyValue<bool> Table_LockOnBulkLoad(DataReader<FieldIndexes> reader, LoadContext context, ScriptInfo script) {
            return reader.IsNull(Fields.Tables.lock_on_bulk_load) ? null : new PropertyValue<bool>(reader.GetValue<bool>(Fields.Tables.lock_on_bulk_load));
        }
        public static PropertyValue<bool> Table_QuotedIdentifier(DataReader<FieldIndexes> reader, LoadContext context, ScriptInfo script) {
            return reader.IsNull(Fields.Tables.quoted_identifier) ? null : new PropertyValue<bool>(reader.GetValue<bool>(Fields.Tables.quoted_identifier));
        }
        /// <summary>
        /// Any non-null value is passed through unchanged, including zero, so no range check
        /// happens here.
        /// </summary>
        public static PropertyValue<int> Table_TextInRowLimit(DataReader<FieldIndexes> reader, LoadContext context, ScriptInfo script) {
            return reader.IsNull(Fields.Tables.text_in_row_limit) ? null : new PropertyValue<int>(reader.GetValue<int>(Fields.Tables.text_in_row_limit));
        }
        #endregion
        #region TypeSQL
        /// <summary>
        /// Precision and scale are read as byte. A null column yields no property rather than zero.
        /// </summary>
        public static PropertyValue<byte> TypeSQL_Precision_AllAllMore8(DataReader<FieldIndexes> reader, LoadContext context, ScriptInfo script) {
            return reader.IsNull(Fields.SQLTypes.precision) ? null : new PropertyValue<byte>(reader.GetValue<byte>(Fields.SQLTypes.precision));
        }
        public static PropertyValue<byte> TypeSQL_Scale_AllAllMore8(DataReader<FieldIndexes> reader, LoadContext context, ScriptInfo script) {
            return reader.IsNull(Fields.SQLTypes.scale) ? null : new PropertyValue<byte>(reader.GetValue<byte>(Fields.SQLTypes.scale));
        }
        /// <summary>
        /// Both a null rule_id and a rule_id of zero mean no bound rule and give null. The lookup
        /// result is dereferenced directly, so a nonzero id is expected to name a rule the context
        /// can return.
        /// </summary>
        public static PropertyValue<SearchLevels> TypeSQL_Rule_FullLoadExceptAzureMore8(DataReader<FieldIndexes> reader, LoadContext context, ScriptInfo script) {
            if(reader.IsNull(Fields.SQLTypes.rule_id)) { return null; }
            int ruleId = reader.GetValue<int>(Fields.SQLTypes.rule_id);
            if(ruleId == 0) { return null; }
            ITreeItem<string> rule = context.GetObjectById(ObjType.Types.Rule, ruleId);
            return new PropertyValue<SearchLevels>(rule.GetSearchLink());
        }
        /// <summary>
        /// An empty rule_name is treated like a null one. Otherwise the path is built by hand: with
        /// rule_owner "dbo" and rule_name "r1" it becomes System, then dbo as a Schema level, then
        /// r1 as a Rule level.
        /// </summary>
        public static PropertyValue<SearchLevels> TypeSQL_Rule_GranularLoadExceptAzureMore8(DataReader<FieldIndexes> reader, LoadContext context, ScriptInfo script) {
            if(reader.IsNull(Fields.SQLTypes.rule_name)) { return null; }
            string ruleName = reader.GetValue<string>(Fields.SQLTypes.rule_name);
            if(string.IsNullOrEmpty(ruleName)) { return null; }
            // rule_owner gets no IsNull check of its own. Its value goes into the schema level as
            // read.
            string schemaName = reader.GetValue<string>(Fields.SQLTypes.rule_owner);
            return new PropertyValue<SearchLevels>(new SearchLevels<string>(
                ObjType.SystemObjects.System,
                new SearchLevel<string>(schemaName, ObjType.Schemas.Schema),
                new SearchLevel<string>(ruleName, ObjType.Types.Rule)));
        }
        /// <summary>
        /// Same as the rule lookup: a null or zero default_id gives null, and any other id is
        /// resolved to a Default item and its search link.
        /// </summary>
        public static PropertyValue<SearchLevels> TypeSQL_Default_FullLoadExceptAzureMore8(DataReader<FieldIndexes> reader, LoadContext context, ScriptInfo script) {
            if(reader.IsNull(Fields.SQLTypes.default_id)) { return null;}
            int defaultId = reader.GetValue<int>(Fields.SQLTypes.default_id);
            if (defaultId == 0) { return null; }
            ITreeItem<string> defObj = context.GetObjectById(ObjType.Types.Default, defaultId);
            return new PropertyValue<SearchLevels>(defObj.GetSearchLink());
        }
        /// <summary>
        /// Same shape as the granular rule path, using the default_name and default_owner columns
        /// and the Default object type.
        /// </summary>
        public static PropertyValue<SearchLevels> TypeSQL_Default_GranularLoadExceptAzureMore8(DataReader<FieldIndexes> reader, LoadContext context, ScriptInfo script) {
            if(reader.IsNull(Fields.SQLTypes.default_name)) { return null; }
            string defaultName = reader.GetValue<string>(Fields.SQLTypes.default_name);
            if(string.IsNullOrEmpty(defaultName)) { return null; }
            string schemaName = reader.GetValue<string>(Fields.SQLTypes.default_owner);
            return new PropertyValue<SearchLevels>(new SearchLevels<string>(
                ObjType.SystemObjects.System,
                new SearchLevel<string>(schemaName, ObjType.Schemas.Schema),
                new SearchLevel<string>(defaultName, ObjType.Types.Default)));
        }
        public static PropertyValue<string> TypeSQL_Collation_AllAllMore8(DataReader<FieldIndexes> reader, LoadContext context, ScriptInfo script) {
            return reader.IsNull(Fields.SQLTypes.collation) ? null : new PropertyValue<string>(reader.GetValue<string>(Fields.SQLTypes.collation));
        }
        public static PropertyValue<bool> TypeSQL_IsNullable_AllAllMore8(DataReader<FieldIndexes> reader, LoadContext context, ScriptInfo script) {
            return reader.IsNull(Fields.SQLTypes.is_nullable) ? null : new PropertyValue<bool>(reader.GetValue<bool>(Fields.SQLTypes.is_nullable));
        }
        /// <summary>
        /// The id-to-link work is done by the shared AuthPrincipalId helper, given this type's
        /// auth_principal_id column.
        /// </summary>
        public static PropertyValue<SearchLevels> TypeSQL_AuthorizationPrincipal_FullLoadAllMore9(DataReader<FieldIndexes> reader, LoadContext context, ScriptInfo script) {
            return AuthPrincipalId(reader, context, Fields.SQLTypes.auth_principal_id);
        }
        /// <summary>
        /// Unlike the rule and default paths, this owner path of System then owner at Root level
        /// goes through context.Model.GetSearchLink with true before it is wrapped. A null or empty
        /// owner gives null.
        /// </summary>
        public static PropertyValue<SearchLevels> TypeSQL_AuthorizationPrincipal_GranularLoadAllMore9(DataReader<FieldIndexes> reader, LoadContext context, ScriptInfo script) {
            if(reader.IsNull(Fields.SQLTypes.auth_principal)) { return null; }
            string owner = reader.GetValue<string>(Fields.SQLTypes.auth_principal);
            if(string.IsNullOrEmpty(owner)) { return null; }
            return new PropertyValue<SearchLevels>(context.Model.GetSearchLink(new SearchLevels<string>(
                ObjType.SystemObjects.System,
                new SearchLevel<string>(owner, ObjType.SystemObjects.Root)), true));
        }
        #endregion
        #region TypeCLR
        /// <summary>
        /// Resolution by id goes through the shared AssemblyId helper.
        /// </summary>
        public static PropertyValue<SearchLevels> TypeCLR_Assembly_FullLoadExceptAzureMore9(DataReader<FieldIndexes> reader, LoadContext context, ScriptInfo script) {
            return AssemblyId(reader,context, Fields.CLRTypes.assembly_id);
        }
        /// <summary>
        /// AssemblyName gets three columns: the id, the name and the user-defined flag. How they
        /// combine is up to the helper.
        /// </summary>
        public static PropertyValue<SearchLevels> TypeCLR_Assembly_GranularLoadExceptAzureMore9(DataReader<FieldIndexes> reader, LoadContext context, ScriptInfo script) {
            return AssemblyName(reader,context, Fields.CLRTypes.assembly_id, Fields.CLRTypes.assembly, Fields.CLRTypes.assembly_is_user_defined);
        }
        /// <summary>
        /// The class name is kept as the raw string from assembly_class.
        /// </summary>
        public static PropertyValue<string> TypeCLR_Class_AllExceptAzureMore9(DataReader<FieldIndexes> reader, LoadContext context, ScriptInfo script) {
            return reader.IsNull(Fields.CLRTypes.assembly_class) ? null : new PropertyValue<string>(reader.GetValue<string>(Fields.CLRTypes.assembly_class));
        }
        /// <summary>
        /// A null flag gives null here, not a cached false as in the view encryption property.
        /// </summary>
        public static PropertyValue<bool> TypeCLR_IsBinaryOrdered_AllExceptAzureMore9(DataReader<FieldIndexes> reader, LoadContext context, ScriptInfo script) {
            return reader.IsNull(Fields.CLRTypes.is_binary_ordered) ? null : new PropertyValue<bool>(reader.GetValue<bool>(Fields.CLRTypes.is_binary_ordered));
        }
        public static PropertyValue<bool> TypeCLR_IsFixedLength_AllExceptAzureMore9(DataReader<FieldIndexes> reader, LoadContext context, ScriptInfo script) {
            return reader.IsNull(Fields.CLRTypes.is_fixed_length) ? null : new PropertyValue<bool>(reader.GetValue<bool>(Fields.CLRTypes.is_fixed_length));
        }
        /// <summary>
        /// Same helper as the SQL type principal, reading the CLR type's own auth_principal_id
        /// column.
        /// </summary>
        public static PropertyValue<SearchLevels> TypeCLR_AuthorizationPrincipal_FullLoadAllMore9(DataReader<FieldIndexes> reader, LoadContext context, ScriptInfo script) {
            return AuthPrincipalId(reader, context, Fields.CLRTypes.auth_principal_id);
        }
        /// <summary>
        /// Same as the SQL type granular owner: System then owner at Root, resolved through the
        /// model with true. A null or empty owner gives null.
        /// </summary>
        public static PropertyValue<SearchLevels> TypeCLR_AuthorizationPrincipal_GranularLoadAllMore9(DataReader<FieldIndexes> reader, LoadContext context, ScriptInfo script) {
            if(reader.IsNull(Fields.CLRTypes.auth_principal)) { return null; }
            string owner = reader.GetValue<string>(Fields.CLRTypes.auth_principal);
            if(string.IsNullOrEmpty(owner)) { return null; }
            return new PropertyValue<SearchLevels>(context.Model.GetSearchLink(new SearchLevels<string>(
                ObjType.SystemObjects.System,
                new SearchLevel<string>(owner, ObjType.SystemObjects.Root)), true));
        }
        #endregion
        #region View
        /// <summary>
        /// Both the body and encrypted columns are passed, so BodyWithEncrypt can handle the
        /// encrypted case for this body.
        /// </summary>
        public static PropertyValue<string> View_Body_AllAllMore9(DataReader<FieldIndexes> reader, LoadContext context, ScriptInfo script) {
            return BodyWithEncrypt(reader, context, Fields.ObjectBodies.body, Fields.ObjectBodies.encrypted);
        }
        /// <summary>
        /// This never returns null. A null body counts as encrypted, and only when a body exists is
        /// the encrypted column read, because of the short-circuit. For example, a null body gives
        /// true, and a present body with encrypted false gives false.
        /// </summary>
        public static PropertyValue<bool> View_Encrypted_AllExceptAzureMore8(DataReader<FieldIndexes> reader, LoadContext context, ScriptInfo script) {
            bool encrypted = reader.IsNull(Fields.ObjectBodies.body) || reader.GetValue<bool>(Fields.ObjectBodies.encrypted);
            // The bool is wrapped with GetCached, not a new instance.
            return PropertyValue<bool>.GetCached(encrypted);
        }
        /// <summary>
        /// Schemabound comes from the object bodies row, not the views columns.
        /// </summary>
        public static PropertyValue<bool> View_Schemabound_AllAllMore8(DataReader<FieldIndexes> reader, LoadContext context, ScriptInfo script) {
            return reader.IsNull(Fields.ObjectBodies.schemabound) ? null : new PropertyValue<bool>(reader.GetValue<bool>(Fields.ObjectBodies.schemabound));
        }
        /// <summary>
        /// ansi_nulls and quoted_identifier for views are also read from the object bodies fields.
        /// </summary>
        public static PropertyValue<bool> View_AnsiNulls(DataReader<FieldIndexes> reader, LoadContext context, ScriptInfo script) {
            return reader.IsNull(Fields.ObjectBodies.ansi_nulls) ? null : new PropertyValue<bool>(reader.GetValue<bool>(Fields.ObjectBodies.ansi_nulls));
        }
        public static PropertyValue<bool> View_QuotedIdentifier(DataReader<FieldIndexes> reader, LoadContext context, ScriptInfo script) {
            return reader.IsNull(Fields.ObjectBodies.quoted_identifier) ? null : new PropertyValue<bool>(reader.GetValue<bool>(Fields.ObjectBodies.quoted_identifier));
        }
        /// <summary>
        /// View ownership uses the Views column set, while the body-related properties above use
        /// ObjectBodies.
        /// </summary>
        public static PropertyValue<SearchLevels> View_AuthorizationPrincipal_FullLoadAllMore9(DataReader<FieldIndexes> reader, LoadContext context, ScriptInfo script) {
            return AuthPrincipalId(reader, context, Fields.Views.auth_principal_id);
        }
        /// <summary>
        /// Same owner path as the type variants, read from Views.auth_principal. A null or empty
        /// name gives null.
        /// </summary>
        public static PropertyValue<SearchLevels> View_AuthorizationPrincipal_GranularLoadAllMore9(DataReader<FieldIndexes> reader, LoadContext context, ScriptInfo script) {
            if(reader.IsNull(Fields.Views.auth_principal)) { return null; }
            string owner = reader.GetValue<string>(Fields.Views.auth_principal);
            if(string.IsNullOrEmpty(owner)) { return null; }
            return new PropertyValue<SearchLevels>(context.Model.GetSearchLink(new SearchLevels<string>(
                ObjType.SystemObjects.System,
                new SearchLevel<string>(owner, ObjType.SystemObjects.Root)), true));
        }
        #endregion
        #region Table
        /// <summary>
        /// Unlike the rule and default lookups, there is no zero check. Any non-null
        /// lob_data_space_id is resolved as a Dataspace item.
        /// </summary>
        public static PropertyValue<SearchLevels> Table_LOBDataspace_FullLoadExceptAzureMore8(DataReader<FieldIndexes> reader, LoadContext context, ScriptInfo script) {
            if(reader.IsNull(Fields.Tables.lob_data_space_id)) { return null; }
            int dataSpaceId = reader.GetValue<int>(Fields.Tables.lob_data_space_id);
            ITreeItem<string> dataspaceObj = context.GetObjectById(ObjType.Infos.Dataspace, dataSpaceId);
            return new PropertyValue<SearchLevels>(dataspaceObj.GetSearchLink());
        }
        /// <summary>
        /// This granular variant passes only the dataspace name column to FilegroupName.
        /// </summary>
        public static PropertyValue<SearchLevels> Table_LOBDataspace_GranularLoadExceptAzureOnly8(DataReader<FieldIndexes> reader, LoadContext context, ScriptInfo script) {
            return FilegroupName(reader, Fields.Tables.lob_data_space);
        }
        /// <summary>
        /// This granular variant passes both the dataspace name and its type to DataspaceName, so
        /// the helper can tell the kind of dataspace apart.
        /// </summary>
        public static PropertyValue<SearchLevels> Table_LOBDataspace_GranularLoadExceptAzureMore9(DataReader<FieldIndexes> reader, LoadContext context, ScriptInfo script) {
            return DataspaceName(reader, Fields.Tables.lob_data_space_name, Fields.Tables.lob_data_space_type);
        }
        #endregion
        #endregion
    }
#endregion
}
