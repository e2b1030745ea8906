/*
 * Turns full-text index snapshot columns into property values. There are two ways to resolve the
 * stoplist: by object id through the load context, or by name through a search link built on the
 * model. There is also a mapping from one-letter change-tracking codes to enum members. A null
 * stoplist column gives the shared OFF default in both cases.
 */
using Quest.Schema.Common.Interfaces.ObjectProperties.PropertyValues;
using Quest.Schema.Common.Interfaces.Scripts;
using Quest.Schema.Common.Interfaces.Snapshot.Data;
using Quest.Schema.Common.Interfaces.Tree.Search;
using Quest.Schema.MSSQL.Interfaces;
using Quest.Schema.MSSQL.Interfaces.Enums;
using Quest.Schema.MSSQL.Interfaces.ObjectProperties;
using Quest.Schema.MSSQL.Snapshot;
using static Quest.Schema.MSSQL.Snapshot.Fields.FullTextIndexes;

namespace Quest.Schema.MSSQL.ModelLoad.LoadModel.Declarations
{
    internal abstract partial class LoadMethods
    {
        public static partial class FullTextIndex
        {
            public static PropertyValue<SearchLevels> FullTextStopList_Full(DataReader<FieldIndexes> reader, LoadContext context, ScriptInfo objectContext)
            {
                // The null check has to come before `GetValue`, because a missing stoplist is a
                // valid state and resolves to the OFF default instead of an object lookup.
                if (reader.IsNull(stoplist_id))
                {
                    return PropertyDefaults.FullTextStopList_OFF;
                }
                var objectId = reader.GetValue<int>(stoplist_id);
                // Resolves the stoplist among objects already loaded into the context, keyed by
                // its type and id, and stores a search link to it rather than the object itself.
                var value = context.GetObjectById(ObjectTypes.FullTextStopList, objectId).GetSearchLink();
                return new PropertyValue<SearchLevels>(value);
            }

            public static PropertyValue<SearchLevels> FullTextStopList_Granular(DataReader<FieldIndexes> reader, LoadContext context, ScriptInfo objectContext)
            {
                if (reader.IsNull(stoplist_name))
                {
                    return PropertyDefaults.FullTextStopList_OFF;
                }
                var stoplistName = reader.GetValue<string>(stoplist_name);
                // The type id is the stoplist object type ORed with 256 when the name is exactly
                // "SYSTEM" (case-sensitive), and with 512 for any other name. Lowercase "system"
                // therefore takes the 512 branch.
                var typeId = ObjectTypes.FullTextStopList
                    | (string.Equals(stoplistName, "SYSTEM", System.StringComparison.Ordinal)
                        ? 256
                        : 512);
                var levels = new SearchLevels<string>(4, new[] { new SearchLevel<string>(stoplistName, typeId) });
                // Builds the link from the name alone through the model, so it needs no id lookup
                // in the context.
                var value = context.Model.GetSearchLink(levels, true);
                return new PropertyValue<SearchLevels>(value);
            }

            public static PropertyValue<ChangeTrackingTypes> ChangeTracking(DataReader<FieldIndexes> reader, LoadContext context, ScriptInfo propertycontext)
            {
                // Only the exact codes "M", "A" and "O" are accepted; any other value, including
                // null, throws. Each accepted code returns a cached instance shared between
                // callers.
                var value = reader.GetValue<string>(change_tracking);
                switch (value)
                {
                    case "M":
                        return PropertyValue<ChangeTrackingTypes>.GetCached(ChangeTrackingTypes.Manual);
                    case "A":
                        return PropertyValue<ChangeTrackingTypes>.GetCached(ChangeTrackingTypes.Automatic);
                    case "O":
                        return PropertyValue<ChangeTrackingTypes>.GetCached(ChangeTrackingTypes.Off);
                    default:
                        throw new System.ApplicationException("Not supported trigger event sub type detected");
                }
            }
        }
    }
}
