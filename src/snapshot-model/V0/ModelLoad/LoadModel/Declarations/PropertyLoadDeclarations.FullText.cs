using Quest.Schema.Common.ModelLoad.Declarations.PropertyLoaders;
using Quest.Schema.MSSQL.Interfaces;
using Quest.Schema.MSSQL.Interfaces.Divisors;
using Quest.Schema.MSSQL.Snapshot;
using LoadConditions = Quest.Schema.Common.Interfaces.TwoPartDivisor<Quest.Schema.Common.Interfaces.IntervalDivisor<System.Version>, Quest.Schema.Common.Interfaces.TwoPartDivisor<Quest.Schema.Common.Interfaces.ArrayDivisor<Quest.Schema.MSSQL.Interfaces.ServerEngineEditions>, Quest.Schema.Common.Interfaces.ArrayDivisor<Quest.Schema.Common.Interfaces.Snapshot.SnapshotLoadTypes>>>;
using ModelConditions = Quest.Schema.Common.Interfaces.TwoPartDivisor<Quest.Schema.Common.Interfaces.IntervalDivisor<System.Version>, Quest.Schema.Common.Interfaces.ArrayDivisor<Quest.Schema.MSSQL.Interfaces.ServerEngineEditions>>;

namespace Quest.Schema.MSSQL.ModelLoad.LoadModel.Declarations
{
    internal static partial class PropertyLoadDeclarations
    {
        /// <summary>Full-text catalogs, stoplists, full-text indexes and their columns.</summary>
        private static void FillFullText(ILoadDivisorConditions<LoadConditions> conditions,
            PropertyLoaderTypeSetGenerator<LoadConditions, ModelConditions, PropertyHolderContext, FieldIndexes, LoadContext> generator)
        {
            var catalog = generator.GetLoadMethodSetter(ObjType.Infos.FullTextCatalog);
            catalog.AddLoadMethod(conditions.All.ExceptAzure.More9, ObjProperty.Infos.AccentSensitivity, LoadMethods.FullTextCatalog_AccentSensitivity);
            catalog.AddLoadMethod(conditions.All.ExceptAzure.More9, ObjProperty.Infos.IsDefault, LoadMethods.FullTextCatalog_IsDefault);
            catalog.AddLoadMethod(conditions.FullLoad.ExceptAzure.More9, ObjProperty.Infos.AuthorizationPrincipal, LoadMethods.FullTextCatalog_AuthorizationPrincipal_FullLoadExceptAzureMore9);
            catalog.AddLoadMethod(conditions.GranularLoad.ExceptAzure.More9, ObjProperty.Infos.AuthorizationPrincipal, LoadMethods.FullTextCatalog_AuthorizationPrincipal_GranularLoadExceptAzureMore9);
            catalog.AddLoadMethod(conditions.FullLoad.ExceptAzure.Only9, ObjProperty.Infos.Dataspace, LoadMethods.FullTextCatalog_Dataspace_FullLoadExceptAzureOnly9);
            catalog.AddLoadMethod(conditions.GranularLoad.ExceptAzure.Only9, ObjProperty.Infos.Dataspace, LoadMethods.FullTextCatalog_Dataspace_GranularLoadExceptAzureOnly9);
            catalog.AddLoadMethod(conditions.All.All.Only8, ObjProperty.Infos.Path, LoadMethods.FullTextCatalog.PathOnly8);
            catalog.AddLoadMethod(conditions.All.All.Only9, ObjProperty.Infos.Path, LoadMethods.FullTextCatalog.Path);

            var stopList = generator.GetLoadMethodSetter(ObjType.Infos.FullTextStopList);
            stopList.AddLoadMethod(conditions.All.ExceptAzure.More10, ObjProperty.Infos.Define, LoadMethods.FullTextStopList.Define);
            stopList.AddLoadMethod(conditions.FullLoad.ExceptAzure.More10, ObjProperty.Infos.AuthorizationPrincipal, LoadMethods.FullTextStopList_AuthorizationPrincipal_FullLoadExceptAzureMore10);
            stopList.AddLoadMethod(conditions.GranularLoad.ExceptAzure.More10, ObjProperty.Infos.AuthorizationPrincipal, LoadMethods.FullTextStopList_AuthorizationPrincipal_GranularLoadExceptAzureMore10);

            var index = generator.GetLoadMethodSetter(ObjType.Infos.FullTextIndex);
            index.AddLoadMethod(conditions.All.ExceptAzure.More8, ObjProperty.Infos.BackgroundUpdateFullTextIndex, LoadMethods.FullTextIndex_BackgroundUpdateFullTextIndex);
            index.AddLoadMethod(conditions.All.ExceptAzure.More8, ObjProperty.Infos.ChangeTracking, LoadMethods.FullTextIndex.ChangeTracking);
            index.AddLoadMethod(conditions.All.ExceptAzure.More8, ObjProperty.Infos.IsDisabled, LoadMethods.FullTextIndex.IsDisabled);
            index.AddLoadMethod(conditions.FullLoad.ExceptAzure.More8, ObjProperty.Infos.FullTextCatalog, LoadMethods.FullTextIndex_FullTextCatalog_FullLoadExceptAzureMore8);
            index.AddLoadMethod(conditions.GranularLoad.ExceptAzure.More8, ObjProperty.Infos.FullTextCatalog, LoadMethods.FullTextIndex_FullTextCatalog_GranularLoadExceptAzureMore8);
            index.AddLoadMethod(conditions.FullLoad.ExceptAzure.More10, ObjProperty.Infos.Dataspace, LoadMethods.FullTextIndex_Dataspace_FullLoadExceptAzureMore10);
            index.AddLoadMethod(conditions.GranularLoad.ExceptAzure.More10, ObjProperty.Infos.Dataspace, LoadMethods.FullTextIndex_Dataspace_GranularLoadExceptAzureMore10);
            index.AddLoadMethod(conditions.FullLoad.ExceptAzure.More10, ObjProperty.Infos.FullTextStopList, LoadMethods.FullTextIndex.FullTextStopList_Full);
            index.AddLoadMethod(conditions.GranularLoad.ExceptAzure.More10, ObjProperty.Infos.FullTextStopList, LoadMethods.FullTextIndex.FullTextStopList_Granular);
            index.AddLoadMethod(conditions.All.ExceptAzure.Only8, ObjProperty.Infos.ReferencedIndex, LoadMethods.FullTextIndex.ReferencedIndexOnly8);
            index.AddLoadMethod(conditions.All.ExceptAzure.More9, ObjProperty.Infos.ReferencedIndex, LoadMethods.FullTextIndex.ReferencedIndex);

            var column = generator.GetLoadMethodSetter(ObjType.Infos.FullTextIndexColumn);
            column.AddLoadMethod(conditions.All.ExceptAzure.More8, ObjProperty.Infos.LanguageLocalize, LoadMethods.FullTextIndexColumn_LanguageLocalize);
            column.AddLoadMethod(conditions.All.ExceptAzure.More11, ObjProperty.Infos.StatisticalSemantics, LoadMethods.FullTextIndexColumn_StatisticalSemantics);
            column.AddLoadMethod(conditions.All.ExceptAzure.Only8, ObjProperty.Infos.TypeColumn, LoadMethods.FullTextIndexColumn.TypeColumnOnly8);
            column.AddLoadMethod(conditions.All.ExceptAzure.More9, ObjProperty.Infos.TypeColumn, LoadMethods.FullTextIndexColumn.TypeColumn);
        }
    }
}
