/*
 * Turns columns of a snapshot reader row into property values for XML schema collections and
 * federation distributions, and supplies shared helpers that other loaders of this partial class
 * call with their own fields. Each public loader takes a reader, the load context and a script,
 * then hands the relevant fields to a helper. Helpers either resolve a numeric id against objects
 * already loaded through context.GetObjectById, or build a name-based SearchLevels path without a
 * lookup. Several helpers report a failed lookup through context.AddMessage and return null
 * instead of throwing. AuthPrincipalId can defer its lookup with AddAfterScriptLoad and later
 * write the property onto the object itself.
 */
using System;

using Quest.Schema.Common.Interfaces;
using Quest.Schema.Common.Interfaces.Model;
using Quest.Schema.Common.Interfaces.ObjectProperties.PropertyValues;
using Quest.Schema.Common.Interfaces.Snapshot.Data;
using Quest.Schema.Common.Interfaces.Snapshot.Data.Structure;
using Quest.Schema.Common.Interfaces.Tree.Search;
using Quest.Schema.MSSQL.Interfaces;
using Quest.Schema.MSSQL.Interfaces.Enums;
using Quest.Schema.MSSQL.Interfaces.ObjectProperties;
using Quest.Schema.MSSQL.Snapshot;
using Quest.Schema.MSSQL.Interfaces.Utils.Languages;

using Quest.Shared.MSSQL.Types;
using Quest.Schema.Common.Interfaces.Messaging;
using Quest.Schema.MSSQL.Interfaces.Messages;

using Quest.Schema.MSSQL.Snapshot.Fields;

namespace Quest.Schema.MSSQL.ModelLoad.LoadModel.Declarations
{
	abstract partial class LoadMethods : Common.ModelLoad.Load.Declarations.PropertyLoadMethods.LoadMethods<Common.Interfaces.TwoPartDivisor<Common.Interfaces.IntervalDivisor<Version>, Common.Interfaces.ArrayDivisor<ServerEngineEditions>>, PropertyHolderContext, FieldIndexes, LoadContext>
	{
		#region <class> XmlSchemaCollections

		/// <summary>
		/// In a full load the owner arrives as a numeric principal id, so resolution goes through
		/// AuthPrincipalId and may be deferred.
		/// </summary>
		public static PropertyValue<SearchLevels> XmlSchemaCollection_AuthorizationPrincipal_FullLoadAllMore9(DataReader<FieldIndexes> reader, LoadContext context, Common.Interfaces.Scripts.ScriptInfo script)
		{
			return AuthPrincipalId(reader, context, XmlSchemaCollections.auth_principal_id);
		}

		/// <summary>
		/// In a granular load the owner arrives as a name and is turned into a one-level
		/// DatabasePrincipal path with no id lookup; a NULL column and an empty string both leave
		/// the property unset.
		/// </summary>
		public static PropertyValue<SearchLevels> XmlSchemaCollection_AuthorizationPrincipal_GranularLoadAllMore9(DataReader<FieldIndexes> reader, LoadContext context, Common.Interfaces.Scripts.ScriptInfo script)
		{
			if (reader.IsNull(XmlSchemaCollections.auth_principal))
			{
				return null;
			}
			var principalName = reader.GetValue(XmlSchemaCollections.auth_principal);
			if (string.IsNullOrEmpty(principalName))
			{
				return null;
			}
			return new PropertyValue<SearchLevels>(context.Model.GetSearchLink(
				new SearchLevels<string>
					{
						new SearchLevel<string>(principalName,
												ServerObjectTypes.DatabasePrincipal)
					}, true));
		}

		/// <summary>
		/// The body is stored exactly as read, without the NormalizeBody pass that LoadTrimmedBody
		/// applies; a NULL column gives no property.
		/// </summary>
		public static PropertyValue<string> XmlSchemaCollection_Body(DataReader<FieldIndexes> reader, LoadContext context, Common.Interfaces.Scripts.ScriptInfo script)
		{
			return reader.IsNull(XmlSchemaCollections.body) ? null : new PropertyValue<string>(reader.GetValue(XmlSchemaCollections.body));
		}
		#endregion

		#region <class> FederationDistributions

		/// <summary>
		/// Full load resolves the distribution type by id through TypeId.
		/// </summary>
		public static PropertyValue<SearchLevels> FederationDistribution_Type_FullLoadSQLAzureMore11(DataReader<FieldIndexes> reader, LoadContext context, Common.Interfaces.Scripts.ScriptInfo script)
		{
			return TypeId(reader, context, Quest.Schema.MSSQL.Snapshot.Fields.FederationDistributions.type_id);
		}

		/// <summary>
		/// Granular load resolves the distribution type from the owner and name columns through
		/// TypeName.
		/// </summary>
		public static PropertyValue<SearchLevels> FederationDistribution_Type_GranularLoadSQLAzureMore11(DataReader<FieldIndexes> reader, LoadContext context, Common.Interfaces.Scripts.ScriptInfo script)
		{
			return TypeName(reader, context, Quest.Schema.MSSQL.Snapshot.Fields.FederationDistributions.type_owner, Quest.Schema.MSSQL.Snapshot.Fields.FederationDistributions.type_name);
		}

		#endregion

		#region <subs>

		/// <summary>
		/// Finds the loaded assembly with the id from the row; when none exists, a message carrying
		/// the current object's path and the id is added and the property is left unset.
		/// </summary>
		static PropertyValue<SearchLevels> AssemblyId(DataReader<FieldIndexes> reader, LoadContext context, Field<int, FieldIndexes> fieldId)
		{
			var id = reader.GetValue(fieldId);
			var assemblyTreeItem = context.GetObjectById(ServerObjectTypes.Assembly, id);

			if (ReferenceEquals(assemblyTreeItem, null))
			{
				context.AddMessage
					(new Message(SourcesLoader.LoadAssemblyFailed_ObjectBroken)
						 {
							{CommonMsgArguments.Obj, context.CurrentObj.GetSearchLevels()},
							{CommonMsgArguments.Id, id}
						});
				return null;
			}
			return new PropertyValue<SearchLevels>(assemblyTreeItem.GetSearchLink());
		}

		/// <summary>
		/// A NULL name is reported with the same message, using the id column for identification,
		/// and no property is set.
		/// </summary>
		static PropertyValue<SearchLevels> AssemblyName(DataReader<FieldIndexes> reader, LoadContext context, Field<int, FieldIndexes> fieldId, Field<string, FieldIndexes> fieldName, Field<bool, FieldIndexes> fieldIsUser)
		{
			if (reader.IsNull(fieldName))
			{
				var id = reader.GetValue(fieldId);
				context.AddMessage
					(new Message(SourcesLoader.LoadAssemblyFailed_ObjectBroken)
						 {
							{CommonMsgArguments.Obj, context.CurrentObj.GetSearchLevels()},
							{CommonMsgArguments.Id, id}
						});
				return null;
			}

			var name = reader.GetValue(fieldName);
			var isUser = reader.GetValue(fieldIsUser);

			// The level's type flags combine Assembly with ApplicationDefFsObject when the row
			// marks it as user-defined, otherwise with InstallerDefFsObject; for example name "X"
			// with isUser false gives one level X of Assembly | InstallerDefFsObject.
			var searchlevels = new SearchLevels<string>(
				new SearchLevel<string>(name,
										ServerObjectTypes.Assembly | (isUser ? ServerObjectTypes.ApplicationDefFsObject : ServerObjectTypes.InstallerDefFsObject)));
			return new PropertyValue<SearchLevels>(searchlevels);
		}

		static PropertyValue<SearchLevels> AuthPrincipalId(DataReader<FieldIndexes> reader, LoadContext context, Field<int, FieldIndexes> fieldId)
		{
			// A NULL id means the object has no explicit owner, so null is returned without any
			// message.
			if (reader.IsNull(fieldId))
			{
				return null;
			}
			var id = reader.GetValue(fieldId);
			var principal = context.GetObjectById(ServerObjectTypes.DatabasePrincipal, id);

			if (ReferenceEquals(principal, null))
			{
				// certificates and asymmetric keys load before the principals that own them
				var objLink = context.CurrentObj.Link;
				var objLevels = context.CurrentObj.GetSearchLevels();
				// The link and path are read here because the callback runs after the script has
				// loaded, when context.CurrentObj no longer refers to this object.
				context.AddAfterScriptLoad(loadContext => {
					// The principal is looked up again once all rows are loaded; if it is still
					// missing, the failure is reported with the captured path and id.
					var owner = loadContext.GetObjectById(ServerObjectTypes.DatabasePrincipal, id);
					if (ReferenceEquals(owner, null))
					{
				context.AddMessage(new Message(SourcesLoader.LoadAuthorizationPrincipalFailed)
				{
					{ CommonMsgArguments.Obj, objLevels },
					{ CommonMsgArguments.Id, id } 
				});
						return;
					}
					// The object is fetched by its captured link, and the owner is written and
					// saved directly, since this call has already returned null for the property.
					var obj = loadContext.Model.GetObjectByLink(objLink);
					obj.Properties.SetProperty(ObjProperty.Infos.AuthorizationPrincipal, owner.GetSearchLink());
					obj.SaveProperties();
				});
				// Returning null leaves the property unset during the main pass; the deferred
				// callback fills it in later.
				return null;
			}
			return new PropertyValue<SearchLevels>(principal.GetSearchLink());
		}

		/// <summary>
		/// A NULL body gives no property; otherwise the text goes through context.NormalizeBody
		/// along with the current object's path.
		/// </summary>
		static PropertyValue<string> LoadTrimmedBody(DataReader<FieldIndexes> reader, LoadContext context, Field<string, FieldIndexes> bodyFieldId)
		{
			return reader.IsNull(bodyFieldId) ? null : new PropertyValue<string>(context.NormalizeBody(reader.GetValue(bodyFieldId), context.CurrentObj.GetSearchLevels()));
		}

		static PropertyValue<string> LoadTrimmedBodyMarkObjectBrokenIfNull(DataReader<FieldIndexes> reader, LoadContext context, Field<string, FieldIndexes> bodyFieldId)
		{
			// Same as LoadTrimmedBody, except that a NULL body also registers the current object
			// as broken with a body-load message.
			if(reader.IsNull(bodyFieldId))
			{
                context.AddBrokenObject(context.CurrentObj.Item, new Message( SourcesLoader.LoadObjectBodyFailed_ObjectBroken ) { { CommonMsgArguments.Obj, context.CurrentObj.GetSearchLevels() } });
				return null;
			}
			return new PropertyValue<string>(context.NormalizeBody(reader.GetValue(bodyFieldId), context.CurrentObj.GetSearchLevels()));
		}

		/// <summary>
		/// Reads the type id and returns the search link of the loaded DataType with that id.
		/// </summary>
		static PropertyValue<SearchLevels> TypeId(DataReader<FieldIndexes> reader, LoadContext context, Field<int, FieldIndexes> fieldIndex)
		{
			var typeID = reader.GetValue(fieldIndex);
			return new PropertyValue<SearchLevels>(
				context.GetObjectById(ServerObjectTypes.DataType, typeID).GetSearchLink());
		}

		static PropertyValue<SearchLevels> TypeName(DataReader<FieldIndexes> reader, LoadContext context, Field<string, FieldIndexes> fieldOwner, Field<string, FieldIndexes> fieldIndex)
		{
			var typeOwner = reader.GetValue(fieldOwner);
			var typeName = reader.GetValue(fieldIndex);

			SearchLevels<string> searchLevelsString;
			SystemTypeDescriptor<Quest.Schema.MSSQL.Interfaces.SystemTypes.SystemTypeContent> descriptor;
			// A known system type takes the prepared path from its descriptor and ignores the
			// owner; the path is cloned so the returned value is not the descriptor's own
			// instance.
			if (context.HolderContext.SystemTypes.TryGetDescriptor(typeName, out descriptor))
			{
				searchLevelsString = descriptor.Content.SearchLevelsString.Clone();
			}
			else
			{
				// Other types get a two-level path, owner schema then type; for example owner
				// "dbo" and name "MyType" give dbo:Schema, MyType:DataType |
				// ApplicationDefFsObject.
				searchLevelsString = new SearchLevels<string>(
					new SearchLevel<string>(typeOwner, ServerObjectTypes.Schema),
					new SearchLevel<string>(typeName, ServerObjectTypes.DataType | ServerObjectTypes.ApplicationDefFsObject));
			}

			return new PropertyValue<SearchLevels>(context.Model.GetSearchLink(searchLevelsString, true));
		}

		/// <summary>
		/// A NULL name gives no property; otherwise a single FileGroup level is built without
		/// looking anything up.
		/// </summary>
		static PropertyValue<SearchLevels> FilegroupName(DataReader<FieldIndexes> reader, Field<string, FieldIndexes> fieldName)
		{
			if(reader.IsNull(fieldName))
			{
				return null;
			}
			var name = reader.GetValue(fieldName);
			var searchlevels = new SearchLevels<string>(
				new SearchLevel<string>(name, ServerObjectTypes.FileGroup));
			return new PropertyValue<SearchLevels>(searchlevels);
		}

		static PropertyValue<SearchLevels> DataspaceName(DataReader<FieldIndexes> reader, Field<string, FieldIndexes> fieldName, Field<string, FieldIndexes> fieldType)
		{
			// The row must carry both the name and the type code; if either is NULL, no property
			// is set.
			if(reader.IsNull(fieldName) || reader.IsNull(fieldType))
			{
				return null;
			}
			var type = reader.GetValue(fieldType);
			var name = reader.GetValue(fieldName);
			SearchLevels searchlevels;
			// The type code picks the object type: FG maps to FileGroup, FD to FileStreamFileGroup
			// and PS to PartitionScheme. Any other code throws ApplicationException, which stops
			// the load instead of returning null.
			switch(type)
			{
				case "FG":
					searchlevels = new SearchLevels<string>(new SearchLevel<string>(name, ServerObjectTypes.FileGroup));
					break;
				case "FD":
					searchlevels = new SearchLevels<string>(new SearchLevel<string>(name, ServerObjectTypes.FileStreamFileGroup));
					break;
				case "PS":
					searchlevels = new SearchLevels<string>(new SearchLevel<string>(name, ServerObjectTypes.PartitionScheme));
					break;
				default:
					throw new ApplicationException("Not supported index dataspace type detected");
			}
			return new PropertyValue<SearchLevels>(searchlevels);
		}

		/// <summary>
		/// A NULL column gives no property; otherwise the integer is cast to LanguageLCID and a
		/// cached value for it is reused.
		/// </summary>
		static PropertyValue<LanguageLCID> LanguageLocalize(DataReader<FieldIndexes> reader, Field<int, FieldIndexes> lcidField)
		{
			if (reader.IsNull(lcidField))
			{
				return null;
			}
			var lcid = reader.GetValue(lcidField);
			return PropertyValue<LanguageLCID>.GetCached((LanguageLCID)lcid);
		}

		static PropertyValue<string> BodyWithEncrypt(DataReader<FieldIndexes> reader, LoadContext context, Field<string, FieldIndexes> bodyFieldId, Field<bool, FieldIndexes> encryptedFieldId)
		{
			// The encrypted flag is checked first; when it is set, the shared EncryptedBody
			// default is returned and the body column is never read.
			var isEncrypted = reader.GetValue(encryptedFieldId);
			if (isEncrypted)
			{
				return PropertyDefaults.EncryptedBody;
			}
			return new PropertyValue<string>(context.NormalizeBody(reader.GetValue(bodyFieldId), context.CurrentObj.GetSearchLevels()));
		}

		/// <summary>
		/// Returns only the kind of EXECUTE AS principal, not the principal itself: NULL gives
		/// NotSpecified, -2 gives SelfPrincipal, and any other id gives PrincipalName only when a
		/// loaded DatabasePrincipal has that id.
		/// </summary>
		static PropertyValue<ExecutePrincipalTypes> ExecutePrincipalType_CLR(DataReader<FieldIndexes> reader, LoadContext context, Field<int, FieldIndexes> fieldId)
		{
			if (reader.IsNull(fieldId))
			{
				return PropertyValue<ExecutePrincipalTypes>.GetCached(ExecutePrincipalTypes.NotSpecified);
			}

			var id = reader.GetValue(fieldId);
			if (id == -2)
			{
				return PropertyValue<ExecutePrincipalTypes>.GetCached(ExecutePrincipalTypes.SelfPrincipal);
			}

			var principalTreeItem = context.GetObjectById(ServerObjectTypes.DatabasePrincipal, id);
			if (ReferenceEquals(principalTreeItem, null))
			{
				// An id with no loaded principal is reported and falls back to NotSpecified.
				context.AddMessage(new Message(SourcesLoader.LoadExecuteAsPrincipalFailed)
				{
					{ CommonMsgArguments.Obj, context.CurrentObj.GetSearchLevels() },
					{ CommonMsgArguments.Id, id }
				});
				return PropertyValue<ExecutePrincipalTypes>.GetCached(ExecutePrincipalTypes.NotSpecified);
			}
			return PropertyValue<ExecutePrincipalTypes>.GetCached(ExecutePrincipalTypes.PrincipalName);
		}

		static PropertyValue<ExecutePrincipalTypes> ExecutePrincipalType_SQL(DataReader<FieldIndexes> reader, LoadContext context, Field<int, FieldIndexes> fieldId, Field<bool, FieldIndexes> fieldEncrypted)
		{
			if (reader.IsNull(fieldId))
			{
				return PropertyValue<ExecutePrincipalTypes>.GetCached(ExecutePrincipalTypes.NotSpecified);
			}

			var id = reader.GetValue(fieldId);
			if (id == -2)
			{
				return PropertyValue<ExecutePrincipalTypes>.GetCached(ExecutePrincipalTypes.SelfPrincipal);
			}

			// Unlike the CLR variant, an id is checked against loaded principals only when the
			// module is encrypted; an unencrypted module gives PrincipalName without a lookup.
			var isEncrypted = reader.GetValue(fieldEncrypted);
			if (isEncrypted)
			{
				var principalTreeItem = context.GetObjectById(ServerObjectTypes.DatabasePrincipal, id);
				if (ReferenceEquals(principalTreeItem, null))
				{
					context.AddMessage(new Message(SourcesLoader.LoadExecuteAsPrincipalFailed)
					{
						{ CommonMsgArguments.Obj, context.CurrentObj.GetSearchLevels() },
						{ CommonMsgArguments.Id, id }
					});
					return PropertyValue<ExecutePrincipalTypes>.GetCached(ExecutePrincipalTypes.NotSpecified);
				}
			}
			return PropertyValue<ExecutePrincipalTypes>.GetCached(ExecutePrincipalTypes.PrincipalName);
		}

		#endregion
	}
}
