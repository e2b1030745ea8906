/*
 * Turns one row from SQL Server catalog queries into typed property values for model objects. The
 * values include sub type codes, flags and enums, sequence bounds, spatial index settings, and
 * links to other objects. Each static method reads fields from the current DataReader row through
 * Fields constants. It returns a PropertyValue, or null when the property has no value for that
 * row. Reference properties look up objects by id in the LoadContext, which can only find objects
 * it already holds, or they build a search chain from names. Codes outside the handled set throw
 * ApplicationException, which stops loading that row.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Quest.Schema.Common.ModelLoad.Load.Declarations.PropertyLoadMethods;
using Quest.Schema.Common.Interfaces;
using Quest.Schema.Common.Interfaces.ObjectProperties.PropertyValues;
using Quest.Schema.Common.Interfaces.Snapshot.Data;
using Quest.Schema.Common.Interfaces.Snapshot.Data.Structure;
using Quest.Schema.Common.Interfaces.Model;
using Quest.Schema.Common.Interfaces.Scripts;
using Quest.Schema.Common.Interfaces.Tree.Search;
using Quest.Schema.MSSQL.Interfaces;
using Quest.Schema.MSSQL.Interfaces.Enums;
using Quest.Schema.MSSQL.Interfaces.Utils;
using Quest.Schema.MSSQL.Snapshot;
using Quest.Shared;
using Quest.Shared.MSSQL.Types;
using String = System.String;



namespace Quest.Schema.MSSQL.ModelLoad.LoadModel.Declarations
{
    internal abstract partial class LoadMethods : LoadMethods<TwoPartDivisor<IntervalDivisor<Version>, ArrayDivisor<ServerEngineEditions>>, PropertyHolderContext, FieldIndexes, LoadContext>
    {
        #region Nested

        public static partial class Type
        {
            #region TypeProperty

            /// <summary>
            /// Description for TypeProperty property
            /// </summary>
            /// <param name="reader"><see cref="DataReader{T}"/></param>
            /// <param name="context"><see cref="LoadContext"/></param>
            /// <param name="propertycontext"><see cref="ScriptInfo"/></param>
            /// <returns><see cref="PropertyValue{T}"/>Property value<see cref="SearchLevels"/></returns>
            public static PropertyValue<SearchLevels> TypeProperty(DataReader<FieldIndexes> reader, LoadContext context, ScriptInfo propertycontext)
            {
                // A null system_type_id leaves the type property unset for this row, instead of
                // producing a link.
                if (reader.IsNull(Fields.SQLTypes.system_type_id))
                    return null;

                // The id is read as a byte. It is used both for the lookup of a loaded object and
                // for the descriptor fallback below.
                var systemTypeId = reader.GetValue<byte>(Fields.SQLTypes.system_type_id);

                // First choice: an object of the Type kind that the load context already holds
                // under this id. If one exists, the property links straight to it.
                var refSystemType = context.GetObjectById(ObjType.Infos.Type.Index, systemTypeId);
                if (refSystemType != null)
                {
                    return new PropertyValue<SearchLevels>(refSystemType.GetSearchLink());
                }

                // Fallback when no loaded type has this id. The holder context's system type table
                // supplies a descriptor, and the descriptor holds stored search levels for the
                // built-in type.
                var systemTypeDescriptor = context.HolderContext.SystemTypes.GetDescriptor(systemTypeId);

                // The descriptor's levels are cloned, cast to SearchLevels and turned into a model
                // search link. True is passed as the second argument, as FederatedDistribution
                // also does.
                return new PropertyValue<SearchLevels>(context.Model.GetSearchLink((SearchLevels)systemTypeDescriptor.Content.SearchLevelsString.Clone(), true));
            }

            #endregion TypeProperty
        }
        /// <summary>
        /// Only a trigger's execution mode is decoded here. The caller passes the field to read, so
        /// the method is not tied to one column.
        /// </summary>
        public static class DMLTrigger
        {
            #region ExecuteType

            /// <summary>
            /// Description for ExecuteType property
            /// </summary>
            /// <param name="reader"><see cref="DataReader{T}"/></param>
            /// <param name="fieldIndex"><see cref="Field{T1,T2}"/></param>
            /// <returns><see cref="PropertyValue{T}"/>Property value<see cref="TriggerExecuteTypes"/></returns>
            public static PropertyValue<TriggerExecuteTypes> ExecuteType(DataReader<FieldIndexes> reader, Field<bool, FieldIndexes> fieldIndex)
            {
                // The value is read without a null check, so this method expects a boolean in the
                // given column.
                var value = reader.GetValue<bool>(fieldIndex);


                // Two-state mapping: true gives ExecuteInstead and false gives ExecuteAfter. No
                // other execution type can come out of this method.
                return PropertyValue<TriggerExecuteTypes>.GetCached(value ? TriggerExecuteTypes.ExecuteInstead : TriggerExecuteTypes.ExecuteAfter);
            }

            #endregion ExecuteType
        }

        /// <summary>
        /// Table properties: lock escalation, a sub type code in two variants, and links for
        /// federated columns and distributions.
        /// </summary>
        public static class Table
        {
            #region LockEscalation

            /// <summary>
            /// Description for LockEscalation property
            /// </summary>
            /// <param name="reader"><see cref="DataReader{T}"/></param>
            /// <param name="context"><see cref="LoadContext"/></param>
            /// <param name="propertycontext"><see cref="ScriptInfo"/></param>
            /// <returns><see cref="PropertyValue{T}"/>Property value<see cref="LockEscalationTypes"/></returns>
            public static PropertyValue<LockEscalationTypes> LockEscalation(DataReader<FieldIndexes> reader,
                                                                            LoadContext context,
                                                                            ScriptInfo propertycontext)
            {
                // The raw lock_escalation byte is cast straight to LockEscalationTypes. An enum
                // cast does not check that the value is defined, so a byte with no matching member
                // passes through as that number.
                var lockEscalation = reader.GetValue<byte>(Fields.Tables.lock_escalation);

                return PropertyValue<LockEscalationTypes>.GetCached((LockEscalationTypes)lockEscalation);
            }

            #endregion LockEscalation

            #region SubType<11

            /// <summary>
            /// Description for SubType property
            /// </summary>
            /// <param name="reader"><see cref="DataReader{T}"/></param>
            /// <param name="context"><see cref="LoadContext"/></param>
            /// <param name="script"><see cref="ScriptInfo"/></param>
            /// <returns><see cref="PropertyValue{T}"/>Property value<see cref="Int32"/></returns>
            public static PropertyValue<int> SubTypeLess11(DataReader<FieldIndexes> reader,
                                                           LoadContext context,
                                                           ScriptInfo script)
            {
                // Always gives sub type 3. The reader, context and script are not consulted, so
                // this variant never reports a file table.
                return PropertyValue<int>.GetCached(3);
            }

            #endregion SubType<11

            #region SubType11

            /// <summary>
            /// Description for SubType property
            /// </summary>
            /// <param name="reader"><see cref="DataReader{T}"/></param>
            /// <param name="context"><see cref="LoadContext"/></param>
            /// <param name="script"><see cref="ScriptInfo"/></param>
            /// <returns><see cref="PropertyValue{T}"/>Property value<see cref="Int32"/></returns>
            public static PropertyValue<int> SubType11(DataReader<FieldIndexes> reader,
                                                       LoadContext context,
                                                       ScriptInfo script)
            {
                // is_filetable picks the code: a file table gets 5, and any other table gets 3.
                // That 3 is the same value SubTypeLess11 always returns.
                var isFileTable = reader.GetValue<bool>(Fields.Tables.is_filetable);
                if (isFileTable)
                    return PropertyValue<int>.GetCached(5);
                
                return PropertyValue<int>.GetCached(3);
            }

            #endregion SubType11

            #region FederatedColumn

            /// <summary>
            /// Description for FederatedColumn property
            /// </summary>
            /// <param name="reader"><see cref="DataReader{T}"/></param>
            /// <param name="context"><see cref="LoadContext"/></param>
            /// <param name="script"><see cref="ScriptInfo"/></param>
            /// <returns><see cref="PropertyValue{T}"/>Property value<see cref="SearchLevels"/></returns>
            public static PropertyValue<SearchLevels> FederatedColumn(DataReader<FieldIndexes> reader,
                                                                      LoadContext context,
                                                                      ScriptInfo script)
            {
                // The column is found by the pair of parent object id and column id. Both are
                // needed because column ids repeat across parent objects.
                var column = context.GetObjectById(ObjType.Infos.Column,
                                                   reader.GetValue<int>(Fields.FederatedColumns.parent_id),

                                                   reader.GetValue<int>(Fields.FederatedColumns.column_id));

                // The link points at the column object the context returned for that pair.
                return new PropertyValue<SearchLevels>(column.GetSearchLink());
            }

            #endregion FederatedColumn

            #region FederatedDistribution

            /// <summary>
            /// Description for FederatedDistribution property
            /// </summary>
            /// <param name="reader"><see cref="DataReader{T}"/></param>
            /// <param name="context"><see cref="LoadContext"/></param>
            /// <param name="script"><see cref="ScriptInfo"/></param>
            /// <returns><see cref="PropertyValue{T}"/>Property value<see cref="SearchLevels"/></returns>
            public static PropertyValue<SearchLevels> FederatedDistribution(DataReader<FieldIndexes> reader,
                                                                            LoadContext context,
                                                                            ScriptInfo script)
            {
                // No object lookup happens here, unlike FederatedColumn. A one-level chain is
                // built from the distribution name alone, tagged with the FederationDistribution
                // type index and starting at tree level 5. Example: distribution name "d1" gives
                // the levels [("d1", FederationDistribution)] beginning at level 5, and the model
                // turns that into a link.
                return new PropertyValue<SearchLevels>(
                    context.Model.GetSearchLink(new SearchLevels<String>(5, new[]
                                                    {
                                                        new SearchLevel<String>(
                                                            reader.GetValue<String>(
                                                                Fields.FederatedColumns.distribution_name),

                                                            ObjType.Infos.FederationDistribution.Index)
                                                    }), true));
            }

            #endregion FederatedDistribution
        }

        /// <summary>
        /// Function sub type and inline flag, both decoded from the two-letter type code in the
        /// current row.
        /// </summary>
        public static class Function
        {
            #region SubType

            /// <summary>
            /// Description for SubType property
            /// </summary>
            /// <param name="reader"><see cref="DataReader{T}"/></param>
            /// <param name="context"><see cref="LoadContext"/></param>
            /// <param name="script"><see cref="ScriptInfo"/></param>
            /// <returns><see cref="PropertyValue{T}"/>Property value<see cref="Int32"/></returns>
            public static PropertyValue<int> SubType(DataReader<FieldIndexes> reader,
                                                     LoadContext context,
                                                     ScriptInfo script)
            {
                // The type code lives in a different field in the CLR and the SQL function result
                // sets. The field is therefore chosen by which load script produced the row.
                Field<string, FieldIndexes> field;
                // The script is compared to the CLRFunctions script instance with ==. Any other
                // script, not only the SQL functions one, reads the SQL type field.
                if (script == Snapshot.Declarations.LoadScripts.Infos.CLRFunctions)
                    field = Fields.CLRFunctions.type;
                else
                    field = Fields.SQLFunctions.type;

                // The code is matched exactly as read, without the TrimEnd that Procedure and
                // Index apply before their switches.
                var subType = reader.GetValue<String>(field);
                switch (subType)
                {
                    // The three scalar codes share sub type 5, whether CLR or SQL, inline or not.
                    case "FS": //CLR scalar function
                    case "FN": //SQL scalar function
                    case "IS": //SQL scalar function (inline)
                        return PropertyValue<int>.GetCached(5);
                    // The three table-valued codes share sub type 3.
                    case "FT": //CLR table function
                    case "TF":
                    case "IF":
                        return PropertyValue<int>.GetCached(3);
                }

                // Any code outside these six ends the row with an exception instead of a default
                // sub type.
                throw new ApplicationException("Not supported function sub type detected");
            }

            /// <summary>
            /// Description for Inline property
            /// </summary>
            /// <param name="reader"><see cref="DataReader{T}"/></param>
            /// <param name="context"><see cref="LoadContext"/></param>
            /// <param name="propertycontext"><see cref="ScriptInfo"/></param>
            /// <returns><see cref="PropertyValue{T}"/>Property value<see cref="Boolean"/></returns>
            public static PropertyValue<bool> Inline(DataReader<FieldIndexes> reader,
                                                     LoadContext context,
                                                     ScriptInfo propertycontext)
            {
                // Always reads the SQL functions type field, whatever the script argument is.
                var subType = reader.GetValue<string>(Fields.SQLFunctions.type);
                switch (subType)
                {
                    // Only the four SQL codes are matched. Plain scalar and multi-statement table
                    // codes give false, and the two inline codes give true. Any other code,
                    // including FS and FT, reaches the exception.
                    case "FN": //SQL scalar function
                    case "TF": //SQL table function
                        return PropertyValue<bool>.GetCached(false);
                    case "IS": //SQL scalar function (inline)
                    case "IF":
                        return PropertyValue<bool>.GetCached(true);
                }

                throw new ApplicationException("Not supported function sub type detected");
            }

            #endregion SubType
        }

        /// <summary>
        /// Procedure sub type, decided by the load script first and by the type code second.
        /// </summary>
        public static class Procedure
        {
            #region SubType

            /// <summary>
            /// Description for SubType property
            /// </summary>
            /// <param name="reader"><see cref="DataReader{T}"/></param>
            /// <param name="context"><see cref="LoadContext"/></param>
            /// <param name="script"><see cref="ScriptInfo"/></param>
            /// <returns><see cref="PropertyValue{T}"/>Property value<see cref="Int32"/></returns>
            public static PropertyValue<int> SubType(DataReader<FieldIndexes> reader,
                                                     LoadContext context,
                                                     ScriptInfo script)
            {
                // Rows from the CLR procedures script get code 3 at once. No type field is read
                // for them.
                if (script == Snapshot.Declarations.LoadScripts.Infos.CLRProcedures)
                {
                    return PropertyValue<int>.GetCached(3);
                }

                //P = SQL Stored Procedure
                //PC = Assemlby (CLR) stored procedure
                //X = Extended stored procedure
                //RF = Replication-filter-procedure

                var subType = reader.GetValue<string>(Fields.SQLProcedures.type);

                // TrimEnd removes trailing spaces before matching, so a padded code such as "P "
                // still matches "P".
                switch (subType.TrimEnd())
                {
                    // SQL procedures get 3, the same as CLR script rows. Extended procedures get 6
                    // and replication filter procedures get 5. Any other trimmed code reaches the
                    // exception below.
                    case "P":
                        return PropertyValue<int>.GetCached(3);
                    case "X":
                        return PropertyValue<int>.GetCached(6);
                    case "RF":
                        return PropertyValue<int>.GetCached(5);
                }
                throw new ApplicationException("Not supported procedure sub type detected");
            }

            #endregion SubType
        }

        /// <summary>
        /// Builds the search chain for the object a synonym points to. The chain comes from the
        /// separate name parts stored for the synonym's base object.
        /// </summary>
        public static class Synonym
        {
            #region BaseObjectSearchLevels

            /// <summary>
            /// Description for BaseObjectSearchLevels property
            /// </summary>
            /// <param name="reader"><see cref="DataReader{T}"/></param>
            /// <param name="context"><see cref="LoadContext"/></param>
            /// <param name="script"><see cref="ScriptInfo"/></param>
            /// <returns><see cref="PropertyValue{T}"/>Property value<see cref="SearchLevels"/></returns>
            public static PropertyValue<SearchLevels<String>> BaseObjectSearchLevels(DataReader<FieldIndexes> reader,
                                                                                     LoadContext context,
                                                                                     ScriptInfo script)
            {
                // The capacity of 4 matches the most parts the chain can hold: server, database,
                // schema and object.
                var levels = new List<SearchLevel<string>>(4);

                // Each optional prefix part is added only when its column is not null. The list
                // stays ordered from outermost to innermost.
                if (!reader.IsNull(Fields.Synonyms.server_name))
                {
                    levels.Add(new SearchLevel<string>(reader.GetValue<string>(Fields.Synonyms.server_name),
                                                       ObjType.Infos.Server.Index));
                }

                if (!reader.IsNull(Fields.Synonyms.db_name))
                {
                    levels.Add(new SearchLevel<string>(reader.GetValue<string>(Fields.Synonyms.db_name),
                                                       ObjType.Infos.Database.Index));
                }

                if (!reader.IsNull(Fields.Synonyms.schema_name))
                {
                    levels.Add(new SearchLevel<string>(reader.GetValue<string>(Fields.Synonyms.schema_name),
                                                       ObjType.Infos.Owner.Index));
                }

                // The object name is added without a null check, so the list always holds between
                // one and four entries.
                levels.Add(new SearchLevel<string>(reader.GetValue<string>(Fields.Synonyms.object_name),
                                                   ObjType.Infos.SchemaObject.Index));

                // The starting tree level is six minus the number of parts, so each missing
                // leading part starts the chain one level deeper. Example: schema "dbo" and object
                // "t" with null server and database give two levels starting at 4. A full
                // four-part name starts at 2.
                byte beginTreeLevel;
                switch (levels.Count)
                {
                    case 4:
                        beginTreeLevel = 2;
                        break;
                    case 3:
                        beginTreeLevel = 3;
                        break;
                    case 2:
                        beginTreeLevel = 4;
                        break;
                    case 1:
                        beginTreeLevel = 5;
                        break;
                    // The list always holds one to four entries, so this branch only completes the
                    // switch.
                    default:
                        throw new ApplicationException("Wrong logical branch!");
                }

                // The levels are returned as SearchLevels of strings. Unlike the other reference
                // properties in this file, they are not turned into a model link.
                return new PropertyValue<SearchLevels<string>>(new SearchLevels<String>(beginTreeLevel, levels.ToArray()));
            }

            #endregion BaseObjectSearchLevels
        }

        /// <summary>
        /// Sequence properties: the native data type, and the lower and upper bounds kept only when
        /// they differ from the type's computed limit.
        /// </summary>
        public static class Sequence
        {
            #region NativeType

            /// <summary>
            /// Description for NativeType property
            /// </summary>
            /// <param name="reader"><see cref="DataReader{T}"/></param>
            /// <param name="context"><see cref="LoadContext"/></param>
            /// <param name="script"><see cref="ScriptInfo"/></param>
            /// <returns><see cref="PropertyValue{T}"/>Property value<see cref="NativeTypes"/></returns>
            public static PropertyValue<NativeTypes> NativeType(DataReader<FieldIndexes> reader,
                                                                LoadContext context,
                                                                ScriptInfo script)
            {
                // The system_type_id byte becomes NativeTypes through Enum.ToObject. Like a cast,
                // this does not reject an id that has no named member.
                var systemTypeId = reader.GetValue<byte>(Fields.Sequences.system_type_id);
                var nativeType = (NativeTypes)Enum.ToObject(typeof(NativeTypes),
                                                            systemTypeId);

                // A new PropertyValue is built here rather than a cached one, unlike the enum
                // results elsewhere in this file.
                return new PropertyValue<NativeTypes>(nativeType);
            }

            #endregion NativeType

            #region MinValue

            /// <summary>
            /// Description for MinValue property
            /// </summary>
            /// <param name="reader"><see cref="DataReader{T}"/></param>
            /// <param name="context"><see cref="LoadContext"/></param>
            /// <param name="script"><see cref="ScriptInfo"/></param>
            /// <returns><see cref="PropertyValue{T}"/>Property value</returns>
            public static PropertyValue<object> MinValue(DataReader<FieldIndexes> reader,
                                                         LoadContext context,
                                                         ScriptInfo script)
            {
                // A null minimum_value skips all work and returns null.
                if (!reader.IsNull(Fields.Sequences.minimum_value))
                {
                    // The bound is read as object, so one method covers every numeric type a
                    // sequence can use. The value is stored unchanged.
                    var value = reader.GetValue<object>(Fields.Sequences.minimum_value);

                    // Type id, precision and scale together describe the data type of the value.
                    // MaxMinTypeHelper compares the value against that type's lower limit.
                    var systemTypeId = reader.GetValue<byte>(Fields.Sequences.system_type_id);
                    var systemType = (NativeTypes)Enum.ToObject(typeof(NativeTypes),
                                                         systemTypeId);

                    var precision = reader.GetValue<byte>(Fields.Sequences.precision);

                    var scale = reader.GetValue<byte>(Fields.Sequences.scale);
                    // The bound is kept only when the helper says it is not the minimum for that
                    // type. A value equal to the minimum returns null, the same result as a null
                    // column.
                    if (!MaxMinTypeHelper.IsMinValue(value, systemType, precision, scale))
                    {
                        return new PropertyValue<object>(value);
                    }
                }

                return null;
            }

            #endregion MinValue

            #region MaxValue

            /// <summary>
            /// Description for MaxValue property
            /// </summary>
            /// <param name="reader"><see cref="DataReader{T}"/></param>
            /// <param name="context"><see cref="LoadContext"/></param>
            /// <param name="script"><see cref="ScriptInfo"/></param>
            /// <returns><see cref="PropertyValue{T}"/>Property value</returns>
            public static PropertyValue<object> MaxValue(DataReader<FieldIndexes> reader,
                                                         LoadContext context,
                                                         ScriptInfo script)
            {
                // Mirror of MinValue for the upper bound. A null maximum_value returns null at
                // once.
                if (!reader.IsNull(Fields.Sequences.maximum_value))
                {
                    var value = reader.GetValue<object>(Fields.Sequences.maximum_value);

                    // The same type id, precision and scale are read as in MinValue, so both
                    // bounds are judged against the same data type.
                    var systemTypeId = reader.GetValue<byte>(Fields.Sequences.system_type_id);
                    var systemType = (NativeTypes)Enum.ToObject(typeof(NativeTypes),
                                                         systemTypeId);

                    var precision = reader.GetValue<byte>(Fields.Sequences.precision);

                    var scale = reader.GetValue<byte>(Fields.Sequences.scale);
                    // The bound is kept only when the helper says it is not the maximum for that
                    // type. Otherwise null is returned.
                    if (!MaxMinTypeHelper.IsMaxValue(value, systemType, precision, scale))
                    {
                        return new PropertyValue<object>(value);
                    }
                }

                return null;
            }

            #endregion MaxValue
        }

        /// <summary>
        /// Assembly file sub type, chosen only by the file's id.
        /// </summary>
        public static class AssemblyFile
        {
            #region SubType

            /// <summary>
            /// Description for SubType property
            /// </summary>
            /// <param name="reader"><see cref="DataReader{T}"/></param>
            /// <param name="context"><see cref="LoadContext"/></param>
            /// <param name="script"><see cref="ScriptInfo"/></param>
            /// <returns><see cref="PropertyValue{T}"/>Property value<see cref="Int32"/></returns>
            public static PropertyValue<int> SubType(DataReader<FieldIndexes> reader,
                                                     LoadContext context,
                                                     ScriptInfo script)
            {
                // The file with id 1 gets 3, and every other id gets 5.
                var fileId = reader.GetValue<int>(Fields.AssemblyFiles.id);
                if (fileId == 1)
                    return PropertyValue<int>.GetCached(3);
                else
                    return PropertyValue<int>.GetCached(5);
            }

            #endregion SubType
        }

        /// <summary>
        /// Index properties: sub type, primary XML index link, XML secondary index kind, spatial
        /// grid density and tessellation scheme.
        /// </summary>
        public static class Index
        {
            #region SubType

            /// <summary>
            /// Description for SubType property
            /// </summary>
            /// <param name="reader"><see cref="DataReader{T}"/></param>
            /// <param name="context"><see cref="LoadContext"/></param>
            /// <param name="script"><see cref="ScriptInfo"/></param>
            /// <returns><see cref="PropertyValue{T}"/>Property value<see cref="Int32"/></returns>
            public static PropertyValue<int> SubType(DataReader<FieldIndexes> reader,
                                                     LoadContext context,
                                                     ScriptInfo script)
            {
                // Trailing spaces are trimmed before the switch, so padded two-character codes
                // compare the same as unpadded ones.
                var subType = reader.GetValue<string>(Fields.IndexesScript.type);
                switch (subType.TrimEnd())
                {
                    // Five plain codes map straight to a number. SP and IX need a second column to
                    // decide.
                    case "I": //non-clustered index
                        return PropertyValue<int>.GetCached(5);
                    case "IH": //hash index
                        return PropertyValue<int>.GetCached(3);
                    case "PK": //primary key constraint
                        return PropertyValue<int>.GetCached(6);
                    case "UQ": //unique constraint
                        return PropertyValue<int>.GetCached(9);
                    case "SP": //spatial index
                        // Spatial indexes split on spatial_index_type. Values 1 and 3 give 17,
                        // values 2 and 4 give 18, and any other value throws below.
                        var spatialType = reader.GetValue<int>(Fields.IndexesScript.spatial_index_type);
                        switch (spatialType)
                        {
                            case 1: //SPATIAL_INDEX_TYPE_GEOGRAPHY
                            case 3:
                                return PropertyValue<int>.GetCached(17);
                            case 2: //SPATIAL_INDEX_TYPE_GEOMETRY
                            case 4: //SPATIAL_INDEX_TYPE_GEOMETRY_AUTO
                                return PropertyValue<int>.GetCached(18);
                        }
                        throw new ApplicationException("Wrong logical branch.");
                    case "IX": //primary xml index's child
                        // IX rows that carry a primary_xml_index_id get 12. IX rows where that
                        // column is null get 10.
                        if (!reader.IsNull(Fields.IndexesScript.primary_xml_index_id))
                        {
                            return PropertyValue<int>.GetCached(12);
                        }
                        return PropertyValue<int>.GetCached(10);
                    case "CS": //column store index
                        return PropertyValue<int>.GetCached(20);
                }

                // Any code not handled above, after trimming, stops the row with this exception.
                throw new ApplicationException("Not supported index sub type detected");
            }

            /// <summary>
            /// Description for PrimaryXmlIndex property
            /// </summary>
            /// <param name="reader"><see cref="DataReader{T}"/></param>
            /// <param name="context"><see cref="LoadContext"/></param>
            /// <param name="script"><see cref="ScriptInfo"/></param>
            /// <returns><see cref="PropertyValue{T}"/>Property value<see cref="SearchLevels"/></returns>
            public static PropertyValue<SearchLevels> PrimaryXmlIndex(DataReader<FieldIndexes> reader,
                                                                      LoadContext context,
                                                                      ScriptInfo script)
            {
                // primary_xml_index_id is read without a null check. This property therefore
                // expects rows where that column is set, such as the IX rows that SubType maps to
                // 12.
                var parentId = reader.GetValue<int>(Fields.IndexesScript.parent_id);
                var primaryXmlIndexId = reader.GetValue<int>(Fields.IndexesScript.primary_xml_index_id);

                // The primary index is found by the parent object id plus its index id. The lookup
                // can only find it if that index is already in the context.
                var primaryIndex = context.GetObjectById(ObjType.Infos.Index.Index,
                                                         parentId,
                                                         primaryXmlIndexId);

                return new PropertyValue<SearchLevels>(primaryIndex.GetSearchLink());
            }

            /// <summary>
            /// Description for XmlSecondaryIndexType property
            /// </summary>
            /// <param name="reader"><see cref="DataReader{T}"/></param>
            /// <param name="context"><see cref="LoadContext"/></param>
            /// <param name="script"><see cref="ScriptInfo"/></param>
            /// <returns><see cref="PropertyValue{T}"/></returns>
            public static PropertyValue<XmlSecondaryIndexTypes> XmlSecondaryIndexType(DataReader<FieldIndexes> reader,
                                                                                 LoadContext context,
                                                                                 ScriptInfo script)
            {
                // The code is matched exactly, without trimming. P gives Property, V gives
                // VersionValue, R gives Reference, and anything else throws.
                var xmlIndexType = reader.GetValue<string>(Fields.IndexesScript.xml_index_type);
                switch (xmlIndexType)
                {
                    case "P":
                        return PropertyValue<XmlSecondaryIndexTypes>.GetCached(XmlSecondaryIndexTypes.Property);
                    case "V":
                        return PropertyValue<XmlSecondaryIndexTypes>.GetCached(XmlSecondaryIndexTypes.VersionValue);
                    case "R":
                        return PropertyValue<XmlSecondaryIndexTypes>.GetCached(XmlSecondaryIndexTypes.Reference);
                }
                throw new ApplicationException("Not supported xml secondary index sub type detected");
            }

            /// <summary>
            /// Description for LevelGrid property
            /// </summary>
            /// <param name="reader"><see cref="DataReader{T}"/></param>
            /// <param name="fieldIndex"><see cref="Field{T1,T2}"/></param>
            /// <returns><see cref="PropertyValue{T}"/>Property value<see cref="SpatialGridDensities"/></returns>
            public static PropertyValue<SpatialGridDensities> LevelGrid(DataReader<FieldIndexes> reader,
                                                                        Field<short, FieldIndexes> fieldIndex)
            {
                // The caller passes which grid level column to read. A null in that column means
                // no value for this level, so null is returned.
                if (reader.IsNull(fieldIndex))
                    return null;
                var value = reader.GetValue<short>(fieldIndex);

                // The short is cast to SpatialGridDensities. Only Coarse, Low and Medium are
                // accepted, and any other number reaches the exception.
                switch ((SpatialGridDensities)value)
                {
                    case SpatialGridDensities.Coarse:
                        return PropertyValue<SpatialGridDensities>.GetCached(SpatialGridDensities.Coarse);
                    case SpatialGridDensities.Low:
                        return PropertyValue<SpatialGridDensities>.GetCached(SpatialGridDensities.Low);
                    case SpatialGridDensities.Medium:
                        return PropertyValue<SpatialGridDensities>.GetCached(SpatialGridDensities.Medium);
                }

                throw new ApplicationException("Wrong logical branch.");
            }

            /// <summary>
            /// Description for TessellationScheme property
            /// </summary>
            /// <param name="reader"><see cref="DataReader{T}"/></param>
            /// <param name="context"><see cref="LoadContext"/></param>
            /// <param name="propertycontext"><see cref="ScriptInfo"/></param>
            /// <returns><see cref="PropertyValue{T}"/>Property value<see cref="TessellationSchemes"/></returns>
            public static PropertyValue<TessellationSchemes> TessellationScheme(DataReader<FieldIndexes> reader,
                                                                                LoadContext context,
                                                                                ScriptInfo propertycontext)
            {
                // The scheme name is compared exactly and case-sensitively against four names.
                // Each name maps to one TessellationSchemes member.
                var scheme = reader.GetValue<string>(Fields.SpatialIndexTessellations.tessellation_scheme);
                switch (scheme)
                {
                    case "GEOGRAPHY_GRID":
                        return PropertyValue<TessellationSchemes>.GetCached(TessellationSchemes.GeographyGrid);
                    case "GEOMETRY_GRID":
                        return PropertyValue<TessellationSchemes>.GetCached(TessellationSchemes.GeometryGrid);
                    case "GEOGRAPHY_AUTO_GRID":
                        return PropertyValue<TessellationSchemes>.GetCached(TessellationSchemes.GeographyAutoGrid);
                    case "GEOMETRY_AUTO_GRID":
                        return PropertyValue<TessellationSchemes>.GetCached(TessellationSchemes.GeometryAutoGrid);
                }

                // A scheme name outside the four handled ones stops the row here.
                throw new ApplicationException("Wrong logical branch.");
            }

            #endregion SubType
        }

        #endregion Nested
    }
}
