/*
 * Builds the load plan for MSSQL snapshots by filling one ScriptLoaderSetGenerator from two entry
 * points. FillScriptLoadersContent says, for each script and condition, how rows become model
 * objects: an object loader factory, a main type, a searcher that finds the parent or owner, and
 * optional name loader, id loader and extension bits. LoadScriptsDeclarations.FillScripts
 * registers the scripts themselves, each with its own condition, in load order. Conditions are
 * chained from an ILoadDivisorConditions as load kind (FullLoad, GranularLoad or All), then
 * edition group, then version selector. AddOwned, Name and Id are helpers that build the repeated
 * parts of a registration.
 */
using System;
using Quest.Schema.Common.Interfaces;
using Quest.Schema.Common.Interfaces.Snapshot;
using Quest.Schema.Common.Interfaces.Declarations;
using Quest.Schema.Common.Interfaces.Scripts;
using Quest.Schema.Common.Interfaces.Snapshot.Data.Structure;
using Quest.Schema.Common.Interfaces.Types;
using Quest.Schema.Common.Snapshot.Structure;
using Quest.Schema.Common.ModelLoad.Declarations.IdLoaders;
using Quest.Schema.Common.ModelLoad.Declarations.NameLoaders;
using Quest.Schema.Common.ModelLoad.Declarations.ObjectLoaders;
using Quest.Schema.Common.ModelLoad.Declarations.ScriptLoaders;
using Quest.Schema.MSSQL.Interfaces;
using Quest.Schema.MSSQL.Interfaces.Divisors;
using Quest.Schema.MSSQL.ModelLoad.LoadModel.Declarations.Process.IdLoaders;
using Quest.Schema.MSSQL.ModelLoad.LoadModel.Declarations.Process.NameLoaders;
using Quest.Schema.MSSQL.ModelLoad.LoadModel.Declarations.Process.ObjectLoaders;
using Quest.Schema.MSSQL.ModelLoad.LoadModel.Declarations.Process.ParentSearchers;
using Quest.Schema.MSSQL.Snapshot;
using Scripts = Quest.Schema.MSSQL.Snapshot.Declarations.LoadScripts.Infos;
using LoadConditions = Quest.Schema.Common.Interfaces.TwoPartDivisor<Quest.Schema.Common.Interfaces.IntervalDivisor<System.Version>, Quest.Schema.Common.Interfaces.TwoPartDivisor<Quest.Schema.Common.Interfaces.ArrayDivisor<Quest.Schema.MSSQL.Interfaces.ServerEngineEditions>, Quest.Schema.Common.Interfaces.ArrayDivisor<Quest.Schema.Common.Interfaces.Snapshot.SnapshotLoadTypes>>>;
using ModelConditions = Quest.Schema.Common.Interfaces.TwoPartDivisor<Quest.Schema.Common.Interfaces.IntervalDivisor<System.Version>, Quest.Schema.Common.Interfaces.ArrayDivisor<Quest.Schema.MSSQL.Interfaces.ServerEngineEditions>>;
using CommonLoader = Quest.Schema.Common.ModelLoad.Declarations.ObjectLoaders.CommonObjectLoader<Quest.Schema.Common.Interfaces.TwoPartDivisor<Quest.Schema.Common.Interfaces.IntervalDivisor<System.Version>, Quest.Schema.Common.Interfaces.TwoPartDivisor<Quest.Schema.Common.Interfaces.ArrayDivisor<Quest.Schema.MSSQL.Interfaces.ServerEngineEditions>, Quest.Schema.Common.Interfaces.ArrayDivisor<Quest.Schema.Common.Interfaces.Snapshot.SnapshotLoadTypes>>>, Quest.Schema.Common.Interfaces.TwoPartDivisor<Quest.Schema.Common.Interfaces.IntervalDivisor<System.Version>, Quest.Schema.Common.Interfaces.ArrayDivisor<Quest.Schema.MSSQL.Interfaces.ServerEngineEditions>>, Quest.Schema.MSSQL.Interfaces.PropertyHolderContext, Quest.Schema.MSSQL.Snapshot.FieldIndexes, Quest.Schema.MSSQL.ModelLoad.LoadModel.LoadContext>;
using PropertiesLoader = Quest.Schema.Common.ModelLoad.Declarations.ObjectLoaders.ObjectPropertiesLoader<Quest.Schema.Common.Interfaces.TwoPartDivisor<Quest.Schema.Common.Interfaces.IntervalDivisor<System.Version>, Quest.Schema.Common.Interfaces.TwoPartDivisor<Quest.Schema.Common.Interfaces.ArrayDivisor<Quest.Schema.MSSQL.Interfaces.ServerEngineEditions>, Quest.Schema.Common.Interfaces.ArrayDivisor<Quest.Schema.Common.Interfaces.Snapshot.SnapshotLoadTypes>>>, Quest.Schema.Common.Interfaces.TwoPartDivisor<Quest.Schema.Common.Interfaces.IntervalDivisor<System.Version>, Quest.Schema.Common.Interfaces.ArrayDivisor<Quest.Schema.MSSQL.Interfaces.ServerEngineEditions>>, Quest.Schema.MSSQL.Interfaces.PropertyHolderContext, Quest.Schema.MSSQL.Snapshot.FieldIndexes, Quest.Schema.MSSQL.ModelLoad.LoadModel.LoadContext>;
using LoaderWithExtension = Quest.Schema.Common.ModelLoad.Declarations.ObjectLoaders.CommonObjectLoaderWithExtension<Quest.Schema.Common.Interfaces.TwoPartDivisor<Quest.Schema.Common.Interfaces.IntervalDivisor<System.Version>, Quest.Schema.Common.Interfaces.TwoPartDivisor<Quest.Schema.Common.Interfaces.ArrayDivisor<Quest.Schema.MSSQL.Interfaces.ServerEngineEditions>, Quest.Schema.Common.Interfaces.ArrayDivisor<Quest.Schema.Common.Interfaces.Snapshot.SnapshotLoadTypes>>>, Quest.Schema.Common.Interfaces.TwoPartDivisor<Quest.Schema.Common.Interfaces.IntervalDivisor<System.Version>, Quest.Schema.Common.Interfaces.ArrayDivisor<Quest.Schema.MSSQL.Interfaces.ServerEngineEditions>>, Quest.Schema.MSSQL.Interfaces.PropertyHolderContext, Quest.Schema.MSSQL.Snapshot.FieldIndexes, Quest.Schema.MSSQL.ModelLoad.LoadModel.LoadContext>;

namespace Quest.Schema.MSSQL.ModelLoad.LoadModel.Declarations
{
    internal sealed partial class ScriptLoaderDeclarations
    {
        /// <summary>Declares, per condition, how each script loads: object loader, main type, parent searcher, name and id loaders, extra bits.</summary>
        public static void FillScriptLoadersContent(ILoadDivisorConditions<LoadConditions> conditions,
            ScriptLoaderSetGenerator<LoadConditions, ModelConditions, PropertyHolderContext, FieldIndexes, LoadContext> generator)
        {
            #region Principals, schemas, role members, certificates and keys

            // Argument order for every AddLoader call here is condition, script, loader factory,
            // main type, searcher, then an optional name loader, id loader and extension bits. The
            // factory lambda is passed rather than a loader instance, so a loader is made only
            // when the generator calls it. ServerPrincipals is the only entry that uses
            // ServerSearcher; every other top-level object hangs off DatabaseSearcher.
            generator.AddLoader(conditions.All.All.More8, Scripts.ServerPrincipals, () => new LoaderWithExtension(), ObjType.Infos.ServerPrincipal,
                Searchers.ServerSearcher, Name(Fields.ServerPrincipals.name), Id(Fields.ServerPrincipals.id));
            // Certificates and asymmetric keys are declared only under ExceptAzure, so no loader
            // exists for them on the Azure edition groups. The matching AddScript calls in
            // FillScripts carry the same conditions.
            generator.AddLoader(conditions.All.ExceptAzure.More9, Scripts.DatabaseCertificates, () => new CommonLoader(), ObjType.Infos.Certificate,
                Searchers.DatabaseSearcher, Name(Fields.DatabaseCertificates.name), Id(Fields.DatabaseCertificates.id));
            generator.AddLoader(conditions.All.ExceptAzure.More9, Scripts.DatabaseAsymmetricKeys, () => new CommonLoader(), ObjType.Infos.AsymmetricKey,
                Searchers.DatabaseSearcher, Name(Fields.DatabaseAsymmetricKeys.name), Id(Fields.DatabaseAsymmetricKeys.id));
            // One script, two loaders: the Only8 entry and the More9 entry differ only in the
            // object loader type. FillScripts registers DatabasePrincipals once under
            // All.All.More8, so the version of the connection decides which of these two loaders
            // is paired with it.
            generator.AddLoader(conditions.All.All.Only8, Scripts.DatabasePrincipals, () => new ObjectLoaderDatabasePrincipalOnly8(), ObjType.Infos.DatabasePrincipal,
                Searchers.DatabaseSearcher, Name(Fields.DatabasePrincipals.name), Id(Fields.DatabasePrincipals.id));
            generator.AddLoader(conditions.All.All.More9, Scripts.DatabasePrincipals, () => new ObjectLoaderDatabasePrincipalMore9(), ObjType.Infos.DatabasePrincipal,
                Searchers.DatabaseSearcher, Name(Fields.DatabasePrincipals.name), Id(Fields.DatabasePrincipals.id));
            // Aliases take their name from DatabasePrincipalsAliasNameLoader instead of a single
            // name field, and exist only under Only8To9, matching their AddScript condition.
            generator.AddLoader(conditions.All.All.Only8To9, Scripts.DatabasePrincipalsAliases, () => new LoaderWithExtension(), ObjType.Infos.DatabasePrincipalAlias,
                Searchers.DatabaseSearcher, new DatabasePrincipalsAliasNameLoader(), Id(Fields.DatabasePrincipalsAliases.id));
            // Full and granular role-member loads use the same factory, searcher and id, and
            // differ only in the name loader: full load uses NameRoleMemberLoader, granular reads
            // the name field. The id is the pair (parent_id, id), so a member is keyed by its
            // principal as well as its own id.
            generator.AddLoader(conditions.FullLoad.All.More8, Scripts.RoleMembers, () => new CommonLoader(), ObjType.Infos.RoleMember,
                Searchers.GetParentSearcher(Fields.RoleMembers.Instance, ObjType.Infos.DatabasePrincipal), new NameRoleMemberLoader(),
                Id(Fields.RoleMembers.parent_id, Fields.RoleMembers.id));
            generator.AddLoader(conditions.GranularLoad.All.More8, Scripts.RoleMembers, () => new CommonLoader(), ObjType.Infos.RoleMember,
                Searchers.GetParentSearcher(Fields.RoleMembers.Instance, ObjType.Infos.DatabasePrincipal), Name(Fields.RoleMembers.name),
                Id(Fields.RoleMembers.parent_id, Fields.RoleMembers.id));
            // Schemas are declared from More9 only. FillScripts runs them before the owned-object
            // scripts declared through AddOwned, whose owner searchers look up schemas.
            generator.AddLoader(conditions.All.All.More9, Scripts.Schemas, () => new ObjectLoaderSchemas(), ObjType.Infos.Schema,
                Searchers.DatabaseSearcher, Name(Fields.Schemas.name), Id(Fields.Schemas.id));

            #endregion

            #region Tables, columns, types, checks, defaults, rules, synonyms and sequences

            // AddOwned turns one version selector into two registrations. For example, version =>
            // version.ExceptAzure.More9 is applied to conditions.FullLoad and
            // conditions.GranularLoad, giving FullLoad.ExceptAzure.More9 with the owner-by-id
            // searcher and GranularLoad.ExceptAzure.More9 with the owner-by-name searcher.
            AddOwned(generator, conditions, version => version.ExceptAzure.More9, Scripts.XmlSchemaCollections, () => new CommonLoader(), ObjType.Infos.XmlSchemaCollection,
                Fields.XmlSchemaCollections.Instance, Fields.XmlSchemaCollections.name, Fields.XmlSchemaCollections.id);
            // This is the only AddOwned call that passes null as the main type.
            // ObjectLoaderRulesAndDefaults receives no type from this declaration.
            AddOwned(generator, conditions, version => version.ExceptAzure.More8, Scripts.RulesAndDefaults, () => new ObjectLoaderRulesAndDefaults(), null,
                Fields.RulesAndDefaults.Instance, Fields.RulesAndDefaults.name, Fields.RulesAndDefaults.id);
            // SQLTypes gets a different object loader for Only8To9 and for More10, while
            // FillScripts registers the script once under All.All.More8. Both entries pass
            // SQLLanguage as extension bits.
            AddOwned(generator, conditions, version => version.All.Only8To9, Scripts.SQLTypes, () => new LoaderWithExtension(), ObjType.Infos.Type,
                Fields.SQLTypes.Instance, Fields.SQLTypes.name, Fields.SQLTypes.id, SQLLanguage);
            AddOwned(generator, conditions, version => version.All.More10, Scripts.SQLTypes, () => new ObjectLoaderSQLTypes10(), ObjType.Infos.Type,
                Fields.SQLTypes.Instance, Fields.SQLTypes.name, Fields.SQLTypes.id, SQLLanguage);
            AddOwned(generator, conditions, version => version.All.More8, Scripts.Tables, () => new LoaderWithExtension(), ObjType.Infos.Table,
                Fields.Tables.Instance, Fields.Tables.name, Fields.Tables.id);
            AddOwned(generator, conditions, version => version.All.More9, Scripts.Synonyms, () => new CommonLoader(), ObjType.Infos.Synonym,
                Fields.Synonyms.Instance, Fields.Synonyms.name, Fields.Synonyms.id);
            AddOwned(generator, conditions, version => version.ExceptAzure.More11, Scripts.Sequences, () => new CommonLoader(), ObjType.Infos.Sequence,
                Fields.Sequences.Instance, Fields.Sequences.name, Fields.Sequences.id);
            // DRI defaults, checks and keys find their parent as a ColumnContainer. Their id is a
            // single field, unlike columns, indexes and statistics, which pass (parent_id, id).
            generator.AddLoader(conditions.All.All.More8, Scripts.DRIDefaults, () => new CommonLoader(), ObjType.Infos.DefaultDRI,
                Searchers.GetParentSearcher(Fields.DRIDefaults.Instance, ObjType.Infos.ColumnContainer), Name(Fields.DRIDefaults.name), Id(Fields.DRIDefaults.id));
            // The Only8 and More9 column loaders share searcher, name and the two-field id
            // (parent_id, id); only the object loader type changes with the version.
            generator.AddLoader(conditions.All.All.Only8, Scripts.Columns, () => new ObjectLoaderColumns8(), ObjType.Infos.Column,
                Searchers.GetParentSearcher(Fields.Columns.Instance, ObjType.Infos.ColumnContainer), Name(Fields.Columns.name), Id(Fields.Columns.parent_id, Fields.Columns.id));
            generator.AddLoader(conditions.All.All.More9, Scripts.Columns, () => new ObjectLoaderColumnsMore9(), ObjType.Infos.Column,
                Searchers.GetParentSearcher(Fields.Columns.Instance, ObjType.Infos.ColumnContainer), Name(Fields.Columns.name), Id(Fields.Columns.parent_id, Fields.Columns.id));
            generator.AddLoader(conditions.All.All.More8, Scripts.Checks, () => new CommonLoader(), ObjType.Infos.Check,
                Searchers.GetParentSearcher(Fields.Checks.Instance, ObjType.Infos.ColumnContainer), Name(Fields.Checks.name), Id(Fields.Checks.id));

            #endregion

            #region File groups, partition functions, partition schemes and partitions

            // Filegroups and the partition objects are declared only under ExceptAzure. Filegroups
            // start at More8, partition functions, parameters, ranges and schemes at More9.
            generator.AddLoader(conditions.All.ExceptAzure.More8, Scripts.Filegroups, () => new LoaderWithExtension(), ObjType.Infos.FileGroup,
                Searchers.DatabaseSearcher, Name(Fields.Filegroups.name), Id(Fields.Filegroups.id));
            generator.AddLoader(conditions.All.ExceptAzure.More9, Scripts.PartitionFunctions, () => new LoaderWithExtension(), ObjType.Infos.PartitionFunction,
                Searchers.DatabaseSearcher, Name(Fields.PartitionFunctions.name), Id(Fields.PartitionFunctions.id));
            // A partition parameter is found under its PartitionFunction and keyed by (parent_id,
            // id). FillScripts runs PartitionParameters right after PartitionFunctions, so the
            // functions are registered first.
            generator.AddLoader(conditions.All.ExceptAzure.More9, Scripts.PartitionParameters, () => new CommonLoader(), ObjType.Infos.PartitionParameter,
                Searchers.GetParentSearcher(Fields.PartitionParameters.Instance, ObjType.Infos.PartitionFunction), Name(Fields.PartitionParameters.name),
                Id(Fields.PartitionParameters.parent_id, Fields.PartitionParameters.id));
            // PartitionRanges passes no name or id loader. Its main type is PartitionParameter and
            // its searcher looks the parameter up by minor id, so its rows are tied to parameters
            // rather than given names or ids of their own.
            generator.AddLoader(conditions.All.ExceptAzure.More9, Scripts.PartitionRanges, () => new ObjectLoaderPartitionRanges(), ObjType.Infos.PartitionParameter,
                Searchers.GetMinorIdSearcher(Fields.PartitionRanges.Instance, ObjType.Infos.PartitionParameter));
            generator.AddLoader(conditions.All.ExceptAzure.More9, Scripts.PartitionSchemes, () => new CommonLoader(), ObjType.Infos.PartitionScheme,
                Searchers.DatabaseSearcher, Name(Fields.PartitionSchemes.name), Id(Fields.PartitionSchemes.id));
            // PartitionSchemesFileGroups has four loaders: FullLoad and GranularLoad, each for
            // Only9 and for More10. FillScripts registers the script once under
            // All.ExceptAzure.More9. None of the four passes a name or id loader.
            generator.AddLoader(conditions.FullLoad.ExceptAzure.Only9, Scripts.PartitionSchemesFileGroups, () => new ObjectLoaderPartitionSchemeFileGroups(), ObjType.Infos.PartitionScheme,
                Searchers.GetParentSearcher(Fields.PartitionSchemesFileGroups.Instance, ObjType.Infos.PartitionScheme));
            generator.AddLoader(conditions.GranularLoad.ExceptAzure.Only9, Scripts.PartitionSchemesFileGroups, () => new ObjectLoaderPartitionSchemeFileGroupsGranular(), ObjType.Infos.PartitionScheme,
                Searchers.GetParentSearcher(Fields.PartitionSchemesFileGroups.Instance, ObjType.Infos.PartitionScheme));
            generator.AddLoader(conditions.FullLoad.ExceptAzure.More10, Scripts.PartitionSchemesFileGroups, () => new ObjectLoaderPartitionSchemeFileGroupsMore10(), ObjType.Infos.PartitionScheme,
                Searchers.GetParentSearcher(Fields.PartitionSchemesFileGroups.Instance, ObjType.Infos.PartitionScheme));
            generator.AddLoader(conditions.GranularLoad.ExceptAzure.More10, Scripts.PartitionSchemesFileGroups, () => new ObjectLoaderPartitionSchemeFileGroupsMore10Granular(), ObjType.Infos.PartitionScheme,
                Searchers.GetParentSearcher(Fields.PartitionSchemesFileGroups.Instance, ObjType.Infos.PartitionScheme));
            // Partitions use Index as the main type and a minor-id searcher over indexes.
            // FillScripts places the Partitions script after IndexesScript and IndexedColumns.
            generator.AddLoader(conditions.All.ExceptAzure.More10, Scripts.Partitions, () => new ObjectLoaderPartitions(), ObjType.Infos.Index,
                Searchers.GetMinorIdSearcher(Fields.Partitions.Instance, ObjType.Infos.Index));

            #endregion

            #region Full-text catalogs, stoplists and indexes

            generator.AddLoader(conditions.All.ExceptAzure.More8, Scripts.FullTextCatalogs, () => new CommonLoader(), ObjType.Infos.FullTextCatalog,
                Searchers.DatabaseSearcher, Name(Fields.FullTextCatalogs.name), Id(Fields.FullTextCatalogs.id));
            generator.AddLoader(conditions.All.ExceptAzure.More10, Scripts.FullTextStopLists, () => new LoaderWithExtension(), ObjType.Infos.FullTextStopList,
                Searchers.DatabaseSearcher, Name(Fields.FullTextStopLists.name), Id(Fields.FullTextStopLists.id));
            // Stop words use a dedicated FullTextStopWordsSearcher instead of GetParentSearcher,
            // yet are still keyed by (parent_id, id). Their script runs directly after
            // FullTextStopLists.
            generator.AddLoader(conditions.All.ExceptAzure.More10, Scripts.FullTextStopWords, () => new CommonLoader(), ObjType.Infos.FullTextStopWord,
                Searchers.FullTextStopWordsSearcher, Name(Fields.FullTextStopWords.name), Id(Fields.FullTextStopWords.parent_id, Fields.FullTextStopWords.id));
            generator.AddLoader(conditions.All.ExceptAzure.More8, Scripts.FullTextIndexes, () => new CommonLoader(), ObjType.Infos.FullTextIndex,
                Searchers.GetParentSearcher(Fields.FullTextIndexes.Instance, ObjType.Infos.ColumnContainer), Name(Fields.FullTextIndexes.name), Id(Fields.FullTextIndexes.parent_id, Fields.FullTextIndexes.id));
            // Full-text index columns take both their searcher and their name loader from
            // dedicated members (GetFullTextIndexColumnSearcher,
            // NameFullTextIndexColumnsLoader.Instance) rather than field-based ones.
            generator.AddLoader(conditions.All.ExceptAzure.More8, Scripts.FullTextIndexColumns, () => new CommonLoader(), ObjType.Infos.FullTextIndexColumn,
                Searchers.GetFullTextIndexColumnSearcher(Fields.FullTextIndexColumns.Instance, ObjType.Infos.ColumnContainer), NameFullTextIndexColumnsLoader.Instance,
                Id(Fields.FullTextIndexColumns.parent_id, Fields.FullTextIndexColumns.id));

            #endregion

            #region Permissions and extended properties

            // Permissions have four entries: FullLoad and GranularLoad, each for Only8 and More9.
            // None passes an id loader, and all four share
            // NameDatabasePermissionActionLoader.Instance. The granular More9 entry reuses
            // ObjectLoaderPermissionsMore9 from the full load and differs only in its searcher.
            generator.AddLoader(conditions.FullLoad.All.Only8, Scripts.Permissions, () => new ObjectLoaderPermissionsOnly8(), ObjType.Infos.PermissionAction,
                Searchers.PermissionSearcherOnly8, NameDatabasePermissionActionLoader.Instance);
            generator.AddLoader(conditions.GranularLoad.All.Only8, Scripts.Permissions, () => new ObjectLoaderPermissionsOnly8Granular(), ObjType.Infos.PermissionAction,
                Searchers.PermissionSearcherOnly8Granular, NameDatabasePermissionActionLoader.Instance);
            generator.AddLoader(conditions.FullLoad.All.More9, Scripts.Permissions, () => new ObjectLoaderPermissionsMore9(), ObjType.Infos.PermissionAction,
                Searchers.PermissionSearcher, NameDatabasePermissionActionLoader.Instance);
            generator.AddLoader(conditions.GranularLoad.All.More9, Scripts.Permissions, () => new ObjectLoaderPermissionsMore9(), ObjType.Infos.PermissionAction,
                Searchers.PermissionSearcherGranular, NameDatabasePermissionActionLoader.Instance);
            // Extended properties find their holder through GetParentClassSearcher and have a name
            // loader but no id loader. FillScripts runs them next to last, after every other
            // script except Permissions.
            generator.AddLoader(conditions.All.ExceptAzure.More8, Scripts.ExtendedProperties, () => new ObjectLoaderExtendedProperties(), ObjType.Infos.ExtendedProperty,
                Searchers.GetParentClassSearcher(Fields.ExtendedProperties.Instance), Name(Fields.ExtendedProperties.name));

            #endregion

            #region Azure federations

            // The federation scripts are declared only under SQLAzure from More11, so other
            // edition groups have no federation loaders.
            generator.AddLoader(conditions.All.SQLAzure.More11, Scripts.Federations, () => new CommonLoader(), ObjType.Infos.Federation,
                Searchers.DatabaseSearcher, Name(Fields.Federations.name), Id(Fields.Federations.id));
            generator.AddLoader(conditions.All.SQLAzure.More11, Scripts.FederationDistributions, () => new LoaderWithExtension(), ObjType.Infos.FederationDistribution,
                Searchers.GetParentSearcher(Fields.FederationDistributions.Instance, ObjType.Infos.Federation), Name(Fields.FederationDistributions.name),
                Id(Fields.FederationDistributions.id));
            // Distribution members add to FederationDistribution objects through a dedicated
            // parent searcher and pass no name or id loader.
            generator.AddLoader(conditions.All.SQLAzure.More11, Scripts.FederationDistributionMembers, () => new ObjectLoaderFederationDistributionMembers(),
                ObjType.Infos.FederationDistribution, Searchers.FederationDistributionMemberParentSearcher);
            // Federated columns use the SQLAzureFederation group and a PropertiesLoader on Table,
            // found through a Table parent searcher. FillScripts registers this script after
            // Tables and Columns.
            generator.AddLoader(conditions.All.SQLAzureFederation.More11, Scripts.FederatedColumns, () => new PropertiesLoader(), ObjType.Infos.Table,
                Searchers.GetParentSearcher(Fields.FederatedColumns.Instance, ObjType.Infos.Table));

            #endregion

            #region Assemblies and CLR objects

            generator.AddLoader(conditions.All.All.More9, Scripts.Assemblies, () => new LoaderWithExtension(), ObjType.Infos.Assembly,
                Searchers.DatabaseSearcher, Name(Fields.Assemblies.name), Id(Fields.Assemblies.id));
            // Assembly files are found under their Assembly, named by
            // AssemblyFileNameLoader.Instance and keyed by (parent_id, id).
            generator.AddLoader(conditions.All.ExceptAzure.More9, Scripts.AssemblyFiles, () => new ObjectLoaderAssemblyFiles(), ObjType.Infos.AssemblyFile,
                Searchers.GetParentSearcher(Fields.AssemblyFiles.Instance, ObjType.Infos.Assembly), AssemblyFileNameLoader.Instance, Id(Fields.AssemblyFiles.parent_id, Fields.AssemblyFiles.id));
            // AssemblyDependencies passes null as searcher and no name or id loader. Three
            // registrations cover it: FullLoad and GranularLoad outside Azure, plus one for
            // SQLAzure, while FillScripts registers the script once under All.All.More9.
            generator.AddLoader(conditions.FullLoad.ExceptAzure.More9, Scripts.AssemblyDependencies, () => new AssembliesDependenciesObjectLoader(), ObjType.Infos.Assembly, null);
            generator.AddLoader(conditions.GranularLoad.ExceptAzure.More9, Scripts.AssemblyDependencies, () => new AssembliesDependenciesObjectLoaderGranular(), ObjType.Infos.Assembly, null);
            // Azure databases have only the system assemblies: their dependency rows are read and give nothing
            generator.AddLoader(conditions.All.SQLAzure.More9, Scripts.AssemblyDependencies, () => new DependenciesObjectLoader(), ObjType.Infos.Assembly, null);
            // CLR types get ObjectLoaderCLRObjectWithExtension outside Azure and
            // LoaderWithExtension on SQLAzure. Both pass CLRLanguage, and each call expands into a
            // full and a granular registration.
            AddOwned(generator, conditions, version => version.ExceptAzure.More9, Scripts.CLRTypes, () => new ObjectLoaderCLRObjectWithExtension(), ObjType.Infos.Type,
                Fields.CLRTypes.Instance, Fields.CLRTypes.name, Fields.CLRTypes.id, CLRLanguage);
            AddOwned(generator, conditions, version => version.SQLAzure.More9, Scripts.CLRTypes, () => new LoaderWithExtension(), ObjType.Infos.Type,
                Fields.CLRTypes.Instance, Fields.CLRTypes.name, Fields.CLRTypes.id, CLRLanguage);
            // Aggregates use ObjectLoaderCLRObject and pass no extension bits, unlike the other
            // CLR objects, which pass CLRLanguage.
            AddOwned(generator, conditions, version => version.ExceptAzure.More9, Scripts.Aggregates, () => new ObjectLoaderCLRObject(), ObjType.Infos.Aggregate,
                Fields.Aggregates.Instance, Fields.Aggregates.name, Fields.Aggregates.id);
            AddOwned(generator, conditions, version => version.ExceptAzure.More9, Scripts.CLRFunctions, () => new ObjectLoaderCLRObjectWithExtension(), ObjType.Infos.Function,
                Fields.CLRFunctions.Instance, Fields.CLRFunctions.name, Fields.CLRFunctions.id, CLRLanguage);
            AddOwned(generator, conditions, version => version.ExceptAzure.More9, Scripts.CLRProcedures, () => new ObjectLoaderCLRObjectWithExtension(), ObjType.Infos.Procedure,
                Fields.CLRProcedures.Instance, Fields.CLRProcedures.name, Fields.CLRProcedures.id, CLRLanguage);
            // Triggers are not owned objects: they go through AddLoader directly and find their
            // parent as a ColumnContainer, or the database for DDL triggers. CLR triggers still
            // pass CLRLanguage as their extension bits.
            generator.AddLoader(conditions.All.ExceptAzure.More9, Scripts.CLRDMLTriggers, () => new ObjectLoaderCLRObjectWithExtension(), ObjType.Infos.DMLTrigger,
                Searchers.GetParentSearcher(Fields.CLRDMLTriggers.Instance, ObjType.Infos.ColumnContainer), Name(Fields.CLRDMLTriggers.name), Id(Fields.CLRDMLTriggers.id), CLRLanguage);
            generator.AddLoader(conditions.All.ExceptAzure.More9, Scripts.CLRDDLTriggers, () => new ObjectLoaderCLRObjectWithExtension(), ObjType.Infos.DDLTrigger,
                Searchers.DatabaseSearcher, Name(Fields.CLRDDLTriggers.name), Id(Fields.CLRDDLTriggers.id), CLRLanguage);

            #endregion

            #region Views, procedures, functions, triggers, parameters and module bodies

            // Views pass no extension bits, while SQL functions and procedures pass SQLLanguage,
            // so only the latter are marked with the language bit.
            AddOwned(generator, conditions, version => version.All.More8, Scripts.Views, () => new CommonLoader(), ObjType.Infos.View,
                Fields.Views.Instance, Fields.Views.name, Fields.Views.id);
            AddOwned(generator, conditions, version => version.All.More8, Scripts.SQLFunctions, () => new LoaderWithExtension(), ObjType.Infos.Function,
                Fields.SQLFunctions.Instance, Fields.SQLFunctions.name, Fields.SQLFunctions.id, SQLLanguage);
            AddOwned(generator, conditions, version => version.All.More8, Scripts.SQLProcedures, () => new LoaderWithExtension(), ObjType.Infos.Procedure,
                Fields.SQLProcedures.Instance, Fields.SQLProcedures.name, Fields.SQLProcedures.id, SQLLanguage);
            // Numbered procedures are found under their Procedure, and both name and id come from
            // dedicated singletons instead of fields.
            generator.AddLoader(conditions.All.ExceptAzure.More9, Scripts.SQLNumberedProcedures, () => new CommonLoader(), ObjType.Infos.NumberedProcedure,
                Searchers.GetParentSearcher(Fields.SQLNumberedProcedures.Instance, ObjType.Infos.Procedure), NameNumberProcLoader.Instance, IdNumberProcLoader.Instance);
            generator.AddLoader(conditions.All.All.More8, Scripts.SQLDMLTriggers, () => new LoaderWithExtension(), ObjType.Infos.DMLTrigger,
                Searchers.GetParentSearcher(Fields.SQLDMLTriggers.Instance, ObjType.Infos.ColumnContainer), Name(Fields.SQLDMLTriggers.name), Id(Fields.SQLDMLTriggers.id), SQLLanguage);
            // Trigger events use DMLTrigger as parent type, which SQL and CLR DML triggers share.
            // FillScripts places AllDMLTriggersEvents after both SQLDMLTriggers and
            // CLRDMLTriggers; the DDL events follow the same pattern.
            generator.AddLoader(conditions.All.All.More8, Scripts.AllDMLTriggersEvents, () => new ObjectLoaderDMLTriggerEvents(), ObjType.Infos.DMLTrigger,
                Searchers.GetParentSearcher(Fields.AllDMLTriggersEvents.Instance, ObjType.Infos.DMLTrigger));
            generator.AddLoader(conditions.All.All.More9, Scripts.SQLDDLTriggers, () => new LoaderWithExtension(), ObjType.Infos.DDLTrigger,
                Searchers.DatabaseSearcher, Name(Fields.SQLDDLTriggers.name), Id(Fields.SQLDDLTriggers.id), SQLLanguage);
            generator.AddLoader(conditions.All.All.More9, Scripts.AllDDLTriggersEvents, () => new ObjectLoaderDDLTriggerEvents(), ObjType.Infos.DDLTrigger,
                Searchers.GetParentSearcher(Fields.AllDDLTriggersEvents.Instance, ObjType.Infos.DDLTrigger));
            // Module bodies have a dedicated loader and searcher for Only8, while More9 uses a
            // PropertiesLoader with a BodyContainedObject parent searcher. Neither entry passes a
            // name or id loader.
            generator.AddLoader(conditions.All.All.Only8, Scripts.ObjectBodies, () => new ObjectLoaderObjectBodiesOnly8(), ObjType.Infos.BodyContainedObject,
                Searchers.ObjectBodiesOnly8);
            generator.AddLoader(conditions.All.All.More9, Scripts.ObjectBodies, () => new PropertiesLoader(), ObjType.Infos.BodyContainedObject,
                Searchers.GetParentSearcher(Fields.ObjectBodies.Instance, ObjType.Infos.BodyContainedObject));
            // Parameters use the same loader, name and (parent_id, id) id in both versions. Only
            // the searcher differs: ForParametersOnly8 versus a ParameterContained parent
            // searcher.
            generator.AddLoader(conditions.All.All.Only8, Scripts.Parameters, () => new LoaderWithExtension(), ObjType.Infos.Parameter,
                Searchers.ForParametersOnly8, Name(Fields.Parameters.name), Id(Fields.Parameters.parent_id, Fields.Parameters.id));
            generator.AddLoader(conditions.All.All.More9, Scripts.Parameters, () => new LoaderWithExtension(), ObjType.Infos.Parameter,
                Searchers.GetParentSearcher(Fields.Parameters.Instance, ObjType.Infos.ParameterContained), Name(Fields.Parameters.name), Id(Fields.Parameters.parent_id, Fields.Parameters.id));

            #endregion

            #region Indexes, keys, foreign keys and statistics

            // An index is found under its ColumnContainer and keyed by (parent_id, id). The
            // scripts for indexed columns, partitions and spatial tessellations all look indexes
            // up by minor id, so IndexesScript runs before them.
            generator.AddLoader(conditions.All.All.More8, Scripts.IndexesScript, () => new ObjectLoaderIndexes(), ObjType.Infos.Index,
                Searchers.GetParentSearcher(Fields.IndexesScript.Instance, ObjType.Infos.ColumnContainer), Name(Fields.IndexesScript.name),
                Id(Fields.IndexesScript.parent_id, Fields.IndexesScript.id));
            // IndexedColumns has an Only8 and a More9 loader with the same minor-id searcher over
            // Index. FillScripts registers the script once under All.All.More8.
            generator.AddLoader(conditions.All.All.Only8, Scripts.IndexedColumns, () => new ObjectLoaderIndexedColumnsOnly8(), ObjType.Infos.Index,
                Searchers.GetMinorIdSearcher(Fields.IndexedColumns.Instance, ObjType.Infos.Index));
            generator.AddLoader(conditions.All.All.More9, Scripts.IndexedColumns, () => new ObjectLoaderIndexedColumnsMore9(), ObjType.Infos.Index,
                Searchers.GetMinorIdSearcher(Fields.IndexedColumns.Instance, ObjType.Infos.Index));
            generator.AddLoader(conditions.All.ExceptAzure.More10, Scripts.SpatialIndexTessellations, () => new PropertiesLoader(), ObjType.Infos.Index,
                Searchers.GetMinorIdSearcher(Fields.SpatialIndexTessellations.Instance, ObjType.Infos.Index));
            // Keys find their parent as a ColumnContainer. Foreign keys are narrower and find a
            // Table. Both are keyed by a single id field.
            generator.AddLoader(conditions.All.All.More8, Scripts.Keys, () => new ObjectLoaderKeys(), ObjType.Infos.Key,
                Searchers.GetParentSearcher(Fields.Keys.Instance, ObjType.Infos.ColumnContainer), Name(Fields.Keys.name), Id(Fields.Keys.id));
            generator.AddLoader(conditions.All.All.More8, Scripts.ForeignKeys, () => new ObjectLoaderForeignKeys(), ObjType.Infos.ForeignKey,
                Searchers.GetParentSearcher(Fields.ForeignKeys.Instance, ObjType.Infos.Table), Name(Fields.ForeignKeys.name), Id(Fields.ForeignKeys.id));
            // Foreign key columns attach to their ForeignKey with
            // NameForeignKeyColumnLoader.Instance and no id loader. Only the object loader differs
            // between FullLoad and GranularLoad.
            generator.AddLoader(conditions.FullLoad.All.More8, Scripts.ForeignKeysColumns, () => new ObjectLoaderForeignKeyColumnsFullLoad(), ObjType.Infos.ForeignKey,
                Searchers.GetParentSearcher(Fields.ForeignKeysColumns.Instance, ObjType.Infos.ForeignKey), NameForeignKeyColumnLoader.Instance);
            generator.AddLoader(conditions.GranularLoad.All.More8, Scripts.ForeignKeysColumns, () => new ObjectLoaderForeignKeyColumnsGranularLoad(), ObjType.Infos.ForeignKey,
                Searchers.GetParentSearcher(Fields.ForeignKeysColumns.Instance, ObjType.Infos.ForeignKey), NameForeignKeyColumnLoader.Instance);
            generator.AddLoader(conditions.All.All.More8, Scripts.Statistics, () => new CommonLoader(), ObjType.Infos.Statistic,
                Searchers.GetParentSearcher(Fields.Statistics.Instance, ObjType.Infos.ColumnContainer), Name(Fields.Statistics.name),
                Id(Fields.Statistics.parent_id, Fields.Statistics.id));
            // Statistic columns attach to an existing Statistic through a minor-id searcher and
            // pass no name or id loader; their script runs right after Statistics.
            generator.AddLoader(conditions.All.All.More8, Scripts.StatisticColumns, () => new ObjectLoaderStatisticColumns(), ObjType.Infos.Statistic,
                Searchers.GetMinorIdSearcher(Fields.StatisticColumns.Instance, ObjType.Infos.Statistic));

            #endregion
        }

        /// <summary>The item bits of the objects of the SQL and of the CLR scripts (their language).</summary>
        private const int SQLLanguage = 128;
        /// <summary>
        /// 128 and 64 are separate single bits, so SQLLanguage and CLRLanguage never overlap. The
        /// AddOwned default of 0 sets neither bit.
        /// </summary>
        private const int CLRLanguage = 64;

        /// <summary>
        /// Declares a script of objects in schemas (owners): a full load finds the owner by id, a granular load by name
        /// (making the owner when the snapshot has none of that name).
        /// </summary>
        private static void AddOwned<TFieldIndexes>(ScriptLoaderSetGenerator<LoadConditions, ModelConditions, PropertyHolderContext, FieldIndexes, LoadContext> generator,
            ILoadDivisorConditions<LoadConditions> conditions, Func<IDivisorConditions<LoadConditions>, Condition<LoadConditions>> version, ScriptInfo script,
            Func<ObjectLoader<LoadConditions, ModelConditions, PropertyHolderContext, FieldIndexes, LoadContext>> objectLoader, TypeInfo type,
            TFieldIndexes fields, Field<string, FieldIndexes> name, Field<int, FieldIndexes> id, int extraExtension = 0)
            where TFieldIndexes : IFieldIndexesWithParentId<FieldIndexes>, IFieldIndexesWithParent<FieldIndexes>
        {
            // The same objectLoader factory, type and extension bits serve both registrations.
            // Name(name) and Id(id) are called again on the next line, so each registration gets
            // its own loader instances. For a full load the owner comes from GetOwnerSearcher,
            // which is why fields must also satisfy IFieldIndexesWithParentId.
            generator.AddLoader(version(conditions.FullLoad), script, objectLoader, type, Searchers.GetOwnerSearcher(fields), Name(name), Id(id), extraExtension);
            // The granular registration differs only in the condition branch and in
            // GetOwnerSearcherGranular. That searcher resolves the owner by name and, per the
            // summary, creates it when the snapshot has none.
            generator.AddLoader(version(conditions.GranularLoad), script, objectLoader, type, Searchers.GetOwnerSearcherGranular(fields), Name(name), Id(id), extraExtension);
        }

        /// <summary>
        /// Wraps one string field in a NameLoaderByField, returning a new instance on every call.
        /// </summary>
        private static NameLoader<ModelConditions, PropertyHolderContext, FieldIndexes, LoadContext> Name(Field<string, FieldIndexes> field)
        {
            return new NameLoaderByField<ModelConditions, PropertyHolderContext, FieldIndexes, LoadContext>(field);
        }

        /// <summary>
        /// The params array carries one field or several. For example, Id(Fields.Tables.id) passes
        /// a one-element array, while Id(Fields.Columns.parent_id, Fields.Columns.id) passes two,
        /// in that order.
        /// </summary>
        private static IdLoader<ModelConditions, PropertyHolderContext, FieldIndexes, LoadContext> Id(params Field<int, FieldIndexes>[] fields)
        {
            return new IdLoaderByFields<ModelConditions, PropertyHolderContext, FieldIndexes, LoadContext>(fields);
        }
    }

    /// <summary>The scripts a snapshot loads, in load order, each under its condition.</summary>
    internal static class LoadScriptsDeclarations
    {
        /// <summary>
        /// Each AddScript call carries its own condition, which may be wider than those of the
        /// matching loaders. The call order puts a script after the scripts whose objects its
        /// searchers look up: tables before columns, indexes before indexed columns, foreign keys
        /// before their columns.
        /// </summary>
        public static void FillScripts(ILoadDivisorConditions<LoadConditions> conditions,
            ScriptLoaderSetGenerator<LoadConditions, ModelConditions, PropertyHolderContext, FieldIndexes, LoadContext> generator)
        {
            generator.AddScript(conditions.All.All.More8, Scripts.ServerPrincipals);
            generator.AddScript(conditions.All.ExceptAzure.More9, Scripts.DatabaseCertificates);
            generator.AddScript(conditions.All.ExceptAzure.More9, Scripts.DatabaseAsymmetricKeys);
            generator.AddScript(conditions.All.All.More8, Scripts.DatabasePrincipals);
            generator.AddScript(conditions.All.All.Only8To9, Scripts.DatabasePrincipalsAliases);
            generator.AddScript(conditions.All.All.More8, Scripts.RoleMembers);
            // Schemas come before XmlSchemaCollections, RulesAndDefaults, types, tables and the
            // other scripts declared through AddOwned, whose owner searchers need them.
            generator.AddScript(conditions.All.All.More9, Scripts.Schemas);
            generator.AddScript(conditions.All.ExceptAzure.More8, Scripts.Filegroups);
            generator.AddScript(conditions.All.ExceptAzure.More9, Scripts.PartitionFunctions);
            generator.AddScript(conditions.All.ExceptAzure.More9, Scripts.PartitionParameters);
            generator.AddScript(conditions.All.ExceptAzure.More9, Scripts.PartitionRanges);
            generator.AddScript(conditions.All.ExceptAzure.More9, Scripts.PartitionSchemes);
            // PartitionSchemesFileGroups is registered once here but served by four loaders split
            // by load kind and by Only9/More10.
            generator.AddScript(conditions.All.ExceptAzure.More9, Scripts.PartitionSchemesFileGroups);
            generator.AddScript(conditions.All.ExceptAzure.More8, Scripts.FullTextCatalogs);
            generator.AddScript(conditions.All.ExceptAzure.More10, Scripts.FullTextStopLists);
            generator.AddScript(conditions.All.ExceptAzure.More10, Scripts.FullTextStopWords);
            generator.AddScript(conditions.All.All.More9, Scripts.Assemblies);
            generator.AddScript(conditions.All.ExceptAzure.More9, Scripts.AssemblyFiles);
            // AssemblyDependencies follows Assemblies and AssemblyFiles, since each of its three
            // loaders has Assembly as main type.
            generator.AddScript(conditions.All.All.More9, Scripts.AssemblyDependencies);
            generator.AddScript(conditions.All.ExceptAzure.More9, Scripts.XmlSchemaCollections);
            generator.AddScript(conditions.All.ExceptAzure.More8, Scripts.RulesAndDefaults);
            generator.AddScript(conditions.All.All.More8, Scripts.SQLTypes);
            generator.AddScript(conditions.All.All.More9, Scripts.CLRTypes);
            generator.AddScript(conditions.All.SQLAzure.More11, Scripts.Federations);
            generator.AddScript(conditions.All.SQLAzure.More11, Scripts.FederationDistributions);
            generator.AddScript(conditions.All.SQLAzure.More11, Scripts.FederationDistributionMembers);
            // Tables precede Views, Columns, Checks, DRIDefaults and FederatedColumns, which find
            // a Table or ColumnContainer as parent.
            generator.AddScript(conditions.All.All.More8, Scripts.Tables);
            generator.AddScript(conditions.All.All.More9, Scripts.Synonyms);
            generator.AddScript(conditions.All.ExceptAzure.More11, Scripts.Sequences);
            generator.AddScript(conditions.All.All.More8, Scripts.Views);
            generator.AddScript(conditions.All.All.More8, Scripts.SQLFunctions);
            generator.AddScript(conditions.All.All.More8, Scripts.SQLProcedures);
            generator.AddScript(conditions.All.ExceptAzure.More9, Scripts.Aggregates);
            generator.AddScript(conditions.All.ExceptAzure.More9, Scripts.CLRFunctions);
            generator.AddScript(conditions.All.ExceptAzure.More9, Scripts.CLRProcedures);
            generator.AddScript(conditions.All.ExceptAzure.More9, Scripts.SQLNumberedProcedures);
            generator.AddScript(conditions.All.All.More8, Scripts.SQLDMLTriggers);
            generator.AddScript(conditions.All.ExceptAzure.More9, Scripts.CLRDMLTriggers);
            // Trigger events follow both DML trigger scripts, SQL and CLR, because their searcher
            // looks up DMLTrigger parents.
            generator.AddScript(conditions.All.All.More8, Scripts.AllDMLTriggersEvents);
            generator.AddScript(conditions.All.All.More9, Scripts.SQLDDLTriggers);
            generator.AddScript(conditions.All.ExceptAzure.More9, Scripts.CLRDDLTriggers);
            generator.AddScript(conditions.All.All.More9, Scripts.AllDDLTriggersEvents);
            // ObjectBodies is registered twice at different positions: More9 here, after the DDL
            // trigger events, and Only8 below, after Checks and FederatedColumns. Each
            // registration uses a different loader and searcher.
            generator.AddScript(conditions.All.All.More9, Scripts.ObjectBodies);
            generator.AddScript(conditions.All.All.More8, Scripts.DRIDefaults);
            generator.AddScript(conditions.All.All.More8, Scripts.Columns);
            generator.AddScript(conditions.All.All.More8, Scripts.Checks);
            generator.AddScript(conditions.All.SQLAzureFederation.More11, Scripts.FederatedColumns);
            generator.AddScript(conditions.All.All.Only8, Scripts.ObjectBodies);
            generator.AddScript(conditions.All.All.More8, Scripts.Parameters);
            // IndexesScript comes after Parameters and before IndexedColumns, Partitions and
            // SpatialIndexTessellations, which attach to indexes by minor id.
            generator.AddScript(conditions.All.All.More8, Scripts.IndexesScript);
            generator.AddScript(conditions.All.All.More8, Scripts.IndexedColumns);
            generator.AddScript(conditions.All.ExceptAzure.More10, Scripts.Partitions);
            generator.AddScript(conditions.All.ExceptAzure.More10, Scripts.SpatialIndexTessellations);
            generator.AddScript(conditions.All.All.More8, Scripts.Keys);
            generator.AddScript(conditions.All.All.More8, Scripts.ForeignKeys);
            generator.AddScript(conditions.All.All.More8, Scripts.ForeignKeysColumns);
            generator.AddScript(conditions.All.All.More8, Scripts.Statistics);
            generator.AddScript(conditions.All.All.More8, Scripts.StatisticColumns);
            generator.AddScript(conditions.All.ExceptAzure.More8, Scripts.FullTextIndexes);
            generator.AddScript(conditions.All.ExceptAzure.More8, Scripts.FullTextIndexColumns);
            // ExtendedProperties runs after the other object scripts, so the holders its
            // parent-class searcher can find are already loaded.
            generator.AddScript(conditions.All.ExceptAzure.More8, Scripts.ExtendedProperties);
            // Permissions is the last script. Its four loaders, split by load kind and version,
            // all share one name loader and none reads an id.
            generator.AddScript(conditions.All.All.More8, Scripts.Permissions);
        }
    }
}
