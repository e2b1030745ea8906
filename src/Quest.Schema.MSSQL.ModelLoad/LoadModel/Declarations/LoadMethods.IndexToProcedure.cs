/*
 * Converts single columns of a catalog result row into typed property values for indexes, keys,
 * numbered and CLR procedures, parameters, partition functions and schemes, and permissions. Each
 * method reads one or more fields from a DataReader<FieldIndexes> row and returns a PropertyValue,
 * or null when the source column is null. Methods that point at another object come in pairs. The
 * FullLoad form resolves a numeric id through the LoadContext to an object already loaded and
 * takes its search link. The GranularLoad form builds a SearchLevels path from names, so the
 * target only has to be findable by name.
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

namespace Quest.Schema.MSSQL.ModelLoad.LoadModel.Declarations
{
	/// <summary>
	/// 	abstract class with load methods
	/// </summary>
	internal abstract partial class LoadMethods : LoadMethods<TwoPartDivisor<IntervalDivisor<Version>, ArrayDivisor<ServerEngineEditions>>, PropertyHolderContext, FieldIndexes, LoadContext>
	{
		// no_stats_recompute
		public static PropertyValue<bool> Index_NoStatsRecompute(DataReader<FieldIndexes> reader, LoadContext context, ScriptInfo script)
		{
			// A null column yields a null result rather than a wrapped false, so a missing value
			// stays distinct from an explicit false; every plain boolean, byte and int reader
			// below follows this same check-then-wrap pattern.
			if (reader.IsNull(Fields.IndexesScript.no_stats_recompute))
				return null;

			return new PropertyValue<bool>(reader.GetValue<bool>(Fields.IndexesScript.no_stats_recompute));
		}

		// is_filetable_constraint
		public static PropertyValue<bool> Key_IsFileTableConstraint(DataReader<FieldIndexes> reader, LoadContext context, ScriptInfo script)
		{
			if (reader.IsNull(Fields.Keys.is_filetable_constraint))
				return null;

			return new PropertyValue<bool>(reader.GetValue<bool>(Fields.Keys.is_filetable_constraint));
		}

		// is_system_named
		public static PropertyValue<bool> Key_IsSystemNamed(DataReader<FieldIndexes> reader, LoadContext context, ScriptInfo script)
		{
			if (reader.IsNull(Fields.Keys.is_system_named))
				return null;

			return new PropertyValue<bool>(reader.GetValue<bool>(Fields.Keys.is_system_named));
		}

		// ansi_nulls
		public static PropertyValue<bool> NumberedProcedure_AnsiNulls_AllAllOnly8(DataReader<FieldIndexes> reader, LoadContext context, ScriptInfo script)
		{
			// This method and its AllExceptAzureMore9 counterpart fill the same ansi_nulls
			// property but read different field groups: ObjectBodies here and
			// SQLNumberedProcedures there. The encrypted and quoted_identifier pairs below split
			// the same way.
			if (reader.IsNull(Fields.ObjectBodies.ansi_nulls))
				return null;

			return new PropertyValue<bool>(reader.GetValue<bool>(Fields.ObjectBodies.ansi_nulls));
		}

		// ansi_nulls
		public static PropertyValue<bool> NumberedProcedure_AnsiNulls_AllExceptAzureMore9(DataReader<FieldIndexes> reader, LoadContext context, ScriptInfo script)
		{
			if (reader.IsNull(Fields.SQLNumberedProcedures.ansi_nulls))
				return null;

			return new PropertyValue<bool>(reader.GetValue<bool>(Fields.SQLNumberedProcedures.ansi_nulls));
		}

		// body
		public static PropertyValue<string> NumberedProcedure_Body_AllExceptAzureMore9(DataReader<FieldIndexes> reader, LoadContext context, ScriptInfo script)
		{
			// Both the body field and the encrypted field of the same row go to BodyWithEncrypt,
			// so the shared helper has the encryption flag alongside the text it reads.
			return BodyWithEncrypt(reader, context, Fields.SQLNumberedProcedures.body, Fields.SQLNumberedProcedures.encrypted);
		}

		// encrypted
		public static PropertyValue<bool> NumberedProcedure_Encrypted_AllAllOnly8(DataReader<FieldIndexes> reader, LoadContext context, ScriptInfo script)
		{
			if (reader.IsNull(Fields.ObjectBodies.encrypted))
				return null;

			return new PropertyValue<bool>(reader.GetValue<bool>(Fields.ObjectBodies.encrypted));
		}

		// encrypted
		public static PropertyValue<bool> NumberedProcedure_Encrypted_AllExceptAzureMore9(DataReader<FieldIndexes> reader, LoadContext context, ScriptInfo script)
		{
			if (reader.IsNull(Fields.SQLNumberedProcedures.encrypted))
				return null;

			return new PropertyValue<bool>(reader.GetValue<bool>(Fields.SQLNumberedProcedures.encrypted));
		}

		// quoted_identifier
		public static PropertyValue<bool> NumberedProcedure_QuotedIdentifier_AllAllOnly8(DataReader<FieldIndexes> reader, LoadContext context, ScriptInfo script)
		{
			if (reader.IsNull(Fields.ObjectBodies.quoted_identifier))
				return null;

			return new PropertyValue<bool>(reader.GetValue<bool>(Fields.ObjectBodies.quoted_identifier));
		}

		// quoted_identifier
		public static PropertyValue<bool> NumberedProcedure_QuotedIdentifier_AllExceptAzureMore9(DataReader<FieldIndexes> reader, LoadContext context, ScriptInfo script)
		{
			if (reader.IsNull(Fields.SQLNumberedProcedures.quoted_identifier))
				return null;

			return new PropertyValue<bool>(reader.GetValue<bool>(Fields.SQLNumberedProcedures.quoted_identifier));
		}

		// is_xml_document
		public static PropertyValue<bool> Parameter_IsXMLDocument(DataReader<FieldIndexes> reader, LoadContext context, ScriptInfo script)
		{
			if (reader.IsNull(Fields.Parameters.is_xml_document))
				return null;

			return new PropertyValue<bool>(reader.GetValue<bool>(Fields.Parameters.is_xml_document));
		}

		// precision
		public static PropertyValue<byte> Parameter_Precision(DataReader<FieldIndexes> reader, LoadContext context, ScriptInfo script)
		{
			if (reader.IsNull(Fields.Parameters.precision))
				return null;

			return new PropertyValue<byte>(reader.GetValue<byte>(Fields.Parameters.precision));
		}

		// scale
		public static PropertyValue<byte> Parameter_Scale(DataReader<FieldIndexes> reader, LoadContext context, ScriptInfo script)
		{
			if (reader.IsNull(Fields.Parameters.scale))
				return null;

			return new PropertyValue<byte>(reader.GetValue<byte>(Fields.Parameters.scale));
		}

		// type_id
		public static PropertyValue<SearchLevels> Parameter_Type_FullLoadAllMore8(DataReader<FieldIndexes> reader, LoadContext context, ScriptInfo script)
		{
			// The parameter's type is resolved from its numeric type_id by the shared TypeId
			// helper; the granular form below passes owner and name columns to TypeName instead.
			return TypeId(reader, context, Fields.Parameters.type_id);
		}

		// type_owner, type_name
		public static PropertyValue<SearchLevels> Parameter_Type_GranularLoadAllMore8(DataReader<FieldIndexes> reader, LoadContext context, ScriptInfo script)
		{
			return TypeName(reader, context, Fields.Parameters.type_owner, Fields.Parameters.type_name);
		}

		public static PropertyValue<int> Parameter_OrderIndex(DataReader<FieldIndexes> reader, LoadContext context, ScriptInfo script)
		{
			// The order index is taken from the Parameters id column, so parameter ordering
			// follows whatever numbering that column carries.
			if (reader.IsNull(Fields.Parameters.id))
				return null;

			return new PropertyValue<int>(reader.GetValue<int>(Fields.Parameters.id));
		}

		// xml_collection_id
		public static PropertyValue<SearchLevels> Parameter_XmlCollection_FullLoadExceptAzureMore9(DataReader<FieldIndexes> reader, LoadContext context, ScriptInfo script)
		{
			// A null column and a stored id of 0 both end in a null result. For example,
			// xml_collection_id = 0 returns null before any lookup, while 5 is looked up as an
			// XMLSchema object.
			if (reader.IsNull(Fields.Parameters.xml_collection_id))
				return null;

			var xml_collection_id = reader.GetValue<int>(Fields.Parameters.xml_collection_id);
			if (xml_collection_id == 0)
				return null;

			// The lookup goes through the context by object kind and id, so the XML schema
			// collection must already be known to the context when this runs; the returned object
			// supplies the link through GetSearchLink.
			var xml_collection = context.GetObjectById(SearchIds.XMLSchema, xml_collection_id);

			return new PropertyValue<SearchLevels>(xml_collection.GetSearchLink());
		}

		// xml_collection_name
		public static PropertyValue<SearchLevels> Parameter_XmlCollection_GranularLoadExceptAzureMore9(DataReader<FieldIndexes> reader, LoadContext context, ScriptInfo script)
		{
			// A null or empty collection name means the parameter has no XML collection, and the
			// method returns null.
			if (reader.IsNull(Fields.Parameters.xml_collection_name))
				return null;

			var xml_collection_name = reader.GetValue<string>(Fields.Parameters.xml_collection_name);
			if (string.IsNullOrEmpty(xml_collection_name))
				return null;

			// The owner is read without its own null check and becomes the Schema level of the
			// path.
			var xml_collection_owner = reader.GetValue<string>(Fields.Parameters.xml_collection_owner);

			// The path is declared with SearchLevelsCount.Three and given two levels: the owner as
			// SearchIds.Schema and the collection name as SearchIds.XMLSchema.
			return new PropertyValue<SearchLevels>(new SearchLevels<string>(SearchLevelsCount.Three, new SearchLevel<string>(xml_collection_owner, SearchIds.Schema), new SearchLevel<string>(xml_collection_name, SearchIds.XMLSchema)));
		}

		// count_created_partition
		public static PropertyValue<int> PartitionFunction_CountCreatedPartition(DataReader<FieldIndexes> reader, LoadContext context, ScriptInfo script)
		{
			if (reader.IsNull(Fields.PartitionFunctions.count_created_partition))
				return null;

			return new PropertyValue<int>(reader.GetValue<int>(Fields.PartitionFunctions.count_created_partition));
		}

		/// <summary>
		/// The partition parameter's position comes from the PartitionParameters id column,
		/// mirroring Parameter_OrderIndex.
		/// </summary>
		public static PropertyValue<int> PartitionParameter_OrderIndex(DataReader<FieldIndexes> reader, LoadContext context, ScriptInfo script)
		{
			if (reader.IsNull(Fields.PartitionParameters.id))
				return null;

			return new PropertyValue<int>(reader.GetValue<int>(Fields.PartitionParameters.id));
		}

		// collation
		public static PropertyValue<string> PartitionParameter_Collation(DataReader<FieldIndexes> reader, LoadContext context, ScriptInfo script)
		{
			if (reader.IsNull(Fields.PartitionParameters.collation))
				return null;

			return new PropertyValue<string>(reader.GetValue<string>(Fields.PartitionParameters.collation));
		}

		// precision
		public static PropertyValue<byte> PartitionParameter_Precision(DataReader<FieldIndexes> reader, LoadContext context, ScriptInfo script)
		{
			if (reader.IsNull(Fields.PartitionParameters.precision))
				return null;

			return new PropertyValue<byte>(reader.GetValue<byte>(Fields.PartitionParameters.precision));
		}

		// scale
		public static PropertyValue<byte> PartitionParameter_Scale(DataReader<FieldIndexes> reader, LoadContext context, ScriptInfo script)
		{
			if (reader.IsNull(Fields.PartitionParameters.scale))
				return null;

			return new PropertyValue<byte>(reader.GetValue<byte>(Fields.PartitionParameters.scale));
		}

		/// <summary>
		/// Unlike the XML collection reader, a function_id of 0 is not filtered here. Any non-null
		/// id is passed to GetObjectById under SearchIds.PRTN_FUNC, so the partition function has
		/// to be resolvable in the context.
		/// </summary>
		public static PropertyValue<SearchLevels> PartitionScheme_Function_FullLoadExceptAzureMore9(DataReader<FieldIndexes> reader, LoadContext context, ScriptInfo script)
		{
			if (reader.IsNull(Fields.PartitionSchemes.function_id))
				return null;

			var partitionFunctionId = reader.GetValue<int>(Fields.PartitionSchemes.function_id);
			var partitionFunction = context.GetObjectById(SearchIds.PRTN_FUNC, partitionFunctionId);

			return new PropertyValue<SearchLevels>(partitionFunction.GetSearchLink());
		}

		// function
		public static PropertyValue<SearchLevels> PartitionScheme_Function_GranularLoadExceptAzureMore9(DataReader<FieldIndexes> reader, LoadContext context, ScriptInfo script)
		{
			// A null or empty function name returns null before any path is built.
			if (reader.IsNull(Fields.PartitionSchemes.function))
				return null;

			var functionName = reader.GetValue<string>(Fields.PartitionSchemes.function);
			if (string.IsNullOrEmpty(functionName))
				return null;

			// Only a single PRTN_FUNC level carrying the function name is supplied.
			// context.Model.GetSearchLink then turns this name path into a link rather than
			// looking up a loaded object.
			var levels = new SearchLevels<string>(SearchLevelsCount.Three, new SearchLevel<string>(functionName, SearchIds.PRTN_FUNC));
			var link = context.Model.GetSearchLink(levels, true);

			return new PropertyValue<SearchLevels>(link);
		}

		/// <summary>
		/// The grantor is resolved by name only, in the same way as the partition function. A
		/// single User level goes to context.Model.GetSearchLink, and a null or empty grantor
		/// yields no value.
		/// </summary>
		public static PropertyValue<SearchLevels> PermissionAction_Grantor_GranularLoadAllMore8(DataReader<FieldIndexes> reader, LoadContext context, ScriptInfo script)
		{
			if (reader.IsNull(Fields.Permissions.grantor))
				return null;

			var grantorName = reader.GetValue<string>(Fields.Permissions.grantor);
			if (string.IsNullOrEmpty(grantorName))
				return null;

			var levels = new SearchLevels<string>(SearchLevelsCount.Three, new SearchLevel<string>(grantorName, SearchIds.User));
			var link = context.Model.GetSearchLink(levels, true);

			return new PropertyValue<SearchLevels>(link);
		}

		/// <summary>
		/// Reads the same ObjectBodies.ansi_nulls column as
		/// NumberedProcedure_AnsiNulls_AllAllOnly8, but fills the SQL procedure's property.
		/// </summary>
		public static PropertyValue<bool> ProcedureSQL_AnsiNulls(DataReader<FieldIndexes> reader, LoadContext context, ScriptInfo script)
		{
			if (reader.IsNull(Fields.ObjectBodies.ansi_nulls))
				return null;

			return new PropertyValue<bool>(reader.GetValue<bool>(Fields.ObjectBodies.ansi_nulls));
		}

		/// <summary>
		/// The CLR procedure's assembly is resolved from assembly_id by the shared AssemblyId
		/// helper.
		/// </summary>
		public static PropertyValue<SearchLevels> ProcedureCLR_Assembly_FullLoadExceptAzureMore9(DataReader<FieldIndexes> reader, LoadContext context, ScriptInfo script)
		{
			return AssemblyId(reader, context, Fields.CLRProcedures.assembly_id);
		}

		// assembly, assembly_is_user_defined
		public static PropertyValue<SearchLevels> ProcedureCLR_Assembly_GranularLoadExceptAzureMore9(DataReader<FieldIndexes> reader, LoadContext context, ScriptInfo script)
		{
			// The name-based form still passes assembly_id along with the assembly name and the
			// assembly_is_user_defined flag, so AssemblyName receives all three columns of the
			// row.
			return AssemblyName(reader, context, Fields.CLRProcedures.assembly_id, Fields.CLRProcedures.assembly, Fields.CLRProcedures.assembly_is_user_defined);
		}

		/// <summary>
		/// The authorization principal is resolved from auth_principal_id by the shared
		/// AuthPrincipalId helper; no name-based counterpart appears in this part of the class.
		/// </summary>
		public static PropertyValue<SearchLevels> ProcedureCLR_AuthorizationPrincipal_FullLoadExceptAzureMore9(DataReader<FieldIndexes> reader, LoadContext context, ScriptInfo script)
		{
			return AuthPrincipalId(reader, context, Fields.CLRProcedures.auth_principal_id);
		}
	}
}
