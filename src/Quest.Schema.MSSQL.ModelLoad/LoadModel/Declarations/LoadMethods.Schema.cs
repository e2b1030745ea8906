using Quest.Schema.Common.Interfaces;
using Quest.Schema.Common.Interfaces.Model;
using Quest.Schema.Common.Interfaces.ObjectProperties.PropertyValues;
using Quest.Schema.Common.Interfaces.Scripts;
using Quest.Schema.Common.Interfaces.Snapshot.Data;
using Quest.Schema.Common.Interfaces.Tree.Search;
using Quest.Schema.MSSQL.Interfaces;
using Quest.Schema.MSSQL.Snapshot;
#if SCHEMA
using LoadContext = Quest.Schema.Load.LoadContext;
#endif

namespace Quest.Schema.MSSQL.ModelLoad.LoadModel.Declarations
{
	internal abstract partial class LoadMethods
	{

        #region MSSQL Schemas

        /// <summary>
        /// Gets the authorization principal of the specified schema by its identifier.
        /// </summary>
        /// <param name="reader">The reader with data.</param>
        /// <param name="context">The script context.</param>
        /// <param name="script">The script info.</param>
        /// <returns>The authorization principal of the schema.</returns>
        public static PropertyValue<SearchLevels> Schema_AuthorizationPrincipal_FullLoadAllMore9
			(DataReader<FieldIndexes> reader, LoadContext context, ScriptInfo script)
		{
            return AuthPrincipalId(reader, context, Fields.Schemas.auth_principal_id);
		}

        /// <summary>
        /// Gets the authorization principal of the specified schema by its name.
        /// </summary>
        /// <param name="reader">The reader with data.</param>
        /// <param name="context">The script context.</param>
        /// <param name="script">The script info.</param>
        /// <returns>The authorization principal of the schema.</returns>
        public static PropertyValue<SearchLevels> Schema_AuthorizationPrincipal_GranularLoadAllMore9
            (DataReader<FieldIndexes> reader, LoadContext context, ScriptInfo script)
        {
            if (reader.IsNull(Fields.Schemas.auth_principal))
                return null;

            var name = reader.GetValue<string>(Fields.Schemas.auth_principal);
            if (string.IsNullOrEmpty(name))
                return null;
            
			var result = context.Model.GetSearchLink(
                new SearchLevels<string>(4, new SearchLevel<string>(name, DatabasePrincipalLevelIndex)), true);
            return new PropertyValue<SearchLevels>(result);
        }

        /// <summary>
        /// Gets the Define property of the specified schema.
        /// </summary>
        /// <param name="reader">The reader with data.</param>
        /// <param name="context">The script context [not used].</param>
        /// <param name="script">The script info.</param>
        /// <returns>The define property of the schema.</returns>
        public static PropertyValue<int> Schema_Define(DataReader<FieldIndexes> reader, LoadContext context, ScriptInfo script)
        {
			// System schemas get 256, all others 512.
		    bool isSystem = reader.GetValue<bool>(Fields.Schemas.is_system);
            return PropertyValue<int>.GetCached(isSystem ? 256 : 512);
        }
        
        #endregion

    }
}
