/*
 * Turns columns of the current DataReader row into PropertyValue objects for DRI defaults, SQL and
 * CLR DML triggers, filegroups and foreign keys, one static loader per property, all sharing the
 * (reader, context, script) signature. Most loaders test the column with IsNull first and return a
 * null PropertyValue, so an absent value stays distinct from false or an empty string. Paired
 * FullLoad and GranularLoad variants read the same property from different columns: full-load
 * variants mostly work from numeric ids, the principal and table ones resolving them to objects
 * already held by context through GetObjectById, while granular variants build a search link from
 * a name. Several loaders forward to shared helpers such as AssemblyName, BodyWithEncrypt,
 * ExecutePrincipalType_SQL or the nested DMLTrigger, FileGroup and ForeignKey helpers.
 */
using System;
using Quest.Schema.Common.Interfaces;
using Quest.Schema.Common.Interfaces.ObjectProperties.PropertyValues;
using Quest.Schema.Common.Interfaces.Scripts;
using Quest.Schema.Common.Interfaces.Snapshot.Data;
using Quest.Schema.Common.Interfaces.Tree.Search;
using Quest.Schema.Common.ModelLoad.Load.Declarations.PropertyLoadMethods;
using Quest.Schema.MSSQL.Interfaces;
using Quest.Schema.MSSQL.Snapshot;
using Enums = Quest.Schema.MSSQL.Interfaces.Enums;

namespace Quest.Schema.MSSQL.ModelLoad.LoadModel.Declarations
{
    internal abstract partial class LoadMethods : global::Quest.Schema.Common.ModelLoad.Load.Declarations.PropertyLoadMethods.LoadMethods<TwoPartDivisor<IntervalDivisor<Version>, ArrayDivisor<ServerEngineEditions>>, PropertyHolderContext, FieldIndexes, LoadContext>
    {
        /// <summary>
        /// Reads is_system_named from the DRI defaults columns; the IsNull test comes first so
        /// GetValue is never asked for a bool from a DB null, and a null result means the flag was
        /// not supplied rather than false.
        /// </summary>
        public static PropertyValue<bool> DefaultDRI_IsSystemNamed(DataReader<FieldIndexes> reader, LoadContext context, ScriptInfo script)
        {
            if (reader.IsNull(Fields.DRIDefaults.is_system_named))
                return null;
            return new PropertyValue<bool>(reader.GetValue<bool>(Fields.DRIDefaults.is_system_named));
        }

        public static PropertyValue<bool> DMLTriggerSQL_AnsiNulls(DataReader<FieldIndexes> reader, LoadContext context, ScriptInfo script)
        {
            if (reader.IsNull(Fields.ObjectBodies.ansi_nulls))
                return null;
            return new PropertyValue<bool>(reader.GetValue<bool>(Fields.ObjectBodies.ansi_nulls));
        }

        /// <summary>
        /// The full-load variant hands only the assembly_id column to AssemblyId, leaving the
        /// id-based handling of the assembly to that helper.
        /// </summary>
        public static PropertyValue<SearchLevels> DMLTriggerCLR_Assembly_FullLoadExceptAzureMore9(DataReader<FieldIndexes> reader, LoadContext context, ScriptInfo script)
        {
            return AssemblyId(reader, context, Fields.CLRDMLTriggers.assembly_id);
        }

        /// <summary>
        /// The granular variant passes the id, the assembly name and the assembly_is_user_defined
        /// flag columns, so AssemblyName can work from the name columns instead of relying on the
        /// id alone.
        /// </summary>
        public static PropertyValue<SearchLevels> DMLTriggerCLR_Assembly_GranularLoadExceptAzureMore9(DataReader<FieldIndexes> reader, LoadContext context, ScriptInfo script)
        {
            return AssemblyName(reader, context, Fields.CLRDMLTriggers.assembly_id, Fields.CLRDMLTriggers.assembly, Fields.CLRDMLTriggers.assembly_is_user_defined);
        }

        public static PropertyValue<string> DMLTriggerSQL_Body(DataReader<FieldIndexes> reader, LoadContext context, ScriptInfo script)
        {
            // The encrypted column is passed alongside the body so BodyWithEncrypt can treat the
            // body of an encrypted module differently from a readable one.
            return BodyWithEncrypt(reader, context, Fields.ObjectBodies.body, Fields.ObjectBodies.encrypted);
        }

        public static PropertyValue<string> DMLTriggerCLR_Class(DataReader<FieldIndexes> reader, LoadContext context, ScriptInfo script)
        {
            if (reader.IsNull(Fields.CLRDMLTriggers.assembly_class))
                return null;
            return new PropertyValue<string>(reader.GetValue<string>(Fields.CLRDMLTriggers.assembly_class));
        }

        /// <summary>
        /// Full-load form of the encrypted flag: a plain copy of the encrypted column, null when
        /// that column is null.
        /// </summary>
        public static PropertyValue<bool> DMLTriggerSQL_Encrypted_FullLoadAllMore8(DataReader<FieldIndexes> reader, LoadContext context, ScriptInfo script)
        {
            if (reader.IsNull(Fields.ObjectBodies.encrypted))
                return null;
            return new PropertyValue<bool>(reader.GetValue<bool>(Fields.ObjectBodies.encrypted));
        }

        public static PropertyValue<bool> DMLTriggerSQL_Encrypted_GranularLoadAllMore8(DataReader<FieldIndexes> reader, LoadContext context, ScriptInfo script)
        {
            // Granular form derives the flag instead: a null body counts as encrypted, and thanks
            // to the short-circuit the encrypted column is then not read at all. Example: body
            // null gives true; body present and encrypted 0 gives false; body present and
            // encrypted 1 gives true. The bool goes through GetCached rather than a new
            // PropertyValue.
            return PropertyValue<bool>.GetCached(reader.IsNull(Fields.ObjectBodies.body) || reader.GetValue<bool>(Fields.ObjectBodies.encrypted));
        }

        public static PropertyValue<SearchLevels> DMLTriggerCLR_ExecutePrincipal_FullLoadExceptAzureMore9(DataReader<FieldIndexes> reader, LoadContext context, ScriptInfo script)
        {
            if (reader.IsNull(Fields.CLRDMLTriggers.execute_principal_id))
                return null;
            // The principal id is wrapped in a one-element int array because GetObjectById takes a
            // composite key; here the key has a single part.
            int principalId = reader.GetValue<int>(Fields.CLRDMLTriggers.execute_principal_id);
            // The lookup is limited to the level given by DatabasePrincipalLevelIndex, so the id
            // is matched only against database principals loaded into context.
            var principal = context.GetObjectById(DatabasePrincipalLevelIndex, new int[1] { principalId });
            // A principal that context does not hold yields null instead of a dangling link; a
            // found one is stored as its own search link.
            return principal == null ? null : new PropertyValue<SearchLevels>(principal.GetSearchLink());
        }

        public static PropertyValue<SearchLevels> DMLTriggerCLR_ExecutePrincipal_GranularLoadExceptAzureMore9(DataReader<FieldIndexes> reader, LoadContext context, ScriptInfo script)
        {
            if (reader.IsNull(Fields.CLRDMLTriggers.execute_principal))
                return null;
            string principalName = reader.GetValue<string>(Fields.CLRDMLTriggers.execute_principal);
            // An empty name is treated like a DB null, so neither case builds a search link.
            if (string.IsNullOrEmpty(principalName))
                return null;
            // Builds a search path with a single level whose name is the principal name at
            // DatabasePrincipalLevelIndex, then asks the model to turn it into a link, passing
            // true as the second argument to GetSearchLink.
            return new PropertyValue<SearchLevels>(context.Model.GetSearchLink(new SearchLevels<string>((byte)4, new SearchLevel<string>(principalName, DatabasePrincipalLevelIndex)), true));
        }

        public static PropertyValue<SearchLevels> DMLTriggerSQL_ExecutePrincipal_FullLoadAllMore9(DataReader<FieldIndexes> reader, LoadContext context, ScriptInfo script)
        {
            // Passes the body column as well as the principal id, so ExecutePrincipalId_SQL can
            // take the module body into account when producing the principal link.
            return ExecutePrincipalId_SQL(reader, context, Fields.ObjectBodies.execute_principal_id, Fields.ObjectBodies.body);
        }

        public static PropertyValue<SearchLevels> DMLTriggerSQL_ExecutePrincipal_GranularLoadAllMore9(DataReader<FieldIndexes> reader, LoadContext context, ScriptInfo script)
        {
            // Same name-based resolution as the CLR granular loader, but reading the
            // execute_principal column of ObjectBodies.
            if (reader.IsNull(Fields.ObjectBodies.execute_principal))
                return null;
            string principalName = reader.GetValue<string>(Fields.ObjectBodies.execute_principal);
            if (string.IsNullOrEmpty(principalName))
                return null;
            return new PropertyValue<SearchLevels>(context.Model.GetSearchLink(new SearchLevels<string>((byte)4, new SearchLevel<string>(principalName, DatabasePrincipalLevelIndex)), true));
        }

        public static PropertyValue<Enums.ExecutePrincipalTypes> DMLTriggerCLR_ExecutePrincipalType(DataReader<FieldIndexes> reader, LoadContext context, ScriptInfo script)
        {
            // The CLR type needs only the principal id column, while the SQL variants below also
            // pass the encrypted column.
            return ExecutePrincipalType_CLR(reader, context, Fields.CLRDMLTriggers.execute_principal_id);
        }

        public static PropertyValue<Enums.ExecutePrincipalTypes> DMLTriggerSQL_ExecutePrincipalType_FullLoadAllMore9(DataReader<FieldIndexes> reader, LoadContext context, ScriptInfo script)
        {
            return ExecutePrincipalType_SQL(reader, context, Fields.ObjectBodies.execute_principal_id, Fields.ObjectBodies.encrypted);
        }

        public static PropertyValue<Enums.ExecutePrincipalTypes> DMLTriggerSQL_ExecutePrincipalType_GranularLoadAllMore9(DataReader<FieldIndexes> reader, LoadContext context, ScriptInfo script)
        {
            // Identical call to the full-load variant, so both load modes give the same execute
            // principal type for a SQL trigger.
            return ExecutePrincipalType_SQL(reader, context, Fields.ObjectBodies.execute_principal_id, Fields.ObjectBodies.encrypted);
        }

        public static PropertyValue<bool> DMLTriggerCLR_IsDisabled(DataReader<FieldIndexes> reader, LoadContext context, ScriptInfo script)
        {
            if (reader.IsNull(Fields.CLRDMLTriggers.is_disabled))
                return null;
            // Null-checked copy of is_disabled from the CLR trigger columns; the SQL loader below
            // reads the matching column of SQLDMLTriggers.
            return new PropertyValue<bool>(reader.GetValue<bool>(Fields.CLRDMLTriggers.is_disabled));
        }

        public static PropertyValue<bool> DMLTriggerSQL_IsDisabled(DataReader<FieldIndexes> reader, LoadContext context, ScriptInfo script)
        {
            if (reader.IsNull(Fields.SQLDMLTriggers.is_disabled))
                return null;
            return new PropertyValue<bool>(reader.GetValue<bool>(Fields.SQLDMLTriggers.is_disabled));
        }

        public static PropertyValue<bool> DMLTriggerCLR_IsNotForReplication(DataReader<FieldIndexes> reader, LoadContext context, ScriptInfo script)
        {
            if (reader.IsNull(Fields.CLRDMLTriggers.is_not_for_replication))
                return null;
            return new PropertyValue<bool>(reader.GetValue<bool>(Fields.CLRDMLTriggers.is_not_for_replication));
        }

        public static PropertyValue<bool> DMLTriggerSQL_IsNotForReplication(DataReader<FieldIndexes> reader, LoadContext context, ScriptInfo script)
        {
            if (reader.IsNull(Fields.SQLDMLTriggers.is_not_for_replication))
                return null;
            return new PropertyValue<bool>(reader.GetValue<bool>(Fields.SQLDMLTriggers.is_not_for_replication));
        }

        public static PropertyValue<string> DMLTriggerCLR_Method(DataReader<FieldIndexes> reader, LoadContext context, ScriptInfo script)
        {
            if (reader.IsNull(Fields.CLRDMLTriggers.assembly_method))
                return null;
            // Assembly method name, returned as is; unlike the execute principal name, an empty
            // string is not turned into null here.
            return new PropertyValue<string>(reader.GetValue<string>(Fields.CLRDMLTriggers.assembly_method));
        }

        public static PropertyValue<bool> DMLTriggerSQL_QuotedIdentifier(DataReader<FieldIndexes> reader, LoadContext context, ScriptInfo script)
        {
            if (reader.IsNull(Fields.ObjectBodies.quoted_identifier))
                return null;
            return new PropertyValue<bool>(reader.GetValue<bool>(Fields.ObjectBodies.quoted_identifier));
        }

        public static PropertyValue<Enums.TriggerExecuteTypes> DMLTriggerCLR_TriggerExecuteType(DataReader<FieldIndexes> reader, LoadContext context, ScriptInfo script)
        {
            // The trigger execute type is derived by DMLTrigger.ExecuteType from is_instead_of
            // alone; the SQL variant below does the same from its own column.
            return LoadMethods.DMLTrigger.ExecuteType(reader, Fields.CLRDMLTriggers.is_instead_of);
        }

        public static PropertyValue<Enums.TriggerExecuteTypes> DMLTriggerSQL_TriggerExecuteType(DataReader<FieldIndexes> reader, LoadContext context, ScriptInfo script)
        {
            return LoadMethods.DMLTrigger.ExecuteType(reader, Fields.SQLDMLTriggers.is_instead_of);
        }

        public static PropertyValue<bool> FileGroup_IsDefault(DataReader<FieldIndexes> reader, LoadContext context, ScriptInfo script)
        {
            if (reader.IsNull(Fields.Filegroups.is_default))
                return null;
            return new PropertyValue<bool>(reader.GetValue<bool>(Fields.Filegroups.is_default));
        }

        public static PropertyValue<bool> FileGroup_IsReadOnly(DataReader<FieldIndexes> reader, LoadContext context, ScriptInfo script)
        {
            if (reader.IsNull(Fields.Filegroups.is_read_only))
                return null;
            return new PropertyValue<bool>(reader.GetValue<bool>(Fields.Filegroups.is_read_only));
        }

        public static PropertyValue<int> FileGroup_SubType_AllExceptAzureMore10(DataReader<FieldIndexes> reader, LoadContext context, ScriptInfo script)
        {
            // Unlike the other loaders here, this one forwards script to its helper together with
            // the filegroup type column.
            return LoadMethods.FileGroup.SubTypeMore10(reader, context, script, Fields.Filegroups.type);
        }

        public static PropertyValue<Enums.FKActionTypes> ForeignKey_DeleteRefAction(DataReader<FieldIndexes> reader, LoadContext context, ScriptInfo script)
        {
            // Maps the raw delete_ref_action column to an FKActionTypes value through the shared
            // ForeignKey.RefAction helper.
            return LoadMethods.ForeignKey.RefAction(reader, Fields.ForeignKeys.delete_ref_action);
        }

        public static PropertyValue<bool> ForeignKey_IsDisabled(DataReader<FieldIndexes> reader, LoadContext context, ScriptInfo script)
        {
            if (reader.IsNull(Fields.ForeignKeys.is_disabled))
                return null;
            return new PropertyValue<bool>(reader.GetValue<bool>(Fields.ForeignKeys.is_disabled));
        }

        public static PropertyValue<bool> ForeignKey_IsFileTableConstraint(DataReader<FieldIndexes> reader, LoadContext context, ScriptInfo script)
        {
            if (reader.IsNull(Fields.ForeignKeys.is_filetable_constraint))
                return null;
            return new PropertyValue<bool>(reader.GetValue<bool>(Fields.ForeignKeys.is_filetable_constraint));
        }

        public static PropertyValue<bool> ForeignKey_IsNotForReplication(DataReader<FieldIndexes> reader, LoadContext context, ScriptInfo script)
        {
            if (reader.IsNull(Fields.ForeignKeys.is_not_for_replication))
                return null;
            return new PropertyValue<bool>(reader.GetValue<bool>(Fields.ForeignKeys.is_not_for_replication));
        }

        public static PropertyValue<bool> ForeignKey_IsNotTrusted(DataReader<FieldIndexes> reader, LoadContext context, ScriptInfo script)
        {
            if (reader.IsNull(Fields.ForeignKeys.is_not_trusted))
                return null;
            return new PropertyValue<bool>(reader.GetValue<bool>(Fields.ForeignKeys.is_not_trusted));
        }

        public static PropertyValue<bool> ForeignKey_IsSystemNamed(DataReader<FieldIndexes> reader, LoadContext context, ScriptInfo script)
        {
            if (reader.IsNull(Fields.ForeignKeys.is_system_named))
                return null;
            return new PropertyValue<bool>(reader.GetValue<bool>(Fields.ForeignKeys.is_system_named));
        }

        public static PropertyValue<SearchLevels> ForeignKey_RefTable_FullLoadAllMore8(DataReader<FieldIndexes> reader, LoadContext context, ScriptInfo script)
        {
            if (reader.IsNull(Fields.ForeignKeys.ref_object_id))
                return null;
            // The referenced table id, read only after the null check so a missing reference
            // returns null.
            int objectId = reader.GetValue<int>(Fields.ForeignKeys.ref_object_id);
            // Resolves the id among tables by ObjType.Infos.Table.Index with a one-element key and
            // stores the table's search link as the referenced table.
            return new PropertyValue<SearchLevels>(context.GetObjectById(ObjType.Infos.Table.Index, new int[1] { objectId }).GetSearchLink());
        }
    }
}
