/*
 * Static loaders that turn the current row of a snapshot data reader into typed property values
 * for table columns and database principals. Each method reads one or a few fields by their
 * FieldIndexes key and returns null when there is nothing to set. Otherwise it wraps the value in
 * a PropertyValue. References to other objects come in two forms. Full-load variants turn a
 * numeric id into a tree item through the LoadContext and take that item's search link, so they
 * rely on the context resolving the id when the row is read. Granular-load variants build a
 * SearchLevels path from name strings instead.
 */
using System;

using Quest.Schema.Common.Interfaces.ObjectProperties.PropertyValues;
using Quest.Schema.MSSQL.ModelLoad.LoadModel;
using Quest.Schema.MSSQL.Snapshot;

using IC = Quest.Schema.Common.Interfaces;
using IMI = Quest.Schema.MSSQL.Interfaces;
using ISD = Quest.Schema.Common.Interfaces.Snapshot.Data;
using QS = Quest.Schema.MSSQL.Snapshot.Fields;
using IT = Quest.Schema.Common.Interfaces.Tree;
using PT = Quest.Schema.Common.Interfaces.Tree.Search;
using PLM = Quest.Schema.Common.ModelLoad.Load.Declarations.PropertyLoadMethods;

namespace Quest.Schema.MSSQL.ModelLoad.LoadModel.Declarations
{

	internal abstract partial class LoadMethods : PLM.LoadMethods<IC::TwoPartDivisor<IC::IntervalDivisor<Version>, IC::ArrayDivisor<IMI::ServerEngineEditions>>, IMI::PropertyHolderContext, FieldIndexes, LoadContext>
	{
		#region Column Properties
		/// <summary>
		/// Passes the column body field to the shared LoadTrimmedBody helper. Like most loaders
		/// here, it ignores the script argument.
		/// </summary>
		public static PropertyValue<string> Column_Body_AllAllMore9(ISD::DataReader<FieldIndexes> reader, LoadContext context, IC::Scripts.ScriptInfo script)
		{
			return LoadTrimmedBody(reader, context, QS::Columns.body);
		}

		/// <summary>
		/// A SQL NULL collation gives a null result, so the property stays unset rather than
		/// becoming an empty string.
		/// </summary>
		public static PropertyValue<string> Column_Collation(ISD::DataReader<FieldIndexes> reader, LoadContext context, IC::Scripts.ScriptInfo script)
		{
			if (reader.IsNull(QS::Columns.collation))
				return null;
			return new PropertyValue<string>(reader.GetValue<string>(QS::Columns.collation));
		}
		/// <summary>
		/// The full-load default hands only the default_id field to Column.Default_FullLoad, which
		/// does the id lookup.
		/// </summary>
		public static PropertyValue<PT::SearchLevels> Column_Default_FullLoadAllMore8(ISD::DataReader<FieldIndexes> reader, LoadContext context, IC::Scripts.ScriptInfo script)
		{
			return Column.Default_FullLoad(reader, context, script, QS::Columns.default_id);
		}

		/// <summary>
		/// The value is read as object, so it keeps whatever type the reader yields for this field
		/// instead of being forced into one numeric type.
		/// </summary>
		public static PropertyValue<object> Column_Increment(ISD::DataReader<FieldIndexes> reader, LoadContext context, IC::Scripts.ScriptInfo script)
		{
			if (reader.IsNull(QS::Columns.increment))
				return null;
			return new PropertyValue<object>(reader.GetValue<object>(QS::Columns.increment));
		}

		/// <summary>
		/// As in the other flag loaders below, a SQL NULL gives a null PropertyValue, meaning the
		/// property is absent, which is distinct from a stored false.
		/// </summary>
		public static PropertyValue<bool> Column_IsNullable(ISD::DataReader<FieldIndexes> reader, LoadContext context, IC::Scripts.ScriptInfo script)
		{
			if (reader.IsNull(QS::Columns.is_nullable))
				return null;
			return new PropertyValue<bool>(reader.GetValue<bool>(QS::Columns.is_nullable));
		}
		public static PropertyValue<bool> Column_IsPersisted(ISD::DataReader<FieldIndexes> reader, LoadContext context, IC::Scripts.ScriptInfo script)
		{
			if (reader.IsNull(QS::Columns.is_persisted))
				return null;
			return new PropertyValue<bool>(reader.GetValue<bool>(QS::Columns.is_persisted));
		}
		public static PropertyValue<bool> Column_IsReplicated(ISD::DataReader<FieldIndexes> reader, LoadContext context, IC::Scripts.ScriptInfo script)
		{
			if (reader.IsNull(QS::Columns.is_replicated))
				return null;
			return new PropertyValue<bool>(reader.GetValue<bool>(QS::Columns.is_replicated));
		}
		public static PropertyValue<bool> Column_IsRowGUID(ISD::DataReader<FieldIndexes> reader, LoadContext context, IC::Scripts.ScriptInfo script)
		{
			if (reader.IsNull(QS::Columns.is_rowguidcol))
				return null;
			return new PropertyValue<bool>(reader.GetValue<bool>(QS::Columns.is_rowguidcol));
		}
		public static PropertyValue<bool> Column_IsXMLDocument(ISD::DataReader<FieldIndexes> reader, LoadContext context, IC::Scripts.ScriptInfo script)
		{
			if (reader.IsNull(QS::Columns.is_xml_document))
				return null;
			return new PropertyValue<bool>(reader.GetValue<bool>(QS::Columns.is_xml_document));
		}

		/// <summary>
		/// GetValue&lt;byte&gt; needs the field to come back as a byte-compatible value. Scale
		/// below follows the same rule.
		/// </summary>
		public static PropertyValue<byte> Column_Precision(ISD::DataReader<FieldIndexes> reader, LoadContext context, IC::Scripts.ScriptInfo script)
		{
			if (reader.IsNull(QS::Columns.precision))
				return null;
			return new PropertyValue<byte>(reader.GetValue<byte>(QS::Columns.precision));
		}

		/// <summary>
		/// The granular default passes the id, owner and name fields, so the Column helper can
		/// build a name-based link rather than look up an id.
		/// </summary>
		public static PropertyValue<PT::SearchLevels> Column_Default_GranularLoadAllMore8(ISD::DataReader<FieldIndexes> reader, LoadContext context, IC::Scripts.ScriptInfo script)
		{
			return Column.Default_GranularLoad(reader, context, script,
				QS::Columns.default_id, QS::Columns.default_owner, QS::Columns.default_name);
		}
		/// <summary>
		/// Two cases mean no rule is bound: a SQL NULL rule_id and an id of 0. Both return null
		/// before any lookup.
		/// </summary>
		public static PropertyValue<PT::SearchLevels> Column_Rule_FullLoadExceptAzureMore8(ISD::DataReader<FieldIndexes> reader, LoadContext context, IC::Scripts.ScriptInfo script)
		{
			if (reader.IsNull(QS::Columns.rule_id))
				return null;
			int ID = reader.GetValue<int>(QS::Columns.rule_id);
			if (ID == 0)
				return null;
			// The lookup is keyed by the Rule object type. The found item supplies its own search
			// link, so the result points at the loaded rule object.
			IT::ITreeItem<string> linkedItem = context.GetObjectById(IMI::ObjType.Types.Rule, ID);
			return new PropertyValue<PT::SearchLevels>(linkedItem.GetSearchLink());
		}

		public static PropertyValue<PT::SearchLevels> Column_Rule_GranularLoadExceptAzureMore8(ISD::DataReader<FieldIndexes> reader, LoadContext context, IC::Scripts.ScriptInfo script)
		{
			// The rule reference is built from names here. A NULL or empty rule_name means no
			// rule, and the owner is only read once a name exists.
			if (reader.IsNull(QS::Columns.rule_name))
				return null;
			string ruleName = reader.GetValue<string>(QS::Columns.rule_name);
			if (string.IsNullOrEmpty(ruleName))
				return null;
			string ruleOwner = reader.GetValue<string>(QS::Columns.rule_owner);
			// The path has two levels, the owner at the owner level and the rule at the Rule type.
			// The first argument 4 is passed the same way to every SearchLevels built in this
			// file.
			return new PropertyValue<PT::SearchLevels>(new PT::SearchLevels<string>(
				4, new PT::SearchLevel<string>(ruleOwner, IMI::ObjType.Infos.Owner.Index),
					new PT::SearchLevel<string>(ruleName, IMI::ObjType.Types.Rule)));
		}

		public static PropertyValue<byte> Column_Scale(ISD::DataReader<FieldIndexes> reader, LoadContext context, IC::Scripts.ScriptInfo script)
		{
			if (reader.IsNull(QS::Columns.scale))
				return null;
			return new PropertyValue<byte>(reader.GetValue<byte>(QS::Columns.scale));
		}

		/// <summary>
		/// Seed is read as object like Increment, so both identity values keep the reader's own
		/// type.
		/// </summary>
		public static PropertyValue<object> Column_Seed(ISD::DataReader<FieldIndexes> reader, LoadContext context, IC::Scripts.ScriptInfo script)
		{
			if (reader.IsNull(QS::Columns.seed))
				return null;
			return new PropertyValue<object>(reader.GetValue<object>(QS::Columns.seed));
		}

		/// <summary>
		/// The TypeId helper resolves the column's data type from type_id.
		/// </summary>
		public static PropertyValue<PT::SearchLevels> Column_Type_FullLoadAllMore8(ISD::DataReader<FieldIndexes> reader, LoadContext context, IC::Scripts.ScriptInfo script)
		{
			return TypeId(reader, context, QS::Columns.type_id);
		}
		/// <summary>
		/// The TypeName helper resolves the data type from the owner and name fields.
		/// </summary>
		public static PropertyValue<PT::SearchLevels> Column_Type_GranularLoadAllMore8(ISD::DataReader<FieldIndexes> reader, LoadContext context, IC::Scripts.ScriptInfo script)
		{
			return TypeName(reader, context, QS::Columns.type_owner, QS::Columns.type_name);
		}

		/// <summary>
		/// This mirrors the full-load rule lookup. A NULL or zero xml_collection_id means no XML
		/// schema collection, and any other id is looked up under the XMLSchema search id.
		/// </summary>
		public static PropertyValue<PT::SearchLevels> Column_XmlCollection_FullLoadExceptAzureMore9(ISD::DataReader<FieldIndexes> reader, LoadContext context, IC::Scripts.ScriptInfo script)
		{
			if (reader.IsNull(QS::Columns.xml_collection_id))
				return null;
			int ID = reader.GetValue<int>(QS::Columns.xml_collection_id);
			if (ID == 0)
				return null;
			IT::ITreeItem<string> linkedItem = context.GetObjectById(IMI::SearchIds.XMLSchema, ID);
			return new PropertyValue<PT::SearchLevels>(linkedItem.GetSearchLink());
		}

		/// <summary>
		/// This mirrors the granular rule loader, but the name level uses the XMLSchema search id.
		/// For example, owner "dbo" and name "Orders" give the path dbo then Orders.
		/// </summary>
		public static PropertyValue<PT::SearchLevels> Column_XmlCollection_GranularLoadExceptAzureMore9(ISD::DataReader<FieldIndexes> reader, LoadContext context, IC::Scripts.ScriptInfo script)
		{
			if (reader.IsNull(QS::Columns.xml_collection_name))
				return null;
			string xmlCollectionName = reader.GetValue<string>(QS::Columns.xml_collection_name);
			if (string.IsNullOrEmpty(xmlCollectionName))
				return null;
			string xmlCollectionOwner = reader.GetValue<string>(QS::Columns.xml_collection_owner);
			return new PropertyValue<PT::SearchLevels>(new PT::SearchLevels<string>(
				4, new PT::SearchLevel<string>(xmlCollectionOwner, IMI::ObjType.Infos.Owner.Index),
					new PT::SearchLevel<string>(xmlCollectionName, IMI::SearchIds.XMLSchema)));
		}
		#endregion
		#region Database Principal Properties
		/// <summary>
		/// Unlike the column references, there is no zero-id check here. Any non-NULL
		/// asymmetric_key_id goes straight to the lookup at AsymmetricKeyLevelIndex.
		/// </summary>
		public static PropertyValue<PT::SearchLevels> DatabasePrincipal_AsymmetricKey_FullLoadExceptAzureMore9(ISD::DataReader<FieldIndexes> reader, LoadContext context, IC::Scripts.ScriptInfo script)
		{
			if (reader.IsNull(QS::DatabasePrincipals.asymmetric_key_id))
				return null;
			int ID = reader.GetValue<int>(QS::DatabasePrincipals.asymmetric_key_id);
			IT::ITreeItem<string> linkedItem = context.GetObjectById(AsymmetricKeyLevelIndex, ID);
			return new PropertyValue<PT::SearchLevels>(linkedItem.GetSearchLink());
		}

		/// <summary>
		/// The granular principal loaders build a single-level path holding only the name. Instead
		/// of wrapping the raw path as the column loaders do, they pass it through
		/// context.Model.GetSearchLink with true.
		/// </summary>
		public static PropertyValue<PT::SearchLevels> DatabasePrincipal_AsymmetricKey_GranularLoadExceptAzureMore9(ISD::DataReader<FieldIndexes> reader, LoadContext context, IC::Scripts.ScriptInfo script)
		{
			if (reader.IsNull(QS::DatabasePrincipals.asymmetric_key))
				return null;
			string keyName = reader.GetValue<string>(QS::DatabasePrincipals.asymmetric_key);
			if (string.IsNullOrEmpty(keyName))
				return null;
			return new PropertyValue<PT::SearchLevels>(context.Model.GetSearchLink(new PT::SearchLevels<string>(4,
				new PT::SearchLevel<string>(keyName, AsymmetricKeyLevelIndex)), true));
		}

		/// <summary>
		/// The authorization principal is matched by name at DatabasePrincipalLevelIndex. A NULL or
		/// empty name leaves the property unset.
		/// </summary>
		public static PropertyValue<PT::SearchLevels> DatabasePrincipal_AuthorizationPrincipal_GranularLoadAllMore8(ISD::DataReader<FieldIndexes> reader, LoadContext context, IC::Scripts.ScriptInfo script)
		{
			if (reader.IsNull(QS::DatabasePrincipals.auth_principal))
				return null;
			string principal = reader.GetValue<string>(QS::DatabasePrincipals.auth_principal);
			if (string.IsNullOrEmpty(principal))
				return null;
			return new PropertyValue<PT::SearchLevels>(context.Model.GetSearchLink(new PT::SearchLevels<string>(4,
				new PT::SearchLevel<string>(principal, DatabasePrincipalLevelIndex)), true));
		}

		/// <summary>
		/// The same no-zero-check lookup as the asymmetric key, at CertificateLevelIndex.
		/// </summary>
		public static PropertyValue<PT::SearchLevels> DatabasePrincipal_Certificate_FullLoadExceptAzureMore9(ISD::DataReader<FieldIndexes> reader, LoadContext context, IC::Scripts.ScriptInfo script)
		{
			if (reader.IsNull(QS::DatabasePrincipals.certificate_id))
				return null;
			int ID = reader.GetValue<int>(QS::DatabasePrincipals.certificate_id);
			IT::ITreeItem<string> linkedItem = context.GetObjectById(CertificateLevelIndex, ID);
			return new PropertyValue<PT::SearchLevels>(linkedItem.GetSearchLink());
		}

		/// <summary>
		/// Certificate names follow the single-level, model-resolved pattern of the asymmetric key
		/// loader.
		/// </summary>
		public static PropertyValue<PT::SearchLevels> DatabasePrincipal_Certificate_GranularLoadExceptAzureMore9(ISD::DataReader<FieldIndexes> reader, LoadContext context, IC::Scripts.ScriptInfo script)
		{
			if (reader.IsNull(QS::DatabasePrincipals.certificate))
				return null;
			string certificateName = reader.GetValue<string>(QS::DatabasePrincipals.certificate);
			if (string.IsNullOrEmpty(certificateName))
				return null;
			return new PropertyValue<PT::SearchLevels>(context.Model.GetSearchLink(new PT::SearchLevels<string>(4,
				new PT::SearchLevel<string>(certificateName, CertificateLevelIndex)), true));
		}

		/// <summary>
		/// The default schema name is resolved at the schema level. For example, "dbo" becomes a
		/// one-level path that the model turns into a search link.
		/// </summary>
		public static PropertyValue<PT::SearchLevels> DatabasePrincipal_DefaultSchema(ISD::DataReader<FieldIndexes> reader, LoadContext context, IC::Scripts.ScriptInfo script)
		{
			if (reader.IsNull(QS::DatabasePrincipals.default_schema))
				return null;
			string schema = reader.GetValue<string>(QS::DatabasePrincipals.default_schema);
			if (string.IsNullOrEmpty(schema))
				return null;
			return new PropertyValue<PT::SearchLevels>(context.Model.GetSearchLink(new PT::SearchLevels<string>(4,
				new PT::SearchLevel<string>(schema, IMI::ObjType.Infos.Schema.Index)), true));
		}
		/// <summary>
		/// There is no null check, so is_system must be present. A system principal maps to 256 and
		/// any other to 512, for example true gives 256. The value comes from GetCached rather than
		/// the constructor used elsewhere.
		/// </summary>
		public static PropertyValue<int> DatabasePrincipal_Define(ISD::DataReader<FieldIndexes> reader, LoadContext context, IC::Scripts.ScriptInfo script)
		{
			bool isSystem = reader.GetValue<bool>(QS::DatabasePrincipals.is_system);
			int value = (isSystem ? 256 : 512);
			return PropertyValue<int>.GetCached(value);
		}

		/// <summary>
		/// The default language is stored as its raw name string, with no link to another object.
		/// </summary>
		public static PropertyValue<string> DatabasePrincipal_LanguageName(ISD::DataReader<FieldIndexes> reader, LoadContext context, IC::Scripts.ScriptInfo script)
		{
			if (reader.IsNull(QS::DatabasePrincipals.default_language))
				return null;
			return new PropertyValue<string>(reader.GetValue<string>(QS::DatabasePrincipals.default_language));
		}
		#endregion
	}
}
