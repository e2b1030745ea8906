/*
 * Converts fields of one catalog row, read through a DataReader keyed by FieldIndexes, into typed
 * PropertyValue objects for columns, keys, foreign keys, parameters, partition parameters,
 * permissions, extended properties and full-text objects. Letter codes become cached integer sub
 * types, and numeric type ids are cast to enums. References to other objects become search links
 * in one of two ways. Full-load variants look up an already loaded object by id in the
 * LoadContext; granular variants build owner and name search levels, sometimes resolving them
 * through context.Model. A null result means the property gets no value, and an unrecognized sub
 * type code throws ApplicationException.
 */
using System;
using Quest.Schema.Common.Interfaces.ObjectProperties.PropertyValues;
using Quest.Schema.Common.Interfaces.Snapshot.Data;
using Quest.Schema.Common.Interfaces.Snapshot.Data.Structure;
using Quest.Schema.Common.Interfaces.Tree.Search;
using Quest.Schema.MSSQL.Interfaces;
using Quest.Schema.MSSQL.Interfaces.Enums;
using static Quest.Schema.MSSQL.Interfaces.Utils.Converters;
using Quest.Schema.MSSQL.Snapshot;
using Messages = Quest.Schema.MSSQL.Interfaces.Messages;
using Quest.Shared.MSSQL.Helper;
using Quest.Shared.MSSQL.Types;

namespace Quest.Schema.MSSQL.ModelLoad.LoadModel.Declarations
{
    abstract partial class LoadMethods : Quest.Schema.Common.ModelLoad.Load.Declarations.PropertyLoadMethods.LoadMethods<
        Quest.Schema.Common.Interfaces.TwoPartDivisor<
            Quest.Schema.Common.Interfaces.IntervalDivisor<Version>,
            Quest.Schema.Common.Interfaces.ArrayDivisor<ServerEngineEditions>>,
        PropertyHolderContext,
        FieldIndexes,
        LoadContext>
    {
        // Search level set identifier used for schema-scoped server objects
        private const byte SqlServerObjectsSearchLevelsId = 4;

        // System type id of sql_variant
        private const short SqlVariantSystemTypeId = 98;

        /// <summary>
        /// Property loaders for table columns; each public method takes the reader, the load
        /// context and the script info so it can be plugged in as a loader.
        /// </summary>
        public static class Column
        {
            /// <summary>
            /// Maps the single-letter column type code to a cached integer sub type, for example
            /// "T" gives 0x0A (10) and "F" gives 0x0C (12); any other code, including null, throws
            /// and stops loading that row.
            /// </summary>
            public static PropertyValue<int> SubType(
                DataReader<FieldIndexes> reader,
                LoadContext context,
                Common.Interfaces.Scripts.ScriptInfo script
            )
            {
                string typeCode = reader.GetValue<string>(Fields.Columns.type);
                switch (typeCode)
                {
                    case "S":
                        return PropertyValue<int>.GetCached(0x00000003);
                    case "I":
                        return PropertyValue<int>.GetCached(0x00000006);
                    case "C":
                        return PropertyValue<int>.GetCached(0x00000005);
                    case "P":
                        return PropertyValue<int>.GetCached(0x00000009);
                    case "T":
                        return PropertyValue<int>.GetCached(0x0000000A);
                    case "F":
                        return PropertyValue<int>.GetCached(0x0000000C);
                    default:
                        throw new ApplicationException("Not supported column sub type detected");
                }
            }

            /// <summary>
            /// Enum.ToObject does not check that the byte is a defined NativeTypes member, so an
            /// unknown system type id yields an undefined enum value rather than an exception.
            /// </summary>
            public static PropertyValue<NativeTypes> NativeType(
                DataReader<FieldIndexes> reader,
                LoadContext context,
                Common.Interfaces.Scripts.ScriptInfo script
            )
            {
                NativeTypes type = (NativeTypes)Enum.ToObject(
                    typeof(NativeTypes),
                    reader.GetValue<byte>(Fields.Columns.system_type_id)
                );

                return new PropertyValue<NativeTypes>(type);
            }

            /// <summary>
            /// Returns the declared length in characters: SQL Server reports nvarchar and nchar
            /// lengths in bytes at two bytes per character, so 200 becomes 100, while every other
            /// type keeps its stored length.
            /// </summary>
            public static PropertyValue<Int16> Length(
                DataReader<FieldIndexes> reader,
                LoadContext context,
                Common.Interfaces.Scripts.ScriptInfo script
            )
            {
                Int16 length = reader.GetValue<Int16>(Fields.Columns.length);
                // -1 marks a max-length type and must not be halved, otherwise it would turn into
                // 0.
                if (length != -1)
                {
                    switch (reader.GetValue<byte>(Fields.Columns.system_type_id))
                    {
                        case 0xE7: // nvarchar
                        case 0xEF: // nchar
                            length /= 2;
                            break;
                    }
                }

                return new PropertyValue<Int16>(length);
            }

            /// <summary>
            /// The id field is supplied by the caller, so the same loader can read whichever id
            /// column the row layout uses. Returns null when the id matches no loaded object.
            /// </summary>
            public static PropertyValue<SearchLevels> Default_FullLoad(
                DataReader<FieldIndexes> reader,
                LoadContext context,
                Common.Interfaces.Scripts.ScriptInfo script,
                Field<int, FieldIndexes> id
            )
            {
                int defaultId = reader.GetValue<int>(id);
                // A Default with this id wins; the Rule index is only searched when the Default
                // lookup returns null.
                Common.Interfaces.Tree.ITreeItem<string> item =
                    context.GetObjectById(ObjectIndexTypes.Default, defaultId) ??
                    context.GetObjectById(ObjectIndexTypes.Rule, defaultId);

                if (item != null)
                    return new PropertyValue<SearchLevels>(item.GetSearchLink());

                return null;
            }

            /// <summary>
            /// Granular variant: when the id does not resolve to an object loaded in this context,
            /// it builds a link from the owner and name columns instead of returning null.
            /// </summary>
            public static PropertyValue<SearchLevels> Default_GranularLoad(
                DataReader<FieldIndexes> reader,
                LoadContext context,
                Common.Interfaces.Scripts.ScriptInfo script,
                Field<int, FieldIndexes> id,
                Field<string, FieldIndexes> owner,
                Field<string, FieldIndexes> name
            )
            {
                // A null name means the column has no bound default, so the method returns no
                // value before reading the id.
                if (reader.IsNull(name))
                {
                    return null;
                }

                int defaultId = reader.GetValue<int>(id);

                Common.Interfaces.Tree.ITreeItem<string> item =
                    context.GetObjectById(ObjectIndexTypes.Default, defaultId) ??
                    context.GetObjectById(ObjectIndexTypes.Rule, defaultId);

                if (item != null)
                    return new PropertyValue<SearchLevels>(item.GetSearchLink());

                // Fallback for a default that is not in the loaded set, addressed as schema then
                // default object under search level set 4 and resolved through the model with the
                // true flag.
                string serializedOwner = reader.GetValue<string>(owner);
                string serializedName = reader.GetValue<string>(name);
                return new PropertyValue<SearchLevels>(
                    context.Model.GetSearchLink(
                        new SearchLevels<string>(
                            SqlServerObjectsSearchLevelsId,
                            new SearchLevel<string>(serializedOwner, DbObjectsTypes.Schema_for_Schema),
                            new SearchLevel<string>(serializedName,
                                DbObjectsTypes.Default_in_Database_and_Any_Other_Level)
                        ),
                        true
                    )
                );
            }
        }

        /// <summary>
        /// Property loaders for foreign keys and the table and index they reference.
        /// </summary>
        public static class ForeignKey
        {
            /// <summary>
            /// The action column is passed in, so one method serves any byte action field. The
            /// result is a shared cached instance per enum value.
            /// </summary>
            public static PropertyValue<FKActionTypes> RefAction(DataReader<FieldIndexes> reader, Field<byte, FieldIndexes> fieldIndex)
            {
                FKActionTypes enumValue = (FKActionTypes)Enum.ToObject(
                    typeof(FKActionTypes),
                    reader.GetValue<byte>(fieldIndex)
                );

                return PropertyValue<FKActionTypes>.GetCached(enumValue);
            }

            /// <summary>
            /// Builds a schema/table link straight from the referenced owner and name, without
            /// resolving it through the model as ReferencedIndex_Granular does.
            /// </summary>
            public static PropertyValue<SearchLevels> RefTable_Granular(
                DataReader<FieldIndexes> reader,
                LoadContext context,
                Common.Interfaces.Scripts.ScriptInfo script
            )
            {
                string referencedOwner = reader.GetValue<string>(Fields.ForeignKeys.ref_object_owner);
                string referencedName = reader.GetValue<string>(Fields.ForeignKeys.ref_object_name);

                return new PropertyValue<SearchLevels>(
                    new SearchLevels<string>(
                        SqlServerObjectsSearchLevelsId,
                        new SearchLevel<string>(referencedOwner, DbObjectsTypes.Schema_for_Schema),
                        new SearchLevel<string>(referencedName, DbObjectsTypes.Table_in_Schema)
                    )
                );
            }

            /// <summary>
            /// Finds the referenced index by the pair (referenced table id, referenced index id)
            /// among objects already loaded in the context and calls GetSearchLink directly on what
            /// the lookup returns.
            /// </summary>
            public static PropertyValue<SearchLevels> ReferencedIndex_FullLoad(
                DataReader<FieldIndexes> reader,
                LoadContext context,
                Common.Interfaces.Scripts.ScriptInfo script
            )
            {
                int referencedObjectId = reader.GetValue<int>(Fields.ForeignKeys.ref_object_id);
                int referencedId = reader.GetValue<int>(Fields.ForeignKeys.ref_index_id);

                return
                    new PropertyValue<SearchLevels>(
                        context.GetObjectById(ObjectIndexTypes.Index, referencedObjectId, referencedId).GetSearchLink()
                    );
            }

            /// <summary>
            /// Builds a three-level link, schema, then table, then index, from names in the row and
            /// resolves it through context.Model with the true flag.
            /// </summary>
            public static PropertyValue<SearchLevels> ReferencedIndex_Granular(
                DataReader<FieldIndexes> reader,
                LoadContext context,
                Common.Interfaces.Scripts.ScriptInfo script
            )
            {
                string referencedOwner = reader.GetValue<string>(Fields.ForeignKeys.ref_object_owner);
                string referencedTable = reader.GetValue<string>(Fields.ForeignKeys.ref_object_name);
                string referencedName = reader.GetValue<string>(Fields.ForeignKeys.ref_index_name);

                return
                    new PropertyValue<SearchLevels>(
                        context.Model.GetSearchLink(
                            new SearchLevels<string>(
                                SqlServerObjectsSearchLevelsId,
                                new SearchLevel<string>(referencedOwner, DbObjectsTypes.Schema_for_Schema),
                                new SearchLevel<string>(referencedTable, DbObjectsTypes.Table_in_Schema),
                                new SearchLevel<string>(referencedName, DbObjectsTypes.Index_for_Table)
                            ),
                            true
                        )
                    );
            }
        }

        /// <summary>
        /// Property loaders for primary key and unique constraints.
        /// </summary>
        public static class Key
        {
            /// <summary>
            /// "PK" maps to 3 and "UQ" maps to 5; any other constraint type code throws.
            /// </summary>
            public static PropertyValue<int> SubType(
                DataReader<FieldIndexes> reader,
                LoadContext context,
                Common.Interfaces.Scripts.ScriptInfo script
            )
            {
                string typeCode = reader.GetValue<string>(Fields.Keys.type);
                switch (typeCode)
                {
                    case "PK":
                        return PropertyValue<int>.GetCached(0x00000003);
                    case "UQ":
                        return PropertyValue<int>.GetCached(0x00000005);
                    default:
                        throw new ApplicationException("Not supported key sub type detected");
                }
            }

            /// <summary>
            /// Locates the index behind the key by the key's parent table id and index id, using
            /// the same composite lookup as the foreign key full-load path.
            /// </summary>
            public static PropertyValue<SearchLevels> ReferencedIndex(
                DataReader<FieldIndexes> reader,
                LoadContext context,
                Common.Interfaces.Scripts.ScriptInfo script
            )
            {
                int referencedObjectId = reader.GetValue<int>(Fields.Keys.parent_id);
                int referencedId = reader.GetValue<int>(Fields.Keys.index_id);

                return
                    new PropertyValue<SearchLevels>(
                        context.GetObjectById(ObjectIndexTypes.Index, referencedObjectId, referencedId).GetSearchLink()
                    );
            }
        }

        /// <summary>
        /// Property loaders for routine parameters; type and length handling mirrors Column.
        /// </summary>
        public static class Parameter
        {
            /// <summary>
            /// Maps the parameter type letter to a cached sub type: "R" gives 5, "O" gives 6, "C"
            /// gives 9 and "S" gives 3; anything else throws.
            /// </summary>
            public static PropertyValue<int> SubType(
                DataReader<FieldIndexes> reader,
                LoadContext context,
                Common.Interfaces.Scripts.ScriptInfo script
            )
            {
                string typeCode = reader.GetValue<string>(Fields.Parameters.type);
                switch (typeCode)
                {
                    case "R":
                        return PropertyValue<int>.GetCached(0x00000005);
                    case "O":
                        return PropertyValue<int>.GetCached(0x00000006);
                    case "C":
                        return PropertyValue<int>.GetCached(0x00000009);
                    case "S":
                        return PropertyValue<int>.GetCached(0x00000003);
                    default:
                        throw new ApplicationException("Not supported parameter sub type detected");
                }
            }

            public static PropertyValue<NativeTypes> SystemType(
                DataReader<FieldIndexes> reader,
                LoadContext context,
                Common.Interfaces.Scripts.ScriptInfo script
            )
            {
                NativeTypes type = (NativeTypes)Enum.ToObject(
                    typeof(NativeTypes),
                    reader.GetValue<byte>(Fields.Parameters.system_type_id)
                );

                return new PropertyValue<NativeTypes>(type);
            }

            /// <summary>
            /// Same byte-to-character rule as Column.Length: a parameter declared as nchar(10) is
            /// stored as 20 and returned as 10, and -1 is kept unchanged.
            /// </summary>
            public static PropertyValue<Int16> Length(
                DataReader<FieldIndexes> reader,
                LoadContext context,
                Common.Interfaces.Scripts.ScriptInfo script
            )
            {
                Int16 length = reader.GetValue<Int16>(Fields.Parameters.length);
                if (length != -1)
                {
                    switch (reader.GetValue<byte>(Fields.Parameters.system_type_id))
                    {
                        case 0xE7: // nvarchar
                        case 0xEF: // nchar
                            length /= 2;
                            break;
                    }
                }

                return new PropertyValue<Int16>(length);
            }

            /// <summary>
            /// Returns null when the parameter has no default. Otherwise it reads the raw value and
            /// formats it as text with the sql_variant type id.
            /// </summary>
            public static PropertyValue<string> DefaultValue(
                DataReader<FieldIndexes> reader,
                LoadContext context,
                Common.Interfaces.Scripts.ScriptInfo script
            )
            {
                bool hasDefaultValue = reader.GetValue<bool>(Fields.Parameters.has_default_value);

                if (hasDefaultValue)
                {
                    object defaultValue = reader.GetValue<object>(Fields.Parameters.default_value);
                    string serializedValue = SQLServerHelper.ValueConverter.SQLValueToString(
                        defaultValue,
                        SqlVariantSystemTypeId
                    );

                    return new PropertyValue<string>(serializedValue);
                }

                return null;
            }
        }

        /// <summary>
        /// Property loaders for partition function parameters, whose type id column is read as int
        /// rather than byte.
        /// </summary>
        public static class PartitionParameter
        {
            public static PropertyValue<NativeTypes> NativeType(
                DataReader<FieldIndexes> reader,
                LoadContext context,
                Common.Interfaces.Scripts.ScriptInfo script
            )
            {
                // The int type id is cast to NativeTypes without range checking, as in
                // Column.NativeType.
                NativeTypes type = (NativeTypes)Enum.ToObject(
                    typeof(NativeTypes),
                    reader.GetValue<int>(Fields.PartitionParameters.type_id)
                );

                return new PropertyValue<NativeTypes>(type);
            }

            public static PropertyValue<Int16> Length(
                DataReader<FieldIndexes> reader,
                LoadContext context,
                Common.Interfaces.Scripts.ScriptInfo script
            )
            {
                Int16 length = reader.GetValue<Int16>(Fields.PartitionParameters.length);
                if (length != -1)
                {
                    // The switch is on the int type id, so the same 0xE7 and 0xEF constants apply
                    // after widening.
                    switch (reader.GetValue<int>(Fields.PartitionParameters.type_id))
                    {
                        case 0xE7: // nvarchar
                        case 0xEF: // nchar
                            length /= 2;
                            break;
                    }
                }

                return new PropertyValue<Int16>(length);
            }
        }

        /// <summary>
        /// Property loaders for permission entries.
        /// </summary>
        public static class PermissionAction
        {
            /// <summary>
            /// Maps the permission state letter to a cached sub type: "D" gives 6, "R" gives 9, "G"
            /// gives 3 and "W" gives 5; any other state throws.
            /// </summary>
            public static PropertyValue<int> SubType(
                DataReader<FieldIndexes> reader,
                LoadContext context,
                Common.Interfaces.Scripts.ScriptInfo script
            )
            {
                string typeCode = reader.GetValue<string>(Fields.Permissions.state);
                switch (typeCode)
                {
                    case "D":
                        return PropertyValue<int>.GetCached(0x00000006);
                    case "R":
                        return PropertyValue<int>.GetCached(0x00000009);
                    case "G":
                        return PropertyValue<int>.GetCached(0x00000003);
                    case "W":
                        return PropertyValue<int>.GetCached(0x00000005);
                    default:
                        throw new ApplicationException("Not supported permission action sub type detected");
                }
            }

            /// <summary>
            /// The permission action code is translated by DatabasePermissionFromServerValue, and
            /// its result is returned as is.
            /// </summary>
            public static PropertyValue<Interfaces.Enums.PermissionTypes> Permission(
                DataReader<FieldIndexes> reader,
                LoadContext context,
                Common.Interfaces.Scripts.ScriptInfo script
            )
            {
                string code = reader.GetValue<string>(Fields.Permissions.action);
                return DatabasePermissionFromServerValue.GetValue(code);
            }

            /// <summary>
            /// Returns null when the row has no grantor.
            /// </summary>
            public static PropertyValue<SearchLevels> GrantorFullLoad(
                DataReader<FieldIndexes> reader,
                LoadContext context,
                Common.Interfaces.Scripts.ScriptInfo objectcontext
            )
            {
                if (reader.IsNull(Fields.Permissions.grantor_id))
                {
                    return null;
                }

                int grantorId = reader.GetValue<int>(Fields.Permissions.grantor_id);
                Common.Interfaces.Tree.ITreeItem<string> grantor =
                    context.GetObjectById(ObjectIndexTypes.Principal, grantorId);
                if (ReferenceEquals(grantor, null))
                {
                    // A grantor id that is not among the loaded principals is reported as a
                    // message carrying the current object's search levels and the unresolved id.
                    // The method then returns null instead of throwing, so the load goes on
                    // without a grantor.
                    context.AddMessage(
                        new Common.Interfaces.Messaging.Message(Messages.SourcesLoader.LoadGrantorPrincipalFailed)
                            .Add(Common.Interfaces.CommonMsgArguments.Obj, context.CurrentObj.GetSearchLevels())
                            .Add(Common.Interfaces.CommonMsgArguments.Id, grantorId)
                    );
                    return null;
                }

                return new PropertyValue<SearchLevels>(grantor.GetSearchLink());
            }
        }

        public static class ExtendedProperty
        {
            /// <summary>
            /// Converts the raw extended property value to text with the sql_variant type id.
            /// </summary>
            public static PropertyValue<string> Value(
                DataReader<FieldIndexes> reader,
                LoadContext context,
                Common.Interfaces.Scripts.ScriptInfo script
            )
            {
                object extendedProperty = reader.GetValue<object>(Fields.ExtendedProperties.value);

                string strValue = SQLServerHelper.ValueConverter.SQLValueToString(
                    extendedProperty,
                    SqlVariantSystemTypeId
                );

                return new PropertyValue<string>(strValue);
            }
        }

        /// <summary>
        /// Property loaders for full-text catalogs.
        /// </summary>
        public static class FullTextCatalog
        {
            /// <summary>
            /// A null path falls back to the shared default catalog path value instead of leaving
            /// the property empty.
            /// </summary>
            public static PropertyValue<string> PathOnly8(
                DataReader<FieldIndexes> reader,
                LoadContext context,
                Common.Interfaces.Scripts.ScriptInfo objectContext
            )
            {
                PropertyValue<string> value;

                if (reader.IsNull(Fields.FullTextCatalogs.path))
                {
                    value = Interfaces.ObjectProperties.PropertyDefaults.DefaultFullTextCatalogPath;
                }
                else
                {
                    value = new PropertyValue<string>(reader.GetValue<string>(Fields.FullTextCatalogs.path));
                }

                return value;
            }

            /// <summary>
            /// Unlike PathOnly8, a null path gives null, so the property is left without a value.
            /// </summary>
            public static PropertyValue<string> Path(
                DataReader<FieldIndexes> reader,
                LoadContext context,
                Common.Interfaces.Scripts.ScriptInfo objectContext
            )
            {
                if (reader.IsNull(Fields.FullTextCatalogs.path))
                {
                    return null;
                }

                return new PropertyValue<string>(reader.GetValue<string>(Fields.FullTextCatalogs.path));
            }
        }

        public static class FullTextStopList
        {
            /// <summary>
            /// Ignores the row and always returns the same cached value 0x200.
            /// </summary>
            public static PropertyValue<int> Define(
                DataReader<FieldIndexes> reader,
                LoadContext context,
                Common.Interfaces.Scripts.ScriptInfo objectContext
            )
            {
                return PropertyValue<int>.GetCached(0x00000200);
            }
        }

        public static partial class FullTextIndex
        {
            /// <summary>
            /// This public loader and the next one have the loader signature and both delegate to
            /// the private two-argument overload, so they give identical results.
            /// </summary>
            public static PropertyValue<SearchLevels> ReferencedIndexOnly8(
                DataReader<FieldIndexes> reader,
                LoadContext context,
                Common.Interfaces.Scripts.ScriptInfo objectContext
            )
            {
                return ReferencedIndex(reader, context);
            }

            public static PropertyValue<SearchLevels> ReferencedIndex(
                DataReader<FieldIndexes> reader,
                LoadContext context,
                Common.Interfaces.Scripts.ScriptInfo objectContext
            )
            {
                return ReferencedIndex(reader, context);
            }

            /// <summary>
            /// Finds the key index of the full-text index by its parent table id and index id among
            /// loaded Index objects.
            /// </summary>
            private static PropertyValue<SearchLevels> ReferencedIndex(
                DataReader<FieldIndexes> reader,
                LoadContext context
            )
            {
                int referencedObjectId = reader.GetValue<int>(Fields.FullTextIndexes.parent_id);
                int referencedId = reader.GetValue<int>(Fields.FullTextIndexes.id);

                return
                    new PropertyValue<SearchLevels>(
                        context.GetObjectById(ObjectIndexTypes.Index, referencedObjectId, referencedId).GetSearchLink()
                    );
            }


            /// <summary>
            /// The row stores an enabled flag, so it is negated: is_enabled = true gives IsDisabled
            /// = false.
            /// </summary>
            public static PropertyValue<bool> IsDisabled(
                DataReader<FieldIndexes> reader,
                LoadContext context,
                Common.Interfaces.Scripts.ScriptInfo objectContext
            )
            {
                bool isDisabled = !reader.GetValue<bool>(Fields.FullTextIndexes.is_enabled);
                return new PropertyValue<bool>(isDisabled);
            }
        }
    }
}
