/*
 * Maps rows of SQL Server metadata to typed model properties for foreign keys, full-text catalogs,
 * indexes, index columns and stop lists, and SQL and CLR functions. Each static loader reads the
 * current row of a DataReader keyed by FieldIndexes and returns a PropertyValue, or null when the
 * source column is NULL or the name is empty. References come in pairs: the FullLoad variant turns
 * a numeric id into an object through context.GetObjectById and takes its search link, while the
 * Granular variant builds a model-level search path from a name and resolves it with
 * context.Model.GetSearchLink. Repeated patterns go through shared helpers such as
 * AuthPrincipalId, AssemblyName and BodyWithEncrypt.
 */
using System;
using Quest.Schema.Common.Interfaces.Model;
using Quest.Schema.Common.Interfaces.ObjectProperties.PropertyValues;
using Quest.Schema.Common.Interfaces.Scripts;
using Quest.Schema.Common.Interfaces.Snapshot.Data;
using Quest.Schema.Common.Interfaces.Tree;
using Quest.Schema.Common.Interfaces.Tree.Search;
using Quest.Schema.Common.ModelLoad.Load.Declarations.PropertyLoadMethods;
using Quest.Schema.MSSQL.Interfaces;
using Quest.Schema.MSSQL.Interfaces.Enums;
using Quest.Schema.MSSQL.Interfaces.Utils.Languages;
using Quest.Schema.MSSQL.Snapshot;
using Quest.Schema.MSSQL.Snapshot.Fields;
using Quest.Schema.Common.Interfaces;
using Quest.Schema.Common.Interfaces.Snapshot;
using Quest.Schema.Common;
using Quest.Schema.Common.Model;

namespace Quest.Schema.MSSQL.ModelLoad.LoadModel.Declarations
{
	internal abstract partial class LoadMethods : LoadMethods<TwoPartDivisor<IntervalDivisor<Version>, ArrayDivisor<ServerEngineEditions>>, PropertyHolderContext, FieldIndexes, LoadContext>
	{
		/// <summary>
		/// Reads the update action of the current foreign key
		/// </summary>
		public static PropertyValue<FKActionTypes> ForeignKey_UpdateRefAction(DataReader<FieldIndexes> reader, LoadContext context, ScriptInfo script)
		{
			// The update_ref_action column is handed to ForeignKey.RefAction, which does the
			// conversion to FKActionTypes; the context and script arguments are not used.
			return ForeignKey.RefAction(reader, Quest.Schema.MSSQL.Snapshot.Fields.ForeignKeys.update_ref_action);
		}

		public static PropertyValue<bool> FullTextCatalog_AccentSensitivity(DataReader<FieldIndexes> reader, LoadContext context, ScriptInfo script)
		{
			// A NULL column gives a null PropertyValue, meaning the property is absent, which is
			// not the same as a PropertyValue holding false.
			return reader.IsNull(FullTextCatalogs.is_accent_sensitivity_on)
							   ? null
							   : new PropertyValue<bool>(reader.GetValue<bool>(FullTextCatalogs.is_accent_sensitivity_on));
		}

		public static PropertyValue<SearchLevels> FullTextCatalog_AuthorizationPrincipal_FullLoadExceptAzureMore9(DataReader<FieldIndexes> reader, LoadContext context, ScriptInfo script)
		{
			// Full-load path: the owning principal comes as a numeric id, and AuthPrincipalId
			// resolves it against the context.
			return AuthPrincipalId(reader, context, FullTextCatalogs.auth_principal_id);
		}

		public static PropertyValue<SearchLevels> FullTextCatalog_AuthorizationPrincipal_GranularLoadExceptAzureMore9(DataReader<FieldIndexes> reader, LoadContext context, ScriptInfo script)
		{
			// Granular-load path: the principal comes as a name rather than an id, and a NULL and
			// an empty string both mean no owner.
			if (reader.IsNull(FullTextCatalogs.auth_principal))
				return null;
			string authPrincipal = reader.GetValue<string>(FullTextCatalogs.auth_principal);
			if (string.IsNullOrEmpty(authPrincipal))
				return null;
			// The name becomes a one-level search path under the model with type User; for
			// example, a principal named dbo becomes Model -> (dbo, User), which the model then
			// resolves to a link.
			return new PropertyValue<SearchLevels>(context.Model.GetSearchLink(new SearchLevels<string>(SearchLevelTypes.Model, new SearchLevel<string>(authPrincipal, ObjectTypes.User)), true));
		}

		public static PropertyValue<SearchLevels> FullTextCatalog_Dataspace_FullLoadExceptAzureOnly9(DataReader<FieldIndexes> reader, LoadContext context, ScriptInfo script)
		{
			if (reader.IsNull(FullTextCatalogs.data_space_id))
				return null;
			// The data_space_id value is looked up among Filegroup objects known to the context,
			// and the link to that object becomes the property value.
			int id = reader.GetValue<int>(FullTextCatalogs.data_space_id);
			ITreeItem<string> fileGroup = context.GetObjectById(ObjectTypes.Filegroup, id);
			return new PropertyValue<SearchLevels>(fileGroup.GetSearchLink());
		}

		public static PropertyValue<SearchLevels> FullTextCatalog_Dataspace_GranularLoadExceptAzureOnly9(DataReader<FieldIndexes> reader, LoadContext context, ScriptInfo script)
		{
			if (reader.IsNull(FullTextCatalogs.data_space))
				return null;
			// Name-based counterpart of the id lookup above: the data space name is resolved as a
			// Filegroup through a model-level search path.
			string dataSpaceName = reader.GetValue<string>(FullTextCatalogs.data_space);
			if (string.IsNullOrEmpty(dataSpaceName))
				return null;
			return new PropertyValue<SearchLevels>(context.Model.GetSearchLink(new SearchLevels<string>(SearchLevelTypes.Model, new SearchLevel<string>(dataSpaceName, ObjectTypes.Filegroup)), true));
		}

		public static PropertyValue<bool> FullTextCatalog_IsDefault(DataReader<FieldIndexes> reader, LoadContext context, ScriptInfo script)
		{
			// Same NULL rule as the other boolean loaders: NULL gives no property, and 0 or 1
			// gives false or true.
			return reader.IsNull(FullTextCatalogs.is_default)
							   ? null
							   : new PropertyValue<bool>(reader.GetValue<bool>(FullTextCatalogs.is_default));
		}

		public static PropertyValue<bool> FullTextIndex_BackgroundUpdateFullTextIndex(DataReader<FieldIndexes> reader, LoadContext context, ScriptInfo script)
		{
			// Reads the background_updateindex flag, and NULL leaves the property unset.
			return reader.IsNull(FullTextIndexes.background_updateindex)
							   ? null
							   : new PropertyValue<bool>(reader.GetValue<bool>(FullTextIndexes.background_updateindex));
		}

		public static PropertyValue<SearchLevels> FullTextIndex_Dataspace_FullLoadExceptAzureMore10(DataReader<FieldIndexes> reader, LoadContext context, ScriptInfo script)
		{
			if (reader.IsNull(FullTextIndexes.data_space_id))
				return null;
			// The full-text index's data space id is resolved as a Filegroup, in the same way as
			// for catalogs, but from the FullTextIndexes columns.
			int id = reader.GetValue<int>(FullTextIndexes.data_space_id);
			ITreeItem<string> fileGroup = context.GetObjectById(ObjectTypes.Filegroup, id);
			return new PropertyValue<SearchLevels>(fileGroup.GetSearchLink());
		}

		public static PropertyValue<SearchLevels> FullTextIndex_Dataspace_GranularLoadExceptAzureMore10(DataReader<FieldIndexes> reader, LoadContext context, ScriptInfo script)
		{
			if (reader.IsNull(FullTextIndexes.data_space))
				return null;
			// Granular variant for the index data space, which resolves the filegroup by name; an
			// empty name yields no property.
			string dataSpaceName = reader.GetValue<string>(FullTextIndexes.data_space);
			if (string.IsNullOrEmpty(dataSpaceName))
				return null;
			return new PropertyValue<SearchLevels>(context.Model.GetSearchLink(new SearchLevels<string>(SearchLevelTypes.Model, new SearchLevel<string>(dataSpaceName, ObjectTypes.Filegroup)), true));
		}

		public static PropertyValue<SearchLevels> FullTextIndex_FullTextCatalog_FullLoadExceptAzureMore8(DataReader<FieldIndexes> reader, LoadContext context, ScriptInfo script)
		{
			if (reader.IsNull(FullTextIndexes.fulltext_catalog_id))
				return null;
			// The catalog id is resolved among FullTextCatalog objects in the context, which links
			// the index to its catalog.
			int id = reader.GetValue<int>(FullTextIndexes.fulltext_catalog_id);
			ITreeItem<string> catalog = context.GetObjectById(ObjectTypes.FullTextCatalog, id);
			return new PropertyValue<SearchLevels>(catalog.GetSearchLink());
		}

		public static PropertyValue<SearchLevels> FullTextIndex_FullTextCatalog_GranularLoadExceptAzureMore8(DataReader<FieldIndexes> reader, LoadContext context, ScriptInfo script)
		{
			if (reader.IsNull(FullTextIndexes.fulltext_catalog))
				return null;
			// Catalog reference by name; the search path level uses type FullTextCatalog instead
			// of Filegroup.
			string fulltextCatalogName = reader.GetValue<string>(FullTextIndexes.fulltext_catalog);
			if (string.IsNullOrEmpty(fulltextCatalogName))
				return null;
			return new PropertyValue<SearchLevels>(context.Model.GetSearchLink(new SearchLevels<string>(SearchLevelTypes.Model, new SearchLevel<string>(fulltextCatalogName, ObjectTypes.FullTextCatalog)), true));
		}

		public static PropertyValue<SearchLevels> FullTextIndex_FullTextStopList_FullLoadExceptAzureMore10(DataReader<FieldIndexes> reader, LoadContext context, ScriptInfo script)
		{
			if (reader.IsNull(FullTextIndexes.stoplist_id))
				return null;
			// The stoplist_id value is resolved among FullTextStopList objects; a NULL id leaves
			// the index without a stop list property.
			int id = reader.GetValue<int>(FullTextIndexes.stoplist_id);
			ITreeItem<string> stopList = context.GetObjectById(ObjectTypes.FullTextStopList, id);
			return new PropertyValue<SearchLevels>(stopList.GetSearchLink());
		}

		public static PropertyValue<LanguageLCID> FullTextIndexColumn_LanguageLocalize(DataReader<FieldIndexes> reader, LoadContext context, ScriptInfo script)
		{
			// LanguageLocalize turns the language_lcid column into a LanguageLCID value.
			return LanguageLocalize(reader, FullTextIndexColumns.language_lcid);
		}

		public static PropertyValue<bool> FullTextIndexColumn_StatisticalSemantics(DataReader<FieldIndexes> reader, LoadContext context, ScriptInfo script)
		{
			// Unlike most loaders here, this one passes context and script on to the helper,
			// together with the statistical_semantics column.
			return FullTextIndexColumn.StatisticalSemantics(reader, context, script, FullTextIndexColumns.statistical_semantics);
		}

		public static PropertyValue<SearchLevels> FullTextStopList_AuthorizationPrincipal_FullLoadExceptAzureMore10(DataReader<FieldIndexes> reader, LoadContext context, ScriptInfo script)
		{
			// Stop list owner by numeric id, through the same AuthPrincipalId helper the catalog
			// and function loaders use.
			return AuthPrincipalId(reader, context, FullTextStopLists.auth_principal_id);
		}

		public static PropertyValue<SearchLevels> FullTextStopList_AuthorizationPrincipal_GranularLoadExceptAzureMore10(DataReader<FieldIndexes> reader, LoadContext context, ScriptInfo script)
		{
			if (reader.IsNull(FullTextStopLists.auth_principal))
				return null;
			// Owner name for the stop list; a NULL or empty name returns null before any model
			// search is built.
			string authPrincipal = reader.GetValue<string>(FullTextStopLists.auth_principal);
			if (string.IsNullOrEmpty(authPrincipal))
				return null;
			return new PropertyValue<SearchLevels>(context.Model.GetSearchLink(new SearchLevels<string>(SearchLevelTypes.Model, new SearchLevel<string>(authPrincipal, ObjectTypes.User)), true));
		}

		public static PropertyValue<bool> FunctionSQL_AnsiNulls(DataReader<FieldIndexes> reader, LoadContext context, ScriptInfo script)
		{
			// ansi_nulls is read from the ObjectBodies columns, which are the module body fields
			// rather than the function's own row fields.
			return reader.IsNull(ObjectBodies.ansi_nulls)
				? null
				: new PropertyValue<bool>(reader.GetValue<bool>(ObjectBodies.ansi_nulls));
		}

		public static PropertyValue<SearchLevels> FunctionCLR_Assembly_FullLoadExceptAzureMore9(DataReader<FieldIndexes> reader, LoadContext context, ScriptInfo script)
		{
			// Full-load path: the CLR function's assembly is resolved from assembly_id by
			// AssemblyId.
			return AssemblyId(reader, context, CLRFunctions.assembly_id);
		}

		public static PropertyValue<SearchLevels> FunctionCLR_Assembly_GranularLoadExceptAzureMore9(DataReader<FieldIndexes> reader, LoadContext context, ScriptInfo script)
		{
			// Granular assembly resolution gets three columns at once: the id, the assembly name
			// and the user-defined flag, so AssemblyName has all of them when it picks how to
			// build the reference.
			return AssemblyName(reader, context, CLRFunctions.assembly_id, CLRFunctions.assembly, CLRFunctions.assembly_is_user_defined);
		}

		public static PropertyValue<SearchLevels> FunctionCLR_AuthorizationPrincipal_FullLoadExceptAzureMore9(DataReader<FieldIndexes> reader, LoadContext context, ScriptInfo script)
		{
			// CLR function owner by id; this pattern is the same as for SQL functions but uses the
			// CLRFunctions columns.
			return AuthPrincipalId(reader, context, CLRFunctions.auth_principal_id);
		}

		public static PropertyValue<SearchLevels> FunctionCLR_AuthorizationPrincipal_GranularLoadExceptAzureMore9(DataReader<FieldIndexes> reader, LoadContext context, ScriptInfo script)
		{
			if (reader.IsNull(CLRFunctions.auth_principal))
				return null;
			// Owner of a CLR function by name, resolved to a User search path under the model.
			string authPrincipal = reader.GetValue<string>(CLRFunctions.auth_principal);
			if (string.IsNullOrEmpty(authPrincipal))
				return null;
			return new PropertyValue<SearchLevels>(context.Model.GetSearchLink(new SearchLevels<string>(SearchLevelTypes.Model, new SearchLevel<string>(authPrincipal, ObjectTypes.User)), true));
		}

		public static PropertyValue<SearchLevels> FunctionSQL_AuthorizationPrincipal_FullLoadAllMore9(DataReader<FieldIndexes> reader, LoadContext context, ScriptInfo script)
		{
			// Owner of a SQL function by id, resolved by AuthPrincipalId.
			return AuthPrincipalId(reader, context, SQLFunctions.auth_principal_id);
		}

		public static PropertyValue<SearchLevels> FunctionSQL_AuthorizationPrincipal_GranularLoadAllMore9(DataReader<FieldIndexes> reader, LoadContext context, ScriptInfo script)
		{
			if (reader.IsNull(SQLFunctions.auth_principal))
				return null;
			// Owner of a SQL function by name; a NULL or empty name gives no property.
			string authPrincipal = reader.GetValue<string>(SQLFunctions.auth_principal);
			if (string.IsNullOrEmpty(authPrincipal))
				return null;
			return new PropertyValue<SearchLevels>(context.Model.GetSearchLink(new SearchLevels<string>(SearchLevelTypes.Model, new SearchLevel<string>(authPrincipal, ObjectTypes.User)), true));
		}

		public static PropertyValue<string> FunctionSQL_Body_AllAllMore9(DataReader<FieldIndexes> reader, LoadContext context, ScriptInfo script)
		{
			// BodyWithEncrypt receives both the body and the encrypted columns, so the flag and
			// the text are read together when the body is produced.
			return BodyWithEncrypt(reader, context, ObjectBodies.body, ObjectBodies.encrypted);
		}

		public static PropertyValue<string> FunctionCLR_Class(DataReader<FieldIndexes> reader, LoadContext context, ScriptInfo script)
		{
			// The CLR class name is copied as text, and a NULL column leaves the property unset.
			return reader.IsNull(CLRFunctions.assembly_class)
				? null
				: new PropertyValue<string>(reader.GetValue<string>(CLRFunctions.assembly_class));
		}

		public static PropertyValue<bool> FunctionSQL_Encrypted(DataReader<FieldIndexes> reader, LoadContext context, ScriptInfo script)
		{
			// The function counts as encrypted when the body is NULL or the encrypted flag is set;
			// for example, a NULL body with encrypted = 0 still gives true. Short-circuit
			// evaluation means the flag is not read at all when the body is NULL, and the value
			// comes from GetCached rather than from a new PropertyValue.
			return PropertyValue<bool>.GetCached(reader.IsNull(ObjectBodies.body) || reader.GetValue<bool>(ObjectBodies.encrypted));
		}
	}
}
