using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Quest.Schema.Common.Interfaces.Model;
using Quest.Schema.Common.Interfaces.ObjectProperties.PropertyValues;
using Quest.Schema.Common.Interfaces.Tree.Search;
using Quest.Schema.MSSQL.Interfaces.Enums;
using Quest.Schema.MSSQL.Interfaces.Utils.Languages;

namespace Quest.Schema.MSSQL.Interfaces
{
    /// <summary>A column of an index (or the partition column) and its sort direction.</summary>
    public sealed class IndexColumn
    {
        public SearchLevels Column { get; set; }

        public SortDirectionTypes SortDirection { get; set; }

        public override string ToString()
        {
            // Only Desc adds a suffix; every other direction prints the column's text alone.
            return Column + (SortDirection == SortDirectionTypes.Desc ? " DESC" : "");
        }
    }

    /// <summary>An event of a trigger and the trigger's order for it.</summary>
    public sealed class TriggerEvent
    {
        public EventTypes Type { get; set; }

        public TriggerEventOrder Order { get; set; }

        public override string ToString()
        {
            // With no order the text is the event type alone; otherwise the order follows it in
            // parentheses.
            return Order == TriggerEventOrder.None ? Type.ToString() : Type + " (" + Order + ")";
        }
    }

    /// <summary>A partition of an index.</summary>
    public sealed class Partition
    {
        public DataCompressions Compression { get; set; }

        public override string ToString()
        {
            return Compression.ToString();
        }
    }

    /// <summary>The name comparers of collections of children whose names are not compared as the database's are.</summary>
    public static class CustomCollectionComparers
    {
        /// <summary>Stop words: the same word in another case is another stop word.</summary>
        public static readonly StringComparer FullTextStopLanguageChildrenStringComparer = StringComparer.InvariantCulture;
    }

    /// <summary>Ways to find the objects that model objects refer to.</summary>
    public static class FindStrategies
    {
        public static class Key
        {
            /// <summary>The index a primary or unique key is bound to (a sibling of the key), or null.</summary>
            public static ILoadModelObject ReferencedIndex(ILoadModelObject key)
            {
                var link = key.Properties.GetProperty(ObjProperty.Infos.ReferencedIndex);
                // A missing property and a property with no value both mean the key is bound to no
                // index.
                if (link == null || link.Value == null)
                    return null;
                // Only Index children of the key's parent are searched, matched by search levels.
                // No match gives null, and of several equal matches the first is taken.
                return key.Parent.GetChildren(new[] { ObjType.Infos.Index.Index })
                    .FirstOrDefault(index => index.GetSearchLevels().Equals(link.Value));
            }
        }
    }
}

namespace Quest.Schema.MSSQL.Interfaces.ObjectProperties
{
    public static class PropertyConstants
    {
        /// <summary>The tree name of an assembly's own file (file id 1, the DLL).</summary>
        public const string AssemblyFileDLL_TreeName = "(assembly DLL)";
    }

    /// <summary>The values properties take when the snapshot gives none.</summary>
    public static class PropertyDefaults
    {
        /// <summary>The body of an encrypted module: there is no text.</summary>
        public static readonly PropertyValue<string> EncryptedBody = new PropertyValue<string>(null);

        /// <summary>The path of a SQL Server 2000 full-text catalog created in the default folder.</summary>
        public static readonly PropertyValue<string> DefaultFullTextCatalogPath = new PropertyValue<string>(string.Empty);

        /// <summary>The stoplist of a full-text index that uses none (STOPLIST OFF).</summary>
        public static readonly PropertyValue<SearchLevels> FullTextStopList_OFF =
            new PropertyValue<SearchLevels>(new SearchLevels<string>(ObjType.SystemObjects.System, new SearchLevel<string>("OFF", ObjType.Infos.FullTextStopList.Index)));
    }
}

namespace Quest.Schema.MSSQL.Interfaces.Utils
{
    public static class Converters
    {
        /// <summary>The name of a stop list language item: the language's culture name (Neutral for 0).</summary>
        public static string GetFullTextStopLanguageName(LanguageLCID language)
        {
            // Neutral is named before the culture lookup, so it never reaches GetCultureInfo.
            if (language == LanguageLCID.Neutral)
                return "Neutral";
            try
            {
                // The name is the culture's English name; for example, LCID 1033 gives "English
                // (United States)".
                return CultureInfo.GetCultureInfo((int)language).EnglishName;
            }
            catch (CultureNotFoundException)
            {
                // An LCID the runtime does not know yields its decimal number. The same language
                // may therefore be named differently on machines with different culture data.
                return ((int)language).ToString(CultureInfo.InvariantCulture);
            }
        }

        /// <summary>The name of a database permission from its sys.database_permissions.type code.</summary>
        public static string GetDatabasePermissionNameFromServerValue(string value)
        {
            // The name is the PermissionTypes member name. A null or unknown code throws
            // ArgumentException, as in GetPermission.
            return DatabasePermissionFromServerValue.GetPermission(value).ToString();
        }

        public static class DatabasePermissionFromServerValue
        {
            /// <summary>
            /// Codes are matched ignoring case, so "al" and "AL" give the same permission.
            /// </summary>
            private static readonly Dictionary<string, PermissionTypes> ms_codes = new Dictionary<string, PermissionTypes>(StringComparer.OrdinalIgnoreCase)
            {
                { "AL", PermissionTypes.Alter }, { "ALAR", PermissionTypes.AlterAnyApplicationRole }, { "ALAS", PermissionTypes.AlterAnyAssembly },
                { "ALAK", PermissionTypes.AlterAnyAsymmetricKey }, { "ALCF", PermissionTypes.AlterAnyCertificate }, { "ALTG", PermissionTypes.AlterAnyDatabaseDdlTrigger },
                { "ALDS", PermissionTypes.AlterAnyDataspace }, { "ALFT", PermissionTypes.AlterAnyFulltextCatalog }, { "ALRL", PermissionTypes.AlterAnyRole },
                { "ALSM", PermissionTypes.AlterAnySchema }, { "ALUS", PermissionTypes.AlterAnyUser }, { "AUTH", PermissionTypes.Authenticate },
                { "BADB", PermissionTypes.Backupdatabase }, { "BALO", PermissionTypes.BackupLog }, { "CP", PermissionTypes.Checkpoint },
                { "CO", PermissionTypes.Connect }, { "CL", PermissionTypes.Control }, { "CRAG", PermissionTypes.CreateAggregate },
                { "CRAS", PermissionTypes.CreateAssembly }, { "CRAK", PermissionTypes.CreateAsymmetricKey }, { "CRCF", PermissionTypes.CreateCertificate },
                { "CRDB", PermissionTypes.CreateDatabase }, { "CRDF", PermissionTypes.CreateDefault }, { "CRFT", PermissionTypes.CreateFulltextCatalog },
                { "CRFN", PermissionTypes.CreateFunction }, { "CRPR", PermissionTypes.CreateProcedure }, { "CRRL", PermissionTypes.CreateRole },
                { "CRRU", PermissionTypes.CreateRule }, { "CRSM", PermissionTypes.CreateSchema }, { "CRSO", PermissionTypes.CreateSequence },
                { "CRSN", PermissionTypes.CreateSynonym }, { "CRTB", PermissionTypes.CreateTable }, { "CRTY", PermissionTypes.CreateType },
                { "CRVW", PermissionTypes.CreateView }, { "CRXS", PermissionTypes.CreateXmlSchemaCollection }, { "DL", PermissionTypes.Delete },
                { "EX", PermissionTypes.Execute }, { "IN", PermissionTypes.Insert }, { "RF", PermissionTypes.References }, { "SL", PermissionTypes.Select },
                { "SPLN", PermissionTypes.Showplan }, { "TO", PermissionTypes.TakeOwnership }, { "UP", PermissionTypes.Update },
                { "VWCT", PermissionTypes.ViewChangeTracking }, { "VW", PermissionTypes.ViewDefinition }, { "VWDS", PermissionTypes.ViewDatabaseState },
                { "ALDA", PermissionTypes.AlterAnyDatabaseAudit }, { "ALED", PermissionTypes.AlterAnyDatabaseEventNotification }, { "ALMT", PermissionTypes.AlterAnyMessageType },
                { "ALRT", PermissionTypes.AlterAnyRoute }, { "ALSB", PermissionTypes.AlterAnyRemoteServiceBinding }, { "ALSC", PermissionTypes.AlterAnyContract },
                { "ALSK", PermissionTypes.AlterAnySymmetricKey }, { "ALSV", PermissionTypes.AlterAnyService }, { "CORP", PermissionTypes.ConnectReplication },
                { "CRED", PermissionTypes.CreateDatabaseDdlEventNotification }, { "CRMT", PermissionTypes.CreateMessageType }, { "CRQU", PermissionTypes.CreateQueue },
                { "CRRT", PermissionTypes.CreateRoute }, { "CRSB", PermissionTypes.CreateRemoteServiceBinding }, { "CRSC", PermissionTypes.CreateContract },
                { "CRSK", PermissionTypes.CreateSymmetricKey }, { "CRSV", PermissionTypes.CreateService }, { "IM", PermissionTypes.Impersonate },
                { "RC", PermissionTypes.Receive }, { "SN", PermissionTypes.Send }, { "SUQN", PermissionTypes.SubscribeQueryNotifications }
            };

            /// <summary>
            /// Throws for the same inputs as GetPermission; a known code yields the cached value
            /// for its permission.
            /// </summary>
            public static PropertyValue<PermissionTypes> GetValue(string value)
            {
                return PropertyValue<PermissionTypes>.GetCached(GetPermission(value));
            }

            internal static PermissionTypes GetPermission(string value)
            {
                PermissionTypes permission;
                // The code is trimmed only for the lookup, so a code padded with spaces still
                // matches. Null and unknown codes throw, and the message carries the untrimmed
                // value.
                if (value == null || !ms_codes.TryGetValue(value.Trim(), out permission))
                    throw new ArgumentException(string.Format("Unknown database permission '{0}'", value));
                return permission;
            }
        }
    }
}
