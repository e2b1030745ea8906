/*
 * Turns columns of one catalog reader row into typed property values for database principals,
 * principal aliases, SQL and CLR DDL triggers, defaults and DRI defaults. Each static method takes
 * the reader, the load context and the script info, and most return null when their source column
 * is null. Reference properties come in two forms. Full-load methods read an integer id and
 * resolve it through context.GetObjectById to an object that has already been loaded, then return
 * that object's search link. Granular-load methods read a name and build a SearchLevels path under
 * the server model, which they pass to context.Model.GetSearchLink. Body, assembly and
 * execute-principal values go through shared helpers in the base LoadMethods class.
 */
using System;
using Quest.Schema.Common.ModelLoad.Load.Declarations.PropertyLoadMethods;
using Quest.Schema.Common.Interfaces;
using Quest.Schema.Common.Interfaces.Model;
using Quest.Schema.Common.Interfaces.ObjectProperties.PropertyValues;
using Quest.Schema.Common.Interfaces.Parser;
using Quest.Schema.Common.Interfaces.Tree.Search;
using Quest.Schema.Common.Interfaces.Snapshot.Data;
using Quest.Schema.Common.Interfaces.Scripts;
using Quest.Schema.MSSQL.Interfaces;
using Quest.Schema.MSSQL.Interfaces.Enums;
using Quest.Schema.MSSQL.Snapshot;

namespace Quest.Schema.MSSQL.ModelLoad.LoadModel.Declarations
{
    internal abstract partial class LoadMethods : LoadMethods<TwoPartDivisor<IntervalDivisor<Version>, ArrayDivisor<ServerEngineEditions>>, PropertyHolderContext, FieldIndexes, LoadContext>
    {
        /// <summary>
        /// Builds a name-based link to a server login. The login does not need to be loaded yet,
        /// because only its name and TypeIds.Login go into the search path under
        /// SearchLevelIndicies.ServerModel_Login.
        /// </summary>
        public static PropertyValue<SearchLevels> DatabasePrincipal_Login_AllExceptAzureOnly8(DataReader<FieldIndexes> reader, LoadContext context, ScriptInfo script)
        {
            if (reader.IsNull(Fields.DatabasePrincipals.login_name))
                return null;
            var login_name = reader.GetValue<string>(Fields.DatabasePrincipals.login_name);
            // An empty name is treated like a null column, so no link is ever built with an empty
            // level name.
            if (string.IsNullOrEmpty(login_name))
                return null;

            return new PropertyValue<SearchLevels>(context.Model.GetSearchLink(new SearchLevels<string>(SearchLevelIndicies.ServerModel_Login,
                new SearchLevel<string>(login_name, TypeIds.Login)), true));
        }

        /// <summary>
        /// Its body matches DatabasePrincipal_Login_AllExceptAzureOnly8 and the granular variant
        /// below, so keep all three in step when changing the login lookup.
        /// </summary>
        public static PropertyValue<SearchLevels> DatabasePrincipal_Login_AllAllAzureMore11(DataReader<FieldIndexes> reader, LoadContext context, ScriptInfo script)
        {
            if (reader.IsNull(Fields.DatabasePrincipals.login_name))
                return null;
            var loginName = reader.GetValue<string>(Fields.DatabasePrincipals.login_name);
            if (string.IsNullOrEmpty(loginName))
                return null;

            return new PropertyValue<SearchLevels>(context.Model.GetSearchLink(new SearchLevels<string>(SearchLevelIndicies.ServerModel_Login,
                new SearchLevel<string>(loginName, TypeIds.Login)), true));
        }

        /// <summary>
        /// Takes the id route instead of the name route. The login_id column is resolved against
        /// objects already in the context, and the found object supplies its own search link.
        /// </summary>
        public static PropertyValue<SearchLevels> DatabasePrincipal_Login_FullLoadExceptAzureMore9(DataReader<FieldIndexes> reader, LoadContext context, ScriptInfo script)
        {
            if (reader.IsNull(Fields.DatabasePrincipals.login_id))
                return null;
            var login_id = reader.GetValue<int>(Fields.DatabasePrincipals.login_id);

            var login = context.GetObjectById(TypeIds.Login, login_id);
            // The result of GetObjectById is used without a null check here.
            // DDLTriggerCLR_ExecutePrincipal_FullLoadExceptAzureMore9 does check for null.
            return new PropertyValue<SearchLevels>(login.GetSearchLink());
        }

        public static PropertyValue<SearchLevels> DatabasePrincipal_Login_GranularLoadExceptAzureMore9(DataReader<FieldIndexes> reader, LoadContext context, ScriptInfo script)
        {
            if (reader.IsNull(Fields.DatabasePrincipals.login_name))
                return null;
            var login_name = reader.GetValue<string>(Fields.DatabasePrincipals.login_name);
            if (string.IsNullOrEmpty(login_name))
                return null;

            return new PropertyValue<SearchLevels>(context.Model.GetSearchLink(
                new SearchLevels<string>(SearchLevelIndicies.ServerModel_Login, 
                new SearchLevel<string>(login_name, TypeIds.Login)), true));
        }

        /// <summary>
        /// Passes the Windows principal name through unchanged. Unlike the login-name methods, an
        /// empty string is kept as a value and not turned into null.
        /// </summary>
        public static PropertyValue<string> DatabasePrincipal_WindowsPrincipalName(DataReader<FieldIndexes> reader, LoadContext context, ScriptInfo script)
        {
            if (reader.IsNull(Fields.DatabasePrincipals.win_principal))
                return null;

            return new PropertyValue<string>(reader.GetValue<string>(Fields.DatabasePrincipals.win_principal));
        }

        /// <summary>
        /// Full-load alias target: the aliased user is found by its database principal id among the
        /// objects already loaded in the context.
        /// </summary>
        public static PropertyValue<SearchLevels> DatabasePrincipalAlias_AliasedUser_FullLoadExceptAzureOnly8To9(DataReader<FieldIndexes> reader,
                    LoadContext context, ScriptInfo script)
        {
            if (reader.IsNull(Fields.DatabasePrincipalsAliases.database_principal_id))
                return null;

            var database_principal_id = reader.GetValue<int>(Fields.DatabasePrincipalsAliases.database_principal_id);

            var aliasedUser = context.GetObjectById(TypeIds.DatabasePrincipal, database_principal_id);
            return new PropertyValue<SearchLevels>(aliasedUser.GetSearchLink());
        }

        /// <summary>
        /// Granular alias target: builds the link from the principal's name under
        /// SearchLevelIndicies.ServerModel_DatabasePrincipal, with the same null and empty guards
        /// as the login lookups.
        /// </summary>
        public static PropertyValue<SearchLevels> DatabasePrincipalAlias_AliasedUser_GranularLoadExceptAzureOnly8To9(DataReader<FieldIndexes> reader,
            LoadContext context, ScriptInfo script)
        {
            if (reader.IsNull(Fields.DatabasePrincipalsAliases.database_principal))
                return null;
            var database_principal = reader.GetValue<string>(Fields.DatabasePrincipalsAliases.database_principal);
            if (String.IsNullOrEmpty(database_principal))
                return null;

            return new PropertyValue<SearchLevels>(context.Model.GetSearchLink(new SearchLevels<string>(SearchLevelIndicies.ServerModel_DatabasePrincipal, 
                new SearchLevel<string>(database_principal, TypeIds.DatabasePrincipal)), true));
        }

        public static PropertyValue<bool> DDLTriggerSQL_AnsiNulls(DataReader<FieldIndexes> reader, LoadContext context, ScriptInfo script)
        {
            if (reader.IsNull(Fields.SQLDDLTriggers.ansi_nulls))
                return null;

            return new PropertyValue<bool>(reader.GetValue<bool>(Fields.SQLDDLTriggers.ansi_nulls));
        }

        public static PropertyValue<SearchLevels> DDLTriggerCLR_Assembly_FullLoadExceptAzureMore9(DataReader<FieldIndexes> reader,
            LoadContext context, ScriptInfo script)
        {
            // Only the assembly id column is needed for the full-load route; the AssemblyId helper
            // resolves it.
            return AssemblyId(reader, context, Fields.CLRDDLTriggers.assembly_id);
        }

        public static PropertyValue<SearchLevels> DDLTriggerCLR_Assembly_GranularLoadExceptAzureMore9(DataReader<FieldIndexes> reader,
            LoadContext context, ScriptInfo script)
        {
            // The granular route hands the id, name and user-defined flag columns to AssemblyName,
            // which decides how to build the assembly link from them.
            return AssemblyName(reader, context, Fields.CLRDDLTriggers.assembly_id, Fields.CLRDDLTriggers.assembly, Fields.CLRDDLTriggers.assembly_is_user_defined);
        }

        public static PropertyValue<string> DDLTriggerSQL_Body(DataReader<FieldIndexes> reader, LoadContext context, ScriptInfo script)
        {
            // The body and encrypted columns are given together so that BodyWithEncrypt can
            // combine the text with the encryption flag.
            return BodyWithEncrypt(reader, context, Fields.SQLDDLTriggers.body, Fields.SQLDDLTriggers.encrypted);
        }

        public static PropertyValue<string> DDLTriggerCLR_Class(DataReader<FieldIndexes> reader, LoadContext context, ScriptInfo script)
        {
            if (reader.IsNull(Fields.CLRDDLTriggers.assembly_class))
                return null;

            return new PropertyValue<string>(reader.GetValue<string>(Fields.CLRDDLTriggers.assembly_class));
        }

        public static PropertyValue<bool> DDLTriggerSQL_Encrypted(DataReader<FieldIndexes> reader, LoadContext context, ScriptInfo script)
        {
            // Unlike the other flag readers, this method never returns null. A null body counts as
            // encrypted, and because `||` short-circuits, the encrypted column is read only when a
            // body is present. Example: body null, encrypted false gives true; body present,
            // encrypted false gives false. GetCached is used in place of a new PropertyValue.
            return PropertyValue<bool>.GetCached(reader.IsNull(Fields.SQLDDLTriggers.body) || reader.GetValue<bool>(Fields.SQLDDLTriggers.encrypted));
        }

        public static PropertyValue<SearchLevels> DDLTriggerCLR_ExecutePrincipal_FullLoadExceptAzureMore9(DataReader<FieldIndexes> reader,
            LoadContext context, ScriptInfo script)
        {
            if (reader.IsNull(Fields.CLRDDLTriggers.execute_principal_id))
                return null;

            var execute_principal_id = reader.GetValue<int>(Fields.CLRDDLTriggers.execute_principal_id);

            var executePrincipal = context.GetObjectById(TypeIds.DatabasePrincipal, execute_principal_id);
            // Returns null when no principal with that id is in the context. In that case no link
            // is made and no exception is thrown.
            return executePrincipal == null ? null : new PropertyValue<SearchLevels>(executePrincipal.GetSearchLink());
        }

        public static PropertyValue<SearchLevels> DDLTriggerCLR_ExecutePrincipal_GranularLoadExceptAzureMore9(DataReader<FieldIndexes> reader,
            LoadContext context, ScriptInfo script)
        {
            // Name-based execute principal for CLR triggers; a null or empty name yields no link.
            if (reader.IsNull(Fields.CLRDDLTriggers.execute_principal))
                return null;
            var execute_principal = reader.GetValue<string>(Fields.CLRDDLTriggers.execute_principal);
            if (String.IsNullOrEmpty(execute_principal))
                return null;

            return new PropertyValue<SearchLevels>(context.Model.GetSearchLink(new SearchLevels<string>(SearchLevelIndicies.ServerModel_DatabasePrincipal, 
                new SearchLevel<string>(execute_principal, TypeIds.DatabasePrincipal)), true));
        }

        public static PropertyValue<SearchLevels> DDLTriggerSQL_ExecutePrincipal_FullLoadAllMore9(DataReader<FieldIndexes> reader,
            LoadContext context, ScriptInfo script)
        {
            // The body column goes to the helper along with the principal id, so the helper can
            // account for the body when it produces the link.
            return ExecutePrincipalId_SQL(reader, context, Fields.SQLDDLTriggers.execute_principal_id, Fields.SQLDDLTriggers.body);
        }

        public static PropertyValue<SearchLevels> DDLTriggerSQL_ExecutePrincipal_GranularLoadAllMore9(DataReader<FieldIndexes> reader,
            LoadContext context, ScriptInfo script)
        {
            // Same name-based lookup as the CLR granular variant, but it reads the SQLDDLTriggers
            // columns.
            if (reader.IsNull(Fields.SQLDDLTriggers.execute_principal))
                return null;
            var execute_principal = reader.GetValue<string>(Fields.SQLDDLTriggers.execute_principal);
            if (String.IsNullOrEmpty(execute_principal))
                return null;

            return new PropertyValue<SearchLevels>(context.Model.GetSearchLink(new SearchLevels<string>(SearchLevelIndicies.ServerModel_DatabasePrincipal, 
                new SearchLevel<string>(execute_principal, TypeIds.DatabasePrincipal)), true));
        }

        public static PropertyValue<ExecutePrincipalTypes> DDLTriggerCLR_ExecutePrincipalType(DataReader<FieldIndexes> reader,
            LoadContext context, ScriptInfo script)
        {
            // The CLR type helper receives only the execute principal id column.
            return ExecutePrincipalType_CLR(reader, context, Fields.CLRDDLTriggers.execute_principal_id);
        }

        public static PropertyValue<ExecutePrincipalTypes> DDLTriggerSQL_ExecutePrincipalType(DataReader<FieldIndexes> reader,
            LoadContext context, ScriptInfo script)
        {
            // The SQL type helper also receives the encrypted column, which the CLR variant does
            // not.
            return ExecutePrincipalType_SQL(reader, context, Fields.SQLDDLTriggers.execute_principal_id, Fields.SQLDDLTriggers.encrypted);
        }

        /// <summary>
        /// CLR and SQL triggers read is_disabled from their own field sets, so each trigger kind
        /// needs its own reader even though the logic is the same.
        /// </summary>
        public static PropertyValue<bool> DDLTriggerCLR_IsDisabled(DataReader<FieldIndexes> reader, LoadContext context, ScriptInfo script)
        {
            if (reader.IsNull(Fields.CLRDDLTriggers.is_disabled))
                return null;

            return new PropertyValue<bool>(reader.GetValue<bool>(Fields.CLRDDLTriggers.is_disabled));
        }

        public static PropertyValue<bool> DDLTriggerSQL_IsDisabled(DataReader<FieldIndexes> reader, LoadContext context, ScriptInfo script)
        {
            if (reader.IsNull(Fields.SQLDDLTriggers.is_disabled))
                return null;

            return new PropertyValue<bool>(reader.GetValue<bool>(Fields.SQLDDLTriggers.is_disabled));
        }
        /// <summary>
        /// Together with DDLTriggerCLR_Class, this supplies the assembly method name that
        /// identifies the CLR entry point; a null column gives no value.
        /// </summary>
        public static PropertyValue<string> DDLTriggerCLR_Method(DataReader<FieldIndexes> reader, LoadContext context, ScriptInfo script)
        {
            if (reader.IsNull(Fields.CLRDDLTriggers.assembly_method))
                return null;

            return new PropertyValue<string>(reader.GetValue<string>(Fields.CLRDDLTriggers.assembly_method));
        }

        /// <summary>
        /// Read separately from ansi_nulls, so either setting can be present while the other is
        /// null.
        /// </summary>
        public static PropertyValue<bool> DDLTriggerSQL_QuotedIdentifier(DataReader<FieldIndexes> reader, LoadContext context, ScriptInfo script)
        {
            if (reader.IsNull(Fields.SQLDDLTriggers.quoted_identifier))
                return null;

            return new PropertyValue<bool>(reader.GetValue<bool>(Fields.SQLDDLTriggers.quoted_identifier));
        }

        /// <summary>
        /// Default settings come from the shared ObjectBodies fields, not from a default-specific
        /// field set.
        /// </summary>
        public static PropertyValue<bool> Default_AnsiNulls(DataReader<FieldIndexes> reader, LoadContext context, ScriptInfo script)
        {
            if (reader.IsNull(Fields.ObjectBodies.ansi_nulls))
                return null;

            return new PropertyValue<bool>(reader.GetValue<bool>(Fields.ObjectBodies.ansi_nulls));
        }

        public static PropertyValue<string> Default_Body(DataReader<FieldIndexes> reader, LoadContext context, ScriptInfo script)
        {
            // The body is loaded through the trimming helper rather than passed through raw like
            // the name and class columns.
            return LoadTrimmedBody(reader, context, Fields.ObjectBodies.body);
        }

        public static PropertyValue<bool> Default_QuotedIdentifier(DataReader<FieldIndexes> reader, LoadContext context, ScriptInfo script)
        {
            if (reader.IsNull(Fields.ObjectBodies.quoted_identifier))
                return null;

            return new PropertyValue<bool>(reader.GetValue<bool>(Fields.ObjectBodies.quoted_identifier));
        }

        /// <summary>
        /// Differs from Default_Body in two ways: it reads from the DRIDefaults fields, and it uses
        /// LoadTrimmedBodyMarkObjectBrokenIfNull instead of LoadTrimmedBody.
        /// </summary>
        public static PropertyValue<string> DefaultDRI_Body_AllAllMore9(DataReader<FieldIndexes> reader, LoadContext context, ScriptInfo script)
        {
            return LoadTrimmedBodyMarkObjectBrokenIfNull(reader, context, Fields.DRIDefaults.body);
        }

        /// <summary>
        /// Plain flag read: null when the column is null, otherwise the stored boolean.
        /// </summary>
        public static PropertyValue<bool> DefaultDRI_IsFileTableConstraint(DataReader<FieldIndexes> reader, LoadContext context, ScriptInfo script)
        {
            if (reader.IsNull(Fields.DRIDefaults.is_filetable_constraint))
                return null;

            return new PropertyValue<bool>(reader.GetValue<bool>(Fields.DRIDefaults.is_filetable_constraint));
        }
    }
}
