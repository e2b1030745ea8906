/*
 * Supplies static property-load callbacks that turn the current row of a DataReader into
 * PropertyValue objects for database principals, principal aliases, assemblies, asymmetric keys,
 * certificates, filegroups, partition functions and types. Most callbacks take the reader, the
 * LoadContext and the ScriptInfo, and map a raw column value to an integer sub type, an enum or a
 * search link, and several throw when they meet a code they do not handle. Some of them use state
 * shared through the context: alias callbacks look up logins in the model tree, type callbacks use
 * the holder context's system type descriptors, and principal callbacks add messages and queue
 * work to run after the script has loaded. The level index constants tag search levels, so that a
 * reference can later be told apart as a certificate, asymmetric key, login or database principal.
 */
using System;
using Quest.Schema.Common.Interfaces;
using Quest.Schema.Common.Interfaces.Messaging;
using Quest.Schema.Common.Interfaces.ObjectProperties.PropertyValues;
using Quest.Schema.Common.Interfaces.Scripts;
using Quest.Schema.Common.Interfaces.Snapshot.Data;
using Quest.Schema.Common.Interfaces.Snapshot.Data.Structure;
using Quest.Schema.Common.Interfaces.Tree.Search;
using Quest.Schema.Common.ModelLoad.Load.Declarations.PropertyLoadMethods;
using Quest.Schema.MSSQL.Interfaces;
using Quest.Schema.MSSQL.Interfaces.Enums;
using Quest.Schema.MSSQL.Interfaces.Messages;
using static Quest.Schema.MSSQL.Interfaces.ObjProperty;
using Quest.Schema.MSSQL.Interfaces.SystemTypes;
using Quest.Schema.MSSQL.Snapshot;
using Quest.Shared.MSSQL.Types;
using VersionToServerEngineEditionLoadDivisor = Quest.Schema.Common.Interfaces.TwoPartDivisor<Quest.Schema.Common.Interfaces.IntervalDivisor<System.Version>, Quest.Schema.Common.Interfaces.ArrayDivisor<Quest.Schema.MSSQL.Interfaces.ServerEngineEditions>>;

namespace Quest.Schema.MSSQL.ModelLoad.LoadModel.Declarations
{
    abstract partial class LoadMethods : LoadMethods<VersionToServerEngineEditionLoadDivisor, PropertyHolderContext, FieldIndexes,
        LoadContext>
    {
        /// <summary>
        /// These level index constants are used as the type index of a SearchLevel.
        /// SubTypeMore11GranularLoad switches on LastLevelTypeIndex against them, so each constant
        /// must stay distinct from the others.
        /// </summary>
        const int CertificateLevelIndex = 1179648;
        const int AsymmetricKeyLevelIndex = 1114112;
        const int LoginLevelIndex = 17301504;
        const int DatabasePrincipalLevelIndex = 17039360;

        #region Properties

        public static partial class DatabasePrincipal
        {
            /// <summary>
            /// Derives the principal sub type, starting from 5. Type "A" gives 17 and "R" gives 6.
            /// "C" and "K" record the certificate or asymmetric key name as a reference. "S", "U"
            /// and "G" branch on authentication_type. A recorded reference with a non-empty name
            /// then overrides the result. For example, type "U" with authentication_type 1 and
            /// login_name "x" records a login level, so the result becomes 3. The same row with a
            /// null login_name records nothing, so the result stays 5.
            /// </summary>
            public static PropertyValue<int> SubTypeMore11GranularLoad(DataReader<FieldIndexes> reader, LoadContext context, ScriptInfo script)
            {
                var resultVal = 5;
                // This stays null unless a certificate, asymmetric key or login column is
                // non-null, and the block after the switch only runs when it was set.
                SearchLevels<string> referenced = null;
                var objType = reader.GetValue(Fields.DatabasePrincipals.type);
                switch (objType)
                {
                    case "A":
                        resultVal = 17;
                        break;
                    case "R":
                        resultVal = 6;
                        break;
                    case "C":
                        if (!reader.IsNull(Fields.DatabasePrincipals.certificate))
                        {
                            referenced = new SearchLevels<string>(4);
                            referenced.Add(reader.GetValue(Fields.DatabasePrincipals.certificate), CertificateLevelIndex);
                        }
                        break;
                    case "K":
                        if (!reader.IsNull(Fields.DatabasePrincipals.asymmetric_key))
                        {
                            referenced = new SearchLevels<string>(4);
                            referenced.Add(reader.GetValue(Fields.DatabasePrincipals.asymmetric_key), AsymmetricKeyLevelIndex);
                        }
                        break;
                    case "S":
                    case "U":
                    case "G":
                        // The column is read as a byte, and any value outside 0 to 3 throws rather
                        // than falling back to a default.
                        switch ((byte)reader.GetValue(Fields.DatabasePrincipals.authentication_type))
                        {
                            // This repeats the initial value, so authentication type 0 yields 5
                            // whatever the earlier state was.
                            case 0:
                                resultVal = 5;
                                break;
                            case 1:
                                if (!reader.IsNull(Fields.DatabasePrincipals.login_name))
                                {
                                    referenced = new SearchLevels<string>(3);
                                    referenced.Add(reader.GetValue(Fields.DatabasePrincipals.login_name), LoginLevelIndex);
                                }
                                break;
                            case 2:
                                resultVal = 9;
                                break;
                            case 3:
                                resultVal = 18;
                                break;
                            default:
                                throw new ApplicationException("Wrong logical branch.");
                        }
                        break;
                    default:
                        throw new Exception("Incorrect assign Database principal sub type extension!");
                }

                // ReferenceEquals tests for null without calling any equality operator that
                // SearchLevels might define.
                if (!ReferenceEquals(referenced, null))
                {
                    // The last level is the single one added in the switch, so its Index is the
                    // name read from the column and its type index says which kind of reference it
                    // is. A name that is non-null but empty leaves the result as set above and
                    // reports a load failure instead.
                    if (!string.IsNullOrEmpty(referenced.LastLevel.Index))
                    {
                        switch (referenced.LastLevelTypeIndex)
                        {
                            case CertificateLevelIndex:
                                resultVal = 12;
                                break;
                            case AsymmetricKeyLevelIndex:
                                resultVal = 10;
                                break;
                            case LoginLevelIndex:
                                resultVal = 3;
                                break;
                            default:
                                throw new ApplicationException("Wrong logical branch.");
                        }
                    }
                    else
                    {
                        // The failure message is chosen by the same type index as above, so the
                        // three cases here must match those in the success branch.
                        MessageInfo messageInfo;
                        switch (referenced.LastLevelTypeIndex)
                        {
                            case CertificateLevelIndex:
                                messageInfo = SourcesLoader.LoadCertificateForDatabasePrincipalFailed;
                                break;
                            case AsymmetricKeyLevelIndex:
                                messageInfo = SourcesLoader.LoadAsymmetricKeyForDatabasePrincipalFailed;
                                break;
                            case LoginLevelIndex:
                                messageInfo = SourcesLoader.LoadLoginForDatabasePrincipalFailed;
                                break;
                            default:
                                throw new ApplicationException("Wrong logical branch.");
                        }
                        var message = new Message(messageInfo);
                        // The message identifies the object being loaded by its search levels and
                        // carries an Id of 0. The sub type is still returned afterwards.
                        message.Add(CommonMsgArguments.Obj, context.CurrentObj.GetSearchLevels());
                        message.Add(CommonMsgArguments.Id, 0);
                        context.AddMessage(message);
                    }
                }
                return PropertyValue.GetCached(resultVal);
            }

            /// <summary>
            /// Always returns null. When auth_principal_id is non-null, it queues an action that
            /// runs after the script has loaded. That action finds the principal by id at
            /// DatabasePrincipalLevelIndex, writes its search link into AuthorizationPrincipal, and
            /// saves the properties. When the column is null, nothing is queued and the property
            /// stays unset.
            /// </summary>
            public static PropertyValue<SearchLevels> AuthorizationPrincipalFullLoad(DataReader<FieldIndexes> reader, LoadContext context,
                ScriptInfo objectcontext)
            {
                if (!reader.IsNull(Fields.DatabasePrincipals.auth_principal_id))
                {
                    var _id = reader.GetValue(Fields.DatabasePrincipals.auth_principal_id);
                    // The id and the object's link are captured rather than the object itself. The
                    // deferred action re-resolves the object through loadContext.Model before
                    // changing it.
                    var _objLink = context.CurrentObj.Link;
                    context.AddAfterScriptLoad((loadContext) => { var _reobj = loadContext.Model.GetObjectByLink(_objLink);
                        _reobj.Properties.SetProperty(Infos.AuthorizationPrincipal, new PropertyValue<SearchLevels>(loadContext.GetObjectById(DatabasePrincipalLevelIndex, _id).GetSearchLink()));
                        _reobj.SaveProperties();
                    });
                }
                return null;
            }
        }

        public static class DatabasePrincipalAlias
        {
            public static PropertyValue<int> SubType(DataReader<FieldIndexes> reader, LoadContext context, ScriptInfo propertycontext)
            {
                var Name = reader.GetValue(Fields.DatabasePrincipalsAliases.name).TrimStart('\\');
                var levels = new SearchLevels<string>(3, new SearchLevel<string>(Name, LoginLevelIndex));
                var finded = context.Model.GetTreeItem(levels);

                // A login found in the tree gives sub type 3, and a missing one gives 5.
                return finded == null ? PropertyValue.GetCached(5) : PropertyValue.GetCached(3);
            }

            public static PropertyValue<SearchLevels> ReferencedLogin(DataReader<FieldIndexes> reader, LoadContext context, ScriptInfo propertycontext)
            {
                var Name = reader.GetValue(Fields.DatabasePrincipalsAliases.name).TrimStart('\\');
                var levels = new SearchLevels<string>(3, new SearchLevel<string>(Name, LoginLevelIndex));
                var finded = context.Model.GetTreeItem(levels);

                // When no login is found, the property still holds the constructed search levels,
                // so the unresolved name is kept rather than dropped.
                return finded == null ? new PropertyValue<SearchLevels>(levels) : new PropertyValue<SearchLevels>(finded.GetSearchLink());
            }
        }
        #endregion

        #region SecurableSubsRelated
        public static class Assembly
        {
            public static PropertyValue<PermissionSetTypes> PermissionSet(DataReader<FieldIndexes> reader, LoadContext context, ScriptInfo script)
            {
                byte val = reader.GetValue(Fields.Assemblies.permission_set);
                // Enum.ToObject converts the byte without checking it against the defined members.
                // A byte with no matching member yields an undefined PermissionSetTypes value
                // rather than an exception.
                return new PropertyValue<PermissionSetTypes>((PermissionSetTypes)Enum.ToObject(typeof(PermissionSetTypes), val));
            }
        }
        #endregion

        #region SecurableOtherRelated

        public static class DatabaseAsymmetricKey
        {
            /// <summary>
            /// Accepts only the three algorithm codes listed. Any other code throws, which stops
            /// loading of this property.
            /// </summary>
            public static PropertyValue<AsymmetricKeyAlgorithms> Algoritm(DataReader<FieldIndexes> reader, LoadContext context,
                ScriptInfo script)
            {
                AsymmetricKeyAlgorithms enumvalue;
                var val = reader.GetValue(Fields.DatabaseAsymmetricKeys.algorithm);
                switch (val)
                {
                    case "1R":
                        enumvalue = AsymmetricKeyAlgorithms.RSA_512;
                        break;
                    case "2R":
                        enumvalue = AsymmetricKeyAlgorithms.RSA_1024;
                        break;
                    case "3R":
                        enumvalue = AsymmetricKeyAlgorithms.RSA_2048;
                        break;
                    default:
                        throw new ApplicationException("Not supported asymmetric key algorithm detected");
                }
                return new PropertyValue<AsymmetricKeyAlgorithms>(enumvalue);
            }

            /// <summary>
            /// Maps the four private key encryption codes to EncryptTypes and throws on any other
            /// code. Certificate.PvtKeyEncriptionType uses the same mapping on its own column.
            /// </summary>
            public static PropertyValue<EncryptTypes> PvtKeyEncriptionType(DataReader<FieldIndexes> reader, LoadContext context,
                ScriptInfo script)
            {
                EncryptTypes enumvalue;
                var val = reader.GetValue(Fields.DatabaseAsymmetricKeys.pvt_key_encription_type);
                switch (val)
                {
                    case "NA":
                        enumvalue = EncryptTypes.NotEncrypted;
                        break;
                    case "MK":
                        enumvalue = EncryptTypes.BySymmetricKey;
                        break;
                    case "PW":
                        enumvalue = EncryptTypes.ByPassword;
                        break;
                    case "SK":
                        enumvalue = EncryptTypes.ByDatabaseMasterKey;
                        break;
                    default:
                        throw new ApplicationException("Not supported asymmetric key pvt key encryption type detected");
                }
                return new PropertyValue<EncryptTypes>(enumvalue);
            }
        }


        public static class Certificate
        {
            /// <summary>
            /// Uses the same code-to-enum mapping as the asymmetric key version, but reads the
            /// certificate column and throws its own message.
            /// </summary>
            public static PropertyValue<EncryptTypes> PvtKeyEncriptionType(DataReader<FieldIndexes> reader, LoadContext context, ScriptInfo script)
            {
                EncryptTypes enumvalue;
                var val = reader.GetValue(Fields.DatabaseCertificates.pvt_key_encription_type);
                switch (val)
                {
                    case "NA":
                        enumvalue = EncryptTypes.NotEncrypted;
                        break;
                    case "MK":
                        enumvalue = EncryptTypes.BySymmetricKey;
                        break;
                    case "PW":
                        enumvalue = EncryptTypes.ByPassword;
                        break;
                    case "SK":
                        enumvalue = EncryptTypes.ByDatabaseMasterKey;
                        break;
                    default:
                        throw new ApplicationException("Not supported certificate pvt key encryption type detected");
                }
                return new PropertyValue<EncryptTypes>(enumvalue);
            }
        }



        #endregion

        #region InstanceSubs
        public static class FileGroup
        {
            /// <summary>
            /// Ignores the reader and always returns 3, the same value that SubTypeMore10 gives for
            /// "FG".
            /// </summary>
            public static PropertyValue<int> SubType8Or9(DataReader<FieldIndexes> reader, LoadContext context, ScriptInfo script)
            {
                
                return PropertyValue.GetCached(3);
            }
            /// <summary>
            /// The caller passes the column holding the type code, so the same logic can serve
            /// different field sets. The work is done by the int overload below.
            /// </summary>
            public static PropertyValue<int> SubTypeMore10(DataReader<FieldIndexes> reader, LoadContext context, ScriptInfo script, Field<string, FieldIndexes> field)
            {
                return PropertyValue.GetCached(SubTypeMore10(reader, field));
            }

            public static int SubTypeMore10(DataReader<FieldIndexes> reader, Field<string, FieldIndexes> field)
            {
                // Trailing whitespace is removed before comparing, so "FG " matches "FG". Only
                // "FG" (3) and "FD" (5) are accepted, and anything else throws.
                var val = reader.GetValue(field).TrimEnd();
                switch (val)
                {
                    case "FG":
                        return 3;
                    case "FD":
                        return 5;
                    default:
                        throw new ApplicationException("Not supported filegroup sub type detected");
                }
            }

            /// <summary>
            /// A filegroup id of exactly 1 gives 256, and every other id gives 512.
            /// </summary>
            public static PropertyValue<int> Define(DataReader<FieldIndexes> reader, LoadContext context, ScriptInfo script)
            {
                int val = reader.GetValue(Fields.Filegroups.id);
                if (val == 1)
                    return PropertyValue.GetCached(256);
                else
                    return PropertyValue.GetCached(512);
            }
        }

        public static class PartitionFunction
        {
            public static PropertyValue<int> SubType(DataReader<FieldIndexes> reader, LoadContext context, ScriptInfo script)
            {
                // After trimming, only "R" is accepted and gives 3. Every other type code throws.
                var val = reader.GetValue(Fields.PartitionFunctions.type).TrimEnd();
                switch (val)
                {
                    case "R":
                        return PropertyValue.GetCached(3);
                    default:
                        throw new ApplicationException("Not supported partition function sub type detected");
                }
            }

            public static PropertyValue<SideBoundaryTypes> SideBoundary(DataReader<FieldIndexes> reader, LoadContext context, ScriptInfo script)
            {
                var val = reader.GetValue(Fields.PartitionFunctions.side_boundary);
                // A true side_boundary flag maps to Right, and false maps to Left.
                if (val) return PropertyValue.GetCached(SideBoundaryTypes.Right);
                return PropertyValue.GetCached(SideBoundaryTypes.Left);
            }
        }

        public static partial class Type
        {
            static ITypesFieldIndexes GetFieldIndexes(ScriptInfo script)
            {
                // When the script is the CLR types load script, the CLR field set is returned. Any
                // other script gets the SQL types field set.
                if (script == Quest.Schema.MSSQL.Snapshot.Declarations.LoadScripts.Infos.CLRTypes)
                    return Fields.CLRTypes.Instance;
                return Fields.SQLTypes.Instance;
            }
            public static PropertyValue<NativeTypes> CLR_SystemType(DataReader<FieldIndexes> reader, LoadContext context, ScriptInfo script)
            {
                // Returns udt for every CLR type without reading the row.
                return PropertyValue.GetCached<NativeTypes>(NativeTypes.udt);
            }
            public static PropertyValue<NativeTypes> SQL_SystemType(DataReader<FieldIndexes> reader, LoadContext context, ScriptInfo script)
            {
                // The system_type_id is converted to NativeTypes without a range check, so an id
                // with no matching member gives an undefined enum value.
                var val = (NativeTypes)Enum.ToObject(typeof(NativeTypes), reader.GetValue(Fields.SQLTypes.system_type_id));
                return PropertyValue.GetCached(val);
            }

            /// <summary>
            /// A length of -1 is returned unchanged. Otherwise it is halved for system type ids 231
            /// and 239, so 200 becomes 100 (integer division, so 201 would also give 100). This
            /// method always reads the SQL types field set.
            /// </summary>
            public static PropertyValue<short> Length(DataReader<FieldIndexes> reader, LoadContext context, ScriptInfo script)
            {
                var val = reader.GetValue(Fields.SQLTypes.length);
                if (val != -1)
                {
                    switch (reader.GetValue(Fields.SQLTypes.system_type_id))
                    {
                        case 231:
                        case 239:
                            val /= 2;
                            break;
                    }
                }
                return new PropertyValue<short>(val);
            }

            public static PropertyValue<int> SubType(DataReader<FieldIndexes> reader, LoadContext context, ScriptInfo script)
            {
                // This local named Fields hides the shared Fields class, so the reads below use
                // the field set chosen for the script.
                var Fields = GetFieldIndexes(script);
                int system_type_id = reader.GetValue(Fields.id);
                SystemTypeDescriptor<SystemTypeContent> desc;
                // A system type id found among the holder context's descriptors returns that
                // descriptor's sub type. An id that is not found falls back to 5.
                if(context.HolderContext.SystemTypes.TryGetDescriptor(system_type_id, out desc))
                    return desc.Content.SubType;
                else
                    return PropertyValue.GetCached(5);
            }

            /// <summary>
            /// Starts from SubType, and only when that result is 5 and is_table_type is true does
            /// it return 6 instead. For example, an id with no descriptor on a table type row gives
            /// 6, and the same row with is_table_type false gives 5.
            /// </summary>
            public static PropertyValue<int> SubType10(DataReader<FieldIndexes> reader, LoadContext context, ScriptInfo script)
            {
                var Fields = GetFieldIndexes(script);
                var result = SubType(reader, context, script);
                if (result.Value == 5)
                {
                    if (reader.GetValue(Fields.is_table_type))
                    {
                        result = PropertyValue.GetCached(6);
                    }
                }
                return result;
            }

            /// <summary>
            /// A row flagged is_system gives 256, and any other row gives 512, the same pair
            /// FileGroup.Define uses. The flag is read from the field set chosen for the script.
            /// </summary>
            public static PropertyValue<int> Define(DataReader<FieldIndexes> reader, LoadContext context, ScriptInfo script)
            {
                var Fields = GetFieldIndexes(script);
                if (reader.GetValue(Fields.is_system))
                    return PropertyValue.GetCached(256);
                else
                    return PropertyValue.GetCached(512);
            }
        }
        #endregion
    }
}
