/*
 * Declares, inside the nested Infos class, one shared ScriptInfo for each snapshot load script,
 * each built from a name string that matches its field name. The fields are static readonly, so
 * each one is created once, when Infos is first touched, and every reader of a field such as
 * Infos.Columns gets the same instance. Callers choose a script by referring to its field rather
 * than by spelling its name, which keeps each name in one place. Nothing here runs a script or
 * says what it returns: these are only the identifiers.
 */
using Quest.Schema.Common.Interfaces.Scripts;

namespace Quest.Schema.MSSQL.Snapshot.Declarations
{
    /// <summary>The catalog load scripts whose result sets make a snapshot.</summary>
    public static class LoadScripts
    {
        /// <summary>
        /// Holds 61 fields in ordinal order, where capital letters sort before lower-case ones. For
        /// example, CLRTypes comes before Checks because 'L' precedes 'h', and DRIDefaults comes
        /// before DatabaseAsymmetricKeys. A new entry keeps that order only if it is placed by the
        /// same ordinal comparison, not by a case-insensitive one.
        /// </summary>
        public static class Infos
        {
            /// <summary>
            /// Each name string repeats its field name exactly. Renaming the field without the
            /// string, or the string without the field, leaves the two different, and nothing in
            /// this class detects it.
            /// </summary>
            public static readonly ScriptInfo Aggregates = new ScriptInfo("Aggregates");
            /// <summary>
            /// The trigger event scripts come as a DDL and DML pair, and so do the CLR and SQL
            /// trigger scripts, so there are four trigger scripts split by both kind and language.
            /// </summary>
            public static readonly ScriptInfo AllDDLTriggersEvents = new ScriptInfo("AllDDLTriggersEvents");
            public static readonly ScriptInfo AllDMLTriggersEvents = new ScriptInfo("AllDMLTriggersEvents");
            public static readonly ScriptInfo Assemblies = new ScriptInfo("Assemblies");
            public static readonly ScriptInfo AssemblyDependencies = new ScriptInfo("AssemblyDependencies");
            public static readonly ScriptInfo AssemblyFiles = new ScriptInfo("AssemblyFiles");
            /// <summary>
            /// The CLR-backed triggers, functions, procedures and types have their own scripts,
            /// separate from the SQL entries further down, so each family of objects is loaded by a
            /// different script.
            /// </summary>
            public static readonly ScriptInfo CLRDDLTriggers = new ScriptInfo("CLRDDLTriggers");
            public static readonly ScriptInfo CLRDMLTriggers = new ScriptInfo("CLRDMLTriggers");
            public static readonly ScriptInfo CLRFunctions = new ScriptInfo("CLRFunctions");
            public static readonly ScriptInfo CLRProcedures = new ScriptInfo("CLRProcedures");
            public static readonly ScriptInfo CLRTypes = new ScriptInfo("CLRTypes");
            public static readonly ScriptInfo Checks = new ScriptInfo("Checks");
            public static readonly ScriptInfo Columns = new ScriptInfo("Columns");
            public static readonly ScriptInfo DRIDefaults = new ScriptInfo("DRIDefaults");
            public static readonly ScriptInfo DatabaseAsymmetricKeys = new ScriptInfo("DatabaseAsymmetricKeys");
            public static readonly ScriptInfo DatabaseCertificates = new ScriptInfo("DatabaseCertificates");
            public static readonly ScriptInfo DatabasePrincipals = new ScriptInfo("DatabasePrincipals");
            /// <summary>
            /// DatabasePrincipalsAliases is a separate script from DatabasePrincipals. In the same
            /// way, ForeignKeysColumns, FullTextIndexColumns, IndexedColumns and StatisticColumns
            /// stand apart from the scripts of their parent objects.
            /// </summary>
            public static readonly ScriptInfo DatabasePrincipalsAliases = new ScriptInfo("DatabasePrincipalsAliases");
            public static readonly ScriptInfo ExtendedProperties = new ScriptInfo("ExtendedProperties");
            public static readonly ScriptInfo FederatedColumns = new ScriptInfo("FederatedColumns");
            public static readonly ScriptInfo FederationDistributionMembers = new ScriptInfo("FederationDistributionMembers");
            public static readonly ScriptInfo FederationDistributions = new ScriptInfo("FederationDistributions");
            public static readonly ScriptInfo Federations = new ScriptInfo("Federations");
            public static readonly ScriptInfo Filegroups = new ScriptInfo("Filegroups");
            public static readonly ScriptInfo ForeignKeys = new ScriptInfo("ForeignKeys");
            public static readonly ScriptInfo ForeignKeysColumns = new ScriptInfo("ForeignKeysColumns");
            public static readonly ScriptInfo FullTextCatalogs = new ScriptInfo("FullTextCatalogs");
            public static readonly ScriptInfo FullTextIndexColumns = new ScriptInfo("FullTextIndexColumns");
            public static readonly ScriptInfo FullTextIndexes = new ScriptInfo("FullTextIndexes");
            public static readonly ScriptInfo FullTextStopLists = new ScriptInfo("FullTextStopLists");
            public static readonly ScriptInfo FullTextStopWords = new ScriptInfo("FullTextStopWords");
            public static readonly ScriptInfo IndexedColumns = new ScriptInfo("IndexedColumns");
            /// <summary>
            /// IndexesScript is the only name with a Script suffix, and its string carries that
            /// suffix too, so it is not the bare word Indexes.
            /// </summary>
            public static readonly ScriptInfo IndexesScript = new ScriptInfo("IndexesScript");
            public static readonly ScriptInfo Keys = new ScriptInfo("Keys");
            public static readonly ScriptInfo ObjectBodies = new ScriptInfo("ObjectBodies");
            public static readonly ScriptInfo Parameters = new ScriptInfo("Parameters");
            public static readonly ScriptInfo PartitionFunctions = new ScriptInfo("PartitionFunctions");
            public static readonly ScriptInfo PartitionParameters = new ScriptInfo("PartitionParameters");
            public static readonly ScriptInfo PartitionRanges = new ScriptInfo("PartitionRanges");
            public static readonly ScriptInfo PartitionSchemes = new ScriptInfo("PartitionSchemes");
            public static readonly ScriptInfo PartitionSchemesFileGroups = new ScriptInfo("PartitionSchemesFileGroups");
            public static readonly ScriptInfo Partitions = new ScriptInfo("Partitions");
            public static readonly ScriptInfo Permissions = new ScriptInfo("Permissions");
            public static readonly ScriptInfo RoleMembers = new ScriptInfo("RoleMembers");
            public static readonly ScriptInfo RulesAndDefaults = new ScriptInfo("RulesAndDefaults");
            public static readonly ScriptInfo SQLDDLTriggers = new ScriptInfo("SQLDDLTriggers");
            public static readonly ScriptInfo SQLDMLTriggers = new ScriptInfo("SQLDMLTriggers");
            public static readonly ScriptInfo SQLFunctions = new ScriptInfo("SQLFunctions");
            /// <summary>
            /// SQLNumberedProcedures has no CLR counterpart in this list, unlike the other SQL
            /// procedure, function, trigger and type entries.
            /// </summary>
            public static readonly ScriptInfo SQLNumberedProcedures = new ScriptInfo("SQLNumberedProcedures");
            public static readonly ScriptInfo SQLProcedures = new ScriptInfo("SQLProcedures");
            public static readonly ScriptInfo SQLTypes = new ScriptInfo("SQLTypes");
            public static readonly ScriptInfo Schemas = new ScriptInfo("Schemas");
            public static readonly ScriptInfo Sequences = new ScriptInfo("Sequences");
            public static readonly ScriptInfo ServerPrincipals = new ScriptInfo("ServerPrincipals");
            public static readonly ScriptInfo SpatialIndexTessellations = new ScriptInfo("SpatialIndexTessellations");
            public static readonly ScriptInfo StatisticColumns = new ScriptInfo("StatisticColumns");
            public static readonly ScriptInfo Statistics = new ScriptInfo("Statistics");
            public static readonly ScriptInfo Synonyms = new ScriptInfo("Synonyms");
            public static readonly ScriptInfo Tables = new ScriptInfo("Tables");
            public static readonly ScriptInfo Views = new ScriptInfo("Views");
            public static readonly ScriptInfo XmlSchemaCollections = new ScriptInfo("XmlSchemaCollections");
        }
    }
}
