using System.Linq;
using Quest.Schema.Common.Interfaces;
using Quest.Schema.Common.Interfaces.Model;
using Quest.Schema.Common.Interfaces.ObjectProperties.PropertyValues;
using Quest.Schema.Common.Interfaces.Scripts;
using Quest.Schema.Common.Interfaces.Snapshot.Data;
using Quest.Schema.Common.Interfaces.Snapshot.Data.Structure;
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

        #region MSSQL Sequences

        /// <summary>
        /// Gets the authorization principal of the specified sequence by its identifier.
        /// </summary>
        /// <param name="reader">The reader with data.</param>
        /// <param name="context">The script context.</param>
        /// <param name="script">The script info.</param>
        /// <returns>The authorization principal of the sequence.</returns>
        public static PropertyValue<SearchLevels> Sequence_AuthorizationPrincipal_FullLoadAllMore11
            (DataReader<FieldIndexes> reader, LoadContext context, ScriptInfo script)
        {
            return AuthPrincipalId(reader, context, Fields.Sequences.auth_principal_id);
        }

        /// <summary>
        /// Gets the authorization principal of the specified sequence by its name.
        /// </summary>
        /// <param name="reader">The reader with data.</param>
        /// <param name="context">The script context.</param>
        /// <param name="script">The script info.</param>
        /// <returns>The authorization principal of the sequence.</returns>
        public static PropertyValue<SearchLevels> Sequence_AuthorizationPrincipal_GranularLoadAllMore11
            (DataReader<FieldIndexes> reader, LoadContext context, ScriptInfo script)
        {
            if (reader.IsNull(Fields.Sequences.auth_principal))
                return null;

            var name = reader.GetValue<string>(Fields.Sequences.auth_principal);
            if (string.IsNullOrEmpty(name))
                return null;

            var result = context.Model.GetSearchLink(
                new SearchLevels<string>(4, new SearchLevel<string>(name, DatabasePrincipalLevelIndex)), true);
            return new PropertyValue<SearchLevels>(result);
        }


		/// <summary>
		/// The sequence cache.
		/// </summary>
		/// <param name="reader">The data reader.</param>
		/// <param name="context">The script context [not used].</param>
		/// <param name="script">The script info.</param>
		/// <returns>The cache (or null when not applicable).</returns>
        public static PropertyValue<bool> Sequence_Cache(DataReader<FieldIndexes> reader, LoadContext context, ScriptInfo script)
        {
			if (reader.IsNull(Fields.Sequences.is_cached))
				return null;

		    var isCached = reader.GetValue<bool>(Fields.Sequences.is_cached);
			return new PropertyValue<bool>(isCached);
        }

		/// <summary>
		/// Gets the cache size of the sequence.
		/// </summary>
		/// <param name="reader">The data reader.</param>
		/// <param name="context">The script context [not used].</param>
		/// <param name="script">The script info.</param>
		/// <returns>The cache size value (or null when not applicable).</returns>
        public static PropertyValue<int> Sequence_CacheSize(DataReader<FieldIndexes> reader, LoadContext context, ScriptInfo script)
        {
			if (reader.IsNull(Fields.Sequences.cache_size))
				return null;

		    var cacheSize = reader.GetValue<int>(Fields.Sequences.cache_size);
			return new PropertyValue<int>(cacheSize);
		}

		/// <summary>
		/// Gets the current value of the sequence, taken from its start value.
		/// </summary>
		/// <param name="reader">The data reader.</param>
		/// <param name="context">The script context [not used].</param>
		/// <param name="script">The script info.</param>
		/// <returns>The current value (or null when not applicable).</returns>
        public static PropertyValue<object> Sequence_CurrentValue(DataReader<FieldIndexes> reader, LoadContext context, ScriptInfo script)
        {
			if (reader.IsNull(Fields.Sequences.start_value))
				return null;

			return new PropertyValue<object>(reader.GetValue<object>(Fields.Sequences.start_value));
		}

        /// <summary>
        /// Gets the boolean value indicating if the sequence restarts with the min value.
        /// </summary>
        /// <param name="reader">The reader with data.</param>
        /// <param name="context">The script context [not used].</param>
        /// <param name="script">The script info.</param>
        /// <returns>The boolean value indicating if the sequence restarts.</returns>
        public static PropertyValue<bool> Sequence_Cycle(DataReader<FieldIndexes> reader, LoadContext context, ScriptInfo script)
        {
			if (reader.IsNull(Fields.Sequences.is_cycling))
				return null;

		    var isCycling = reader.GetValue<bool>(Fields.Sequences.is_cycling);
			return new PropertyValue<bool>(isCycling);
	    }

		/// <summary>
		/// Gets the precision of the sequence.
		/// </summary>
		/// <param name="reader">The data reader.</param>
		/// <param name="context">The script context [not used].</param>
		/// <param name="script">The script info.</param>
		/// <returns>The precision.</returns>
		public static PropertyValue<byte> Sequence_Precision(DataReader<FieldIndexes> reader, LoadContext context, ScriptInfo script)
        {
			if (reader.IsNull(Fields.Sequences.precision))
				return null;

		    var result = reader.GetValue<byte>(Fields.Sequences.precision);
			return new PropertyValue<byte>(result);
		}

        #endregion
    }
}
