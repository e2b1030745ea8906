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

        #region MSSQL Rules

        /// <summary>
        /// Gets the quoted identifier setting of the specified rule.
        /// </summary>
        /// <param name="reader">The data reader.</param>
        /// <param name="context">The script context [not used].</param>
        /// <param name="script">The script info.</param>
        /// <returns>The quote status of the rule (or null if not available).</returns>
		public static PropertyValue<bool> Rule_QuotedIdentifier(DataReader<FieldIndexes> reader,
                                                                LoadContext context, ScriptInfo script)
		{
            if (reader.IsNull(Fields.ObjectBodies.quoted_identifier))
                return null;

            return new PropertyValue<bool>(reader.GetValue<bool>(Fields.ObjectBodies.quoted_identifier));
		}


		/// <summary>
       /// Gets the ANSI_NULLS setting of the specified rule.
       /// </summary>
       /// <param name="reader">The data reader.</param>
       /// <param name="context">The script context [not used].</param>
       /// <param name="script">The script info.</param>
       /// <returns>The ANSI_NULLS setting of the rule (or null if not available).</returns>
		public static PropertyValue<bool> Rule_AnsiNulls(DataReader<FieldIndexes> reader,
															LoadContext context, ScriptInfo script)
		{
			if (reader.IsNull(Fields.ObjectBodies.ansi_nulls))
				return null;

			return new PropertyValue<bool>(reader.GetValue<bool>(Fields.ObjectBodies.ansi_nulls));
		}


        /// <summary>
        /// Gets the body of the specified data.
        /// </summary>
        /// <param name="reader">The reader with data.</param>
        /// <param name="context">The script context.</param>
        /// <param name="script">The script info.</param>
        /// <returns>The body of the rule.</returns>
        public static PropertyValue<string> Rule_Body(DataReader<FieldIndexes> reader,
                                                             LoadContext context, ScriptInfo script)
        {
            return LoadTrimmedBody(reader, context, Fields.ObjectBodies.body);
        }

        #endregion

    }
}
