using System;
using Quest.Schema.Common.Interfaces;
using Quest.Schema.Common.Interfaces.Model;
using Quest.Schema.Common.Interfaces.ObjectProperties.PropertyValues;
using Quest.Schema.Common.Interfaces.Scripts;
using Quest.Schema.Common.Interfaces.Snapshot.Data;
using Quest.Schema.Common.Interfaces.Snapshot.Data.Structure;
using Quest.Schema.Common.Interfaces.Tree;
using Quest.Schema.Common.Interfaces.Tree.Search;
using Quest.Schema.MSSQL.Interfaces;
using Quest.Schema.MSSQL.Interfaces.Enums;
using Quest.Schema.MSSQL.Snapshot;
#if SCHEMA
using LoadContext = Quest.Schema.Load.LoadContext;
#endif

namespace Quest.Schema.MSSQL.ModelLoad.LoadModel.Declarations
{
	internal abstract partial class LoadMethods
	{

        #region MSSQL Procedures

        /// <summary>
        /// Gets the authorization principal of the specified CLR procedure by its name.
        /// </summary>
        /// <param name="reader">The reader with data.</param>
        /// <param name="context">The script context.</param>
        /// <param name="script">The script info.</param>
        /// <returns>The authorization principal of the procedure.</returns>
        public static PropertyValue<SearchLevels> ProcedureCLR_AuthorizationPrincipal_GranularLoadExceptAzureMore9
            (DataReader<FieldIndexes> reader, LoadContext context, ScriptInfo script)
        {
            if (reader.IsNull(Fields.CLRProcedures.auth_principal))
                return null;

            var authPrincipal = reader.GetValue<string>(Fields.CLRProcedures.auth_principal);

            if (String.IsNullOrEmpty(authPrincipal))
                return null;

            var result = context.Model.GetSearchLink(
                new SearchLevels<string>(4, new SearchLevel<string>(authPrincipal, DatabasePrincipalLevelIndex)), true);
            return new PropertyValue<SearchLevels>(result);
        }

        /// <summary>
        /// Gets the authorization principal of the specified procedure by its identifier.
        /// </summary>
        /// <param name="reader">The reader with data.</param>
        /// <param name="context">The script context.</param>
        /// <param name="script">The script info.</param>
        /// <returns>The authorization principal of the procedure.</returns>
        public static PropertyValue<SearchLevels> ProcedureSQL_AuthorizationPrincipal_FullLoadAllMore9
            (DataReader<FieldIndexes> reader, LoadContext context, ScriptInfo script)
        {
            return AuthPrincipalId(reader, context, Fields.SQLProcedures.auth_principal_id);
        }

        /// <summary>
        /// Gets the authorization principal of the specified procedure by its name.
        /// </summary>
        /// <param name="reader">The reader with data.</param>
        /// <param name="context">The script context.</param>
        /// <param name="script">The script info.</param>
        /// <returns>The authorization principal of the procedure.</returns>
        public static PropertyValue<SearchLevels> ProcedureSQL_AuthorizationPrincipal_GranularLoadAllMore9
            (DataReader<FieldIndexes> reader, LoadContext context, ScriptInfo script)
        {
            if (reader.IsNull(Fields.SQLProcedures.auth_principal))
                return null;

            var authPrincipal = reader.GetValue<string>(Fields.SQLProcedures.auth_principal);

            if (String.IsNullOrEmpty(authPrincipal))
                return null;

            var result = context.Model.GetSearchLink(
                new SearchLevels<string>(4, new SearchLevel<string>(authPrincipal, DatabasePrincipalLevelIndex)), true);
            return new PropertyValue<SearchLevels>(result);
        }

        /// <summary>
        /// Gets the body of the specified procedure.
        /// </summary>
        /// <param name="reader">The reader with data.</param>
        /// <param name="context">The script context.</param>
        /// <param name="script">The script info.</param>
        /// <returns>The body of the procedure.</returns>
        public static PropertyValue<string> ProcedureSQL_Body_AllAllMore9(DataReader<FieldIndexes> reader,
                                                                          LoadContext context, ScriptInfo script)
        {
            return BodyWithEncrypt(reader, context, Fields.ObjectBodies.body, Fields.ObjectBodies.encrypted);
        }

        /// <summary>
        /// Gets the assembly class of the specified CLR procedure.
        /// </summary>
        /// <param name="reader">The reader with data.</param>
        /// <param name="context">The script context [not used].</param>
        /// <param name="script">The script info.</param>
        /// <returns>The assembly class of the procedure.</returns>
        public static PropertyValue<string> ProcedureCLR_Class(DataReader<FieldIndexes> reader,
                                                      LoadContext context, ScriptInfo script)
        {
            if (reader.IsNull(Fields.CLRProcedures.assembly_class))
                return null;

            return new PropertyValue<string>(reader.GetValue<string>(Fields.CLRProcedures.assembly_class));
        }

        /// <summary>
        /// Gets the flag indicating if the specified procedure is encrypted.
        /// </summary>
        /// <param name="reader">The reader with data.</param>
        /// <param name="context">The script context [not used].</param>
        /// <param name="script">The script info.</param>
        /// <returns>The flag indicating if the procedure is encrypted.</returns>
        public static PropertyValue<bool> ProcedureSQL_Encrypted_AllAllMore8(DataReader<FieldIndexes> reader,
            LoadContext context, ScriptInfo script)
        {
            bool isEncrypted = reader.IsNull(Fields.ObjectBodies.body) || reader.GetValue<bool>(Fields.ObjectBodies.encrypted);
            return PropertyValue<bool>.GetCached(isEncrypted);
        }

        /// <summary>
        /// Gets the execute principal of the specified CLR procedure by its identifier.
        /// </summary>
        /// <param name="reader">The reader with data.</param>
        /// <param name="context">The script context.</param>
        /// <param name="script">The script info.</param>
        /// <returns>The execute principal of the procedure.</returns>
        public static PropertyValue<SearchLevels> ProcedureCLR_ExecutePrincipal_FullLoadExceptAzureMore9
            (DataReader<FieldIndexes> reader, LoadContext context, ScriptInfo script)
        {
            if (reader.IsNull(Fields.CLRProcedures.execute_principal_id))
                return null;

            var principalId = reader.GetValue<int>(Fields.CLRProcedures.execute_principal_id);
            
			var principal = context.GetObjectById(DatabasePrincipalLevelIndex, principalId);
			return principal == null ? null : new PropertyValue<SearchLevels>(principal.GetSearchLink());
        }

        /// <summary>
        /// Gets the execute principal of the specified CLR procedure by its name.
        /// </summary>
        /// <param name="reader">The reader with data.</param>
        /// <param name="context">The script context.</param>
        /// <param name="script">The script info.</param>
        /// <returns>The execute principal of the procedure.</returns>
        public static PropertyValue<SearchLevels> ProcedureCLR_ExecutePrincipal_GranularLoadExceptAzureMore9
            (DataReader<FieldIndexes> reader, LoadContext context, ScriptInfo script)
        {
            if (reader.IsNull(Fields.CLRProcedures.execute_principal))
                return null;

            var principal = reader.GetValue<string>(Fields.CLRProcedures.execute_principal);

            if (string.IsNullOrEmpty(principal))
                return null;

            var result = context.Model.GetSearchLink(
                new SearchLevels<string>(4, new SearchLevel<string>(principal, DatabasePrincipalLevelIndex)), true);
            return new PropertyValue<SearchLevels>(result);
        }

        /// <summary>
        /// Gets the execute principal of the specified procedure by its identifier.
        /// </summary>
        /// <param name="reader">The reader with data.</param>
        /// <param name="context">The script context.</param>
        /// <param name="script">The script info.</param>
        /// <returns>The execute principal of the procedure.</returns>
        public static PropertyValue<SearchLevels> ProcedureSQL_ExecutePrincipal_FullLoadAllMore9
            (DataReader<FieldIndexes> reader, LoadContext context, ScriptInfo script)
        {
            return ExecutePrincipalId_SQL(reader, context, Fields.ObjectBodies.execute_principal_id, Fields.ObjectBodies.body);
        }

        /// <summary>
        /// Gets the execute principal of the specified procedure by its name.
        /// </summary>
        /// <param name="reader">The reader with data.</param>
        /// <param name="context">The script context.</param>
        /// <param name="script">The script info.</param>
        /// <returns>The execute principal of the procedure.</returns>
        public static PropertyValue<SearchLevels> ProcedureSQL_ExecutePrincipal_GranularLoadAllMore9
            (DataReader<FieldIndexes> reader, LoadContext context, ScriptInfo script)
        {
            if (reader.IsNull(Fields.ObjectBodies.execute_principal))
                return null;

            string principal = reader.GetValue<string>(Fields.ObjectBodies.execute_principal);
            if (string.IsNullOrEmpty(principal))
                return null;

            var result = context.Model.GetSearchLink(
                new SearchLevels<string>(4, new SearchLevel<string>(principal, DatabasePrincipalLevelIndex)), true);
            return new PropertyValue<SearchLevels>(result);
		}

        /// <summary>
        /// Gets the execute principal type of the specified CLR procedure.
        /// </summary>
        /// <param name="reader">The data reader.</param>
        /// <param name="context">The script context.</param>
		/// <param name="script">The script info.</param>
        /// <returns>The principal type of the procedure.</returns>
        public static PropertyValue<ExecutePrincipalTypes> ProcedureCLR_ExecutePrincipalType(DataReader<FieldIndexes> reader, LoadContext context, ScriptInfo script)
        {
            return ExecutePrincipalType_CLR(reader, context, Fields.CLRProcedures.execute_principal_id);
        }

        /// <summary>
        /// Gets the execute principal type of the specified procedure.
        /// </summary>
        /// <param name="reader">The data reader.</param>
        /// <param name="context">The script context.</param>
        /// <param name="script">The script info.</param>
        /// <returns>The principal type of the procedure.</returns>
        public static PropertyValue<ExecutePrincipalTypes> ProcedureSQL_ExecutePrincipalType(DataReader<FieldIndexes> reader, LoadContext context, ScriptInfo script)
        {
            return ExecutePrincipalType_SQL(reader, context, Fields.ObjectBodies.execute_principal_id, Fields.ObjectBodies.encrypted);
        }

        /// <summary>
        /// Gets the assembly method of the specified CLR procedure.
        /// </summary>
        /// <param name="reader">The reader with data.</param>
        /// <param name="context">The script context [not used].</param>
        /// <param name="script">The script info.</param>
        /// <returns>The method name for given procedure.</returns>
        public static PropertyValue<string> ProcedureCLR_Method(DataReader<FieldIndexes> reader,
                                                       LoadContext context, ScriptInfo script)
        {
            if (reader.IsNull(Fields.CLRProcedures.assembly_method))
                return null;
            
			return new PropertyValue<string>(reader.GetValue<string>(Fields.CLRProcedures.assembly_method));
        }

        /// <summary>
        /// Gets the quoted identifier setting of the specified procedure.
        /// </summary>
        /// <param name="reader">The data reader.</param>
        /// <param name="context">The script context [not used].</param>
        /// <param name="script">The script info.</param>
        /// <returns>The quote status of the procedure (or null if not available).</returns>
        public static PropertyValue<bool> ProcedureSQL_QuotedIdentifier(DataReader<FieldIndexes> reader,
                                                          LoadContext context, ScriptInfo script)
        {
            if (reader.IsNull(Fields.ObjectBodies.quoted_identifier))
                return null;

            return new PropertyValue<bool>(reader.GetValue<bool>(Fields.ObjectBodies.quoted_identifier));
        }

        #endregion

    }
}
