using System;
using Quest.Schema.Common.Interfaces;
using Quest.Schema.Common.Interfaces.Model;
using Quest.Schema.Common.Interfaces.ObjectProperties.PropertyValues;
using Quest.Schema.Common.Interfaces.Scripts;
using Quest.Schema.Common.Interfaces.Snapshot.Data;
using Quest.Schema.Common.Interfaces.Tree;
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

        #region MSSQL Role Members

        /// <summary>
        /// Gets referenced user/role.
        /// </summary>
        /// <param name="reader">The reader with data.</param>
        /// <param name="context">The script context.</param>
        /// <param name="script">The script info.</param>
        public static PropertyValue<SearchLevels> RoleMember_ReferencedPrincipal_FullLoadAllMore8(DataReader<FieldIndexes> reader,
                                                             LoadContext context, ScriptInfo script)
        {
            if (reader.IsNull(Fields.RoleMembers.id))
                return null;

			var id = reader.GetValue<int>(Fields.RoleMembers.id);

			var result = context.GetObjectById(DatabasePrincipalLevelIndex, id);
			return new PropertyValue<SearchLevels>(result.GetSearchLink());
        }

        /// <summary>
        /// Gets referenced user/role.
        /// </summary>
        /// <param name="reader">The reader with data.</param>
        /// <param name="context">The script context.</param>
        /// <param name="script">The script info.</param>
        public static PropertyValue<SearchLevels> RoleMember_ReferencedPrincipal_GranularLoadAllMore8(DataReader<FieldIndexes> reader,
                                                             LoadContext context, ScriptInfo script)
		{
			if (reader.IsNull(Fields.RoleMembers.name))
				return null;

			var name = reader.GetValue<string>(Fields.RoleMembers.name);
			if (String.IsNullOrEmpty(name))
				return null;

			var result = ((ILoadModel<PropertyHolderContext>) context.Model).GetSearchLink(
				new SearchLevels<string>(4, new SearchLevel<string>(name, DatabasePrincipalLevelIndex)), true);
			return new PropertyValue<SearchLevels>(result);
		}

		#endregion

	}
}
