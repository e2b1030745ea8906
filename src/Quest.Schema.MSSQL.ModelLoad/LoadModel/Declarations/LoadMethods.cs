/*
 * Turns rows of SQL Server catalog data into property values for the loaded model. It resolves the
 * principal named by an EXECUTE AS clause, finds filegroups, and maps principal type codes to
 * numeric sub types. Each method reads fields from a DataReader and finds referenced objects
 * through the LoadContext, either by id or by building a SearchLevels path and asking the model
 * for a search link, then wraps the result in a PropertyValue. When a referenced principal,
 * certificate, key or login is missing, most paths record a message and keep a fallback value
 * rather than throw. The database principal variants differ in what they read: login names, ids,
 * names, or the authentication type. An unknown type code throws.
 */
using System;
using System.Linq;
using Quest.Schema.Common.Interfaces;
using Quest.Schema.Common.Interfaces.Messaging;
using Quest.Schema.Common.Interfaces.Model;
using Quest.Schema.Common.Interfaces.ObjectProperties.PropertyValues;
using Quest.Schema.Common.Interfaces.Scripts;
using Quest.Schema.Common.Interfaces.Snapshot.Data;
using Quest.Schema.Common.Interfaces.Snapshot.Data.Structure;
using Quest.Schema.Common.Interfaces.Tree.Search;
using Quest.Schema.Common.ModelLoad.Load.Declarations.PropertyLoadMethods;
using Quest.Schema.MSSQL.Interfaces;
using Quest.Schema.MSSQL.Interfaces.Enums;
using Quest.Schema.MSSQL.Interfaces.Messages;
using Quest.Schema.MSSQL.Snapshot;

namespace Quest.Schema.MSSQL.ModelLoad.LoadModel.Declarations
{
	internal abstract partial class LoadMethods : LoadMethods<TwoPartDivisor<IntervalDivisor<Version>, ArrayDivisor<ServerEngineEditions>>, PropertyHolderContext, FieldIndexes, LoadContext>
	{
		#region Special purpose methods

		/// <summary>
		/// Returns null only when the id field is null. Otherwise the database principal is found
		/// by id. If that fails, the principal name is parsed from the body text and a link is
		/// built from that name.
		/// </summary>
		private static PropertyValue<SearchLevels> ExecutePrincipalId_SQL(DataReader<FieldIndexes> reader, LoadContext context,
			Field<int, FieldIndexes> field, Field<string, FieldIndexes> fieldBody)
		{
			if (reader.IsNull(field)) return null;
			int id = reader.GetValue(field);

			var principal = context.GetObjectById(DatabasePrincipalLevelIndex, id);
			SearchLink searchLink = null;
			if (ReferenceEquals(principal, null))
			{
				try
				{
					string name = context.BodyParser.GetExecuteAsPrincipalName(reader.GetValue(fieldBody));
					// Names of principals, certificates and asymmetric keys are built at depth 4
					// throughout these methods, while login names use depth 3.
					var searchLevels = new SearchLevels<string>((byte)4);
					searchLevels.Add(name, DatabasePrincipalLevelIndex);
					searchLink = context.Model.GetSearchLink(searchLevels, true);
				}
				catch (Exception)
				{
					// Any exception from parsing or from the link lookup is turned into a load
					// message on the model, so loading goes on with searchLink still null.
					var message = new Message(SourcesLoader.GetExecuteAsPrincipalNameFromBodyFailed);
					message.Add(CommonMsgArguments.Obj, context.CurrentObj.GetSearchLevels());
					context.Model.AddLoadMessage(message);
				}
			}
			else
			{
				searchLink = principal.GetSearchLink();
			}
			// After a parse failure this wraps a null link, unlike the bare null returned for a
			// null id field.
			return new PropertyValue<SearchLevels>(searchLink);
		}

		/// <summary>Search of filegroup, which was created at the creation of database.</summary>		
		public static SearchLevels GetSimpleFilegroup(LoadContext context, int id)
		{
			// The lookup result is dereferenced at once, so the id must match a filegroup already
			// present in the context.
			return context.GetObjectById(ObjType.Infos.FileGroup.Index, id).GetSearchLink();
		}

		/// <summary>Search of filegroup, which was created at the creation of database.</summary>		
		public static SearchLevels GetSimpleFilegroup(LoadContext context, string name, int subType)
		{
			// The filegroup type index is ORed with extra bits before the name lookup. For
			// example, for the name "DATA" with subType 2, the mask is the index | 512 | 2, which
			// is the index | 514.
			int mask = ObjType.Infos.FileGroup.Index;
			// The comparison is case-sensitive, so "primary" takes the 512 | subType branch.
			if (name == "PRIMARY") mask |= 259;
			else mask |= 512 | subType;
			var searchLevels = new SearchLevels<string>((byte)4);
			searchLevels.Add(name, mask);
			return context.Model.GetSearchLink(searchLevels, true);
		}

		#endregion Special purpose methods
		#region Actual methods

		public static class ServerPrincipal
		{
			/// <summary>
			/// Maps the one-letter principal type to a sub type: R to 6, C to 12, K to 10, S to 3,
			/// and both U and G to 5. Any other value, including null, throws.
			/// </summary>
			public static PropertyValue<int> SubType(DataReader<FieldIndexes> reader, LoadContext context, ScriptInfo script)
			{
				int subType;
				string type = reader.GetValue(Fields.ServerPrincipals.type);
				switch (type)
				{
					case "R":
						subType = 6;
						break;
					case "C":
						subType = 12;
						break;
					case "K":
						subType = 10;
						break;
					case "S":
						subType = 3;
						break;
					case "U":
					case "G":
						subType = 5;
						break;
					default:
						throw new Exception("Incorrect assign Server principal sub type extension!");
				}
				return new PropertyValue<int>(subType);
			}
		}

		public static partial class DatabasePrincipal
		{
			/// <summary>Assigns a sub type for server versions equal 8.</summary>
			public static PropertyValue<int> SubTypeOnly8(DataReader<FieldIndexes> reader, LoadContext context, ScriptInfo script)
			{
				// Stays 5 for S, U and G principals unless a matching login is found below. No
				// message is recorded when the login is missing.
				int subType = 5;
				string type = reader.GetValue(Fields.DatabasePrincipals.type);
				switch (type)
				{
					case "A":
						subType = 17;
						break;
					case "R":
						subType = 6;
						break;
					case "S":
					case "U":
					case "G":
						bool without_login_option=reader.GetValue(Fields.DatabasePrincipals.without_login_option);

                        // [CLONE-4860] Chieck login option and independency
                        if (!without_login_option && !reader.IsNull(Fields.DatabasePrincipals.login_name))
                        {
                            // The login is looked up by name in the model tree rather than by id.
                            // Only a hit there upgrades the sub type to 3.
                            string login = reader.GetValue(Fields.DatabasePrincipals.login_name);
                            var searchLevels = new SearchLevels<string>((byte)3);
                            searchLevels.Add(login, LoginLevelIndex);
                            if (!ReferenceEquals(context.Model.GetTreeItem(searchLevels), null)) subType = 3;
                        }
						break;
					default:
						throw new Exception("Incorrect assign Database principal sub type extension!");
				}
				return PropertyValue<int>.GetCached(subType);
			}

			/// <summary>Assigns a sub type for server versions 9, 10.<br /> Full load of referenced objects.</summary>
			public static PropertyValue<int> SubType9To10FullLoad(DataReader<FieldIndexes> reader, LoadContext context, ScriptInfo script)
			{
				// Works in two phases. The switch only records which referenced object to find, as
				// typeIndex plus id. The block after it does one lookup and upgrades subType on a
				// hit.
				int subType = 5;
				string type = reader.GetValue(Fields.DatabasePrincipals.type);
				int id = 0;
				// Zero means nothing to resolve. This is the case for A and R rows, and for C, K,
				// S, U or G rows whose reference field is null. For example, a C principal with a
				// null certificate_id ends with sub type 5, not 12.
				int typeIndex = 0;
				switch (type)
				{
					case "A":
						subType = 17;
						break;
					case "R":
						subType = 6;
						break;
					case "C":
						if (!reader.IsNull(Fields.DatabasePrincipals.certificate_id))
						{
							id = reader.GetValue(Fields.DatabasePrincipals.certificate_id);
							typeIndex = CertificateLevelIndex;
						}
						break;
					case "K":
						if (!reader.IsNull(Fields.DatabasePrincipals.asymmetric_key_id))
						{
							id = reader.GetValue(Fields.DatabasePrincipals.asymmetric_key_id);
							typeIndex = AsymmetricKeyLevelIndex;
						}
						break;
					case "S":
					case "U":
					case "G":
						bool without_login_option=reader.GetValue(Fields.DatabasePrincipals.without_login_option);

                        // [CLONE-4860] Chieck login option and independency
                        if (!without_login_option &&
                                !reader.IsNull(Fields.DatabasePrincipals.login_id))
						{
							id = reader.GetValue(Fields.DatabasePrincipals.login_id);
							typeIndex = LoginLevelIndex;
						}
						break;
					default:
						throw new Exception("Incorrect assign Database principal sub type extension!");
				}

				// A found object sets 12, 10 or 3. A missing one leaves the default 5 and records
				// a message carrying the id that was searched.
				if (typeIndex != 0)
				{
					var searchedObj = context.GetObjectById(typeIndex, id);
					if (!ReferenceEquals(searchedObj, null)) switch (typeIndex)
					{
						case CertificateLevelIndex:
							subType = 12;
							break;
						case AsymmetricKeyLevelIndex:
							subType = 10;
							break;
						case LoginLevelIndex:
							subType = 3;
							break;
						default:
							// Unreachable in practice, because typeIndex is only ever set to one
							// of the three indexes above.
							throw new ApplicationException("Wrong logical branch.");
					}
					else
					{
						// Picks the message text from typeIndex. Every index other than
						// certificate or asymmetric key falls through to the login message.
						var message = new Message(
							typeIndex == CertificateLevelIndex ? SourcesLoader.LoadCertificateForDatabasePrincipalFailed :
							typeIndex == AsymmetricKeyLevelIndex ? SourcesLoader.LoadAsymmetricKeyForDatabasePrincipalFailed :
							SourcesLoader.LoadLoginForDatabasePrincipalFailed);
						message.Add(CommonMsgArguments.Obj, context.CurrentObj.GetSearchLevels());
						message.Add(CommonMsgArguments.Id, id);
						context.AddMessage(message);
					}
				}
				return PropertyValue<int>.GetCached(subType);
			}

			/// <summary>Assigns a sub type for server versions 9, 10.<br /> Partially load of referenced objects.</summary>
			public static PropertyValue<int> SubType9To10GranularLoad(DataReader<FieldIndexes> reader, LoadContext context, ScriptInfo script)
			{
				// Mirrors the full-load variant but reads names instead of ids and builds a name
				// path. No object lookup is made.
				int subType = 5;
				string type = reader.GetValue(Fields.DatabasePrincipals.type);
				SearchLevels<string> searchLevels = null;
				switch (type)
				{
					case "A":
						subType = 17;
						break;
					case "R":
						subType = 6;
						break;
					case "C":
						if (!reader.IsNull(Fields.DatabasePrincipals.certificate))
						{
							string name = reader.GetValue(Fields.DatabasePrincipals.certificate);
							searchLevels = new SearchLevels<string>((byte)4);
							searchLevels.Add(name, CertificateLevelIndex);
						}
						break;
					case "K":
						if (!reader.IsNull(Fields.DatabasePrincipals.asymmetric_key))
						{
							string name = reader.GetValue(Fields.DatabasePrincipals.asymmetric_key);
							searchLevels = new SearchLevels<string>((byte)4);
							searchLevels.Add(name, AsymmetricKeyLevelIndex);
						}
						break;
					case "S":
					case "U":
					case "G":
						bool without_login_option=reader.GetValue(Fields.DatabasePrincipals.without_login_option);

                        // [CLONE-4860] Chieck login option and independency
                        if (!without_login_option &&
                                !reader.IsNull(Fields.DatabasePrincipals.login_name))
						{
							string name = reader.GetValue(Fields.DatabasePrincipals.login_name);
							searchLevels = new SearchLevels<string>((byte)3);
							searchLevels.Add(name, LoginLevelIndex);
						}
						break;
					default:
						throw new Exception("Incorrect assign Database principal sub type extension!");
				}

				if (!ReferenceEquals(searchLevels, null))
				{
					// Success depends only on whether the name placed in the last level is
					// non-empty. For example, a K row with an empty asymmetric_key name records a
					// message and keeps sub type 5.
					if (!String.IsNullOrEmpty(searchLevels.LastLevel.Index)) switch (searchLevels.LastLevelTypeIndex)
					{
						case CertificateLevelIndex:
							subType = 12;
							break;
						case AsymmetricKeyLevelIndex:
							subType = 10;
							break;
						case LoginLevelIndex:
							subType = 3;
							break;
						default:
							throw new ApplicationException("Wrong logical branch.");
					}
					else
					{
						var message = new Message(
							searchLevels.LastLevelTypeIndex == CertificateLevelIndex ? SourcesLoader.LoadCertificateForDatabasePrincipalFailed :
							searchLevels.LastLevelTypeIndex == AsymmetricKeyLevelIndex ? SourcesLoader.LoadAsymmetricKeyForDatabasePrincipalFailed :
							SourcesLoader.LoadLoginForDatabasePrincipalFailed);
						message.Add(CommonMsgArguments.Obj, context.CurrentObj.GetSearchLevels());
						// No id is read on this path, so the message always carries 0.
						message.Add(CommonMsgArguments.Id, 0);
						context.AddMessage(message);
					}
				}
				return PropertyValue<int>.GetCached(subType);
			}

			/// <summary>Assigns a sub type for server versions 11 and greater.<br /> Full load of referenced objects.</summary>
			public static PropertyValue<int> SubTypeMore11FullLoad(DataReader<FieldIndexes> reader, LoadContext context, ScriptInfo script)
			{
				// Same two-phase scheme as the full load by id. The difference is that S, U and G
				// rows are classified by authentication_type instead of by the login option.
				int subType = 5;
				string type = reader.GetValue(Fields.DatabasePrincipals.type);
				int id = 0;
				int typeIndex = 0;
				switch (type)
				{
					case "A":
						subType = 17;
						break;
					case "R":
						subType = 6;
						break;
					case "C":
						if (!reader.IsNull(Fields.DatabasePrincipals.certificate_id))
						{
							id = reader.GetValue(Fields.DatabasePrincipals.certificate_id);
							typeIndex = CertificateLevelIndex;
						}
						break;
					case "K":
						if (!reader.IsNull(Fields.DatabasePrincipals.asymmetric_key_id))
						{
							id = reader.GetValue(Fields.DatabasePrincipals.asymmetric_key_id);
							typeIndex = AsymmetricKeyLevelIndex;
						}
						break;
					case "S":
					case "U":
					case "G":
						// get from authentication_type field
						switch ((DatabasePrincipalAuthType)(byte)reader.GetValue(Fields.DatabasePrincipals.authentication_type))
						{
							case DatabasePrincipalAuthType.AuthTypeNone:
								subType = 5;
								break;
							case DatabasePrincipalAuthType.AuthTypeInstance:
								// An instance-authenticated principal with a null login_id keeps
								// 5, and no message is recorded, since typeIndex stays 0.
								if (!reader.IsNull(Fields.DatabasePrincipals.login_id))
								{
									id = reader.GetValue(Fields.DatabasePrincipals.login_id);
									typeIndex = LoginLevelIndex;
								}
								break;
							case DatabasePrincipalAuthType.AuthTypeDatabase:
								subType = 9;
								break;
							case DatabasePrincipalAuthType.AuthTypeDomain:
								subType = 18;
								break;
							default:
								throw new ApplicationException("Wrong logical branch.");
						}
						break;
					default:
						throw new Exception("Incorrect assign Database principal sub type extension!");
				}

				// Resolution of certificates, keys and logins here matches the full-load variant
				// above.
				if (typeIndex != 0)
				{
					var searchedObj = context.GetObjectById(typeIndex, id);
					if (!ReferenceEquals(searchedObj, null)) switch (typeIndex)
					{
						case CertificateLevelIndex:
							subType = 12;
							break;
						case AsymmetricKeyLevelIndex:
							subType = 10;
							break;
						case LoginLevelIndex:
							subType = 3;
							break;
						default:
							throw new ApplicationException("Wrong logical branch.");
					}
					else
					{
						var message = new Message(
							typeIndex == CertificateLevelIndex ? SourcesLoader.LoadCertificateForDatabasePrincipalFailed :
							typeIndex == AsymmetricKeyLevelIndex ? SourcesLoader.LoadAsymmetricKeyForDatabasePrincipalFailed :
							SourcesLoader.LoadLoginForDatabasePrincipalFailed);
						message.Add(CommonMsgArguments.Obj, context.CurrentObj.GetSearchLevels());
						message.Add(CommonMsgArguments.Id, id);
						context.AddMessage(message);
					}
				}
				return PropertyValue<int>.GetCached(subType);
			}
		}

		#endregion Actual methods
	}
}
