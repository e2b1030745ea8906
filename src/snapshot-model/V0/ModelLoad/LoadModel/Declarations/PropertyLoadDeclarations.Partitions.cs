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
        /// <summary>File groups, partition functions with their parameters, partition schemes, and the distributions of Azure federations.</summary>
        private static void FillPartitions(ILoadDivisorConditions<LoadConditions> conditions,
            PropertyLoaderTypeSetGenerator<LoadConditions, ModelConditions, PropertyHolderContext, FieldIndexes, LoadContext> generator)
        {
            var fileGroup = generator.GetLoadMethodSetter(ObjType.Infos.FileGroup);
            fileGroup.AddLoadMethod(conditions.All.ExceptAzure.More8, ObjProperty.Infos.Define, LoadMethods.FileGroup.Define);
            fileGroup.AddLoadMethod(conditions.All.ExceptAzure.Only8To9, ObjProperty.Infos.SubType, LoadMethods.FileGroup.SubType8Or9);
            fileGroup.AddLoadMethod(conditions.All.ExceptAzure.More10, ObjProperty.Infos.SubType, LoadMethods.FileGroup_SubType_AllExceptAzureMore10);
            fileGroup.AddLoadMethod(conditions.All.ExceptAzure.More8, ObjProperty.Infos.IsDefault, LoadMethods.FileGroup_IsDefault);
            fileGroup.AddLoadMethod(conditions.All.ExceptAzure.More8, ObjProperty.Infos.IsReadOnly, LoadMethods.FileGroup_IsReadOnly);

            var function = generator.GetLoadMethodSetter(ObjType.Infos.PartitionFunction);
            function.AddLoadMethod(conditions.All.ExceptAzure.More9, ObjProperty.Infos.SubType, LoadMethods.PartitionFunction.SubType);
            function.AddLoadMethod(conditions.All.ExceptAzure.More9, ObjProperty.Infos.SideBoundary, LoadMethods.PartitionFunction.SideBoundary);
            function.AddLoadMethod(conditions.All.ExceptAzure.More9, ObjProperty.Infos.CountCreatedPartition, LoadMethods.PartitionFunction_CountCreatedPartition);

            var parameter = generator.GetLoadMethodSetter(ObjType.Infos.PartitionParameter);
            parameter.AddLoadMethod(conditions.All.ExceptAzure.More9, ObjProperty.Infos.NativeType, LoadMethods.PartitionParameter.NativeType);
            parameter.AddLoadMethod(conditions.All.ExceptAzure.More9, ObjProperty.Infos.OrderIndex, LoadMethods.PartitionParameter_OrderIndex);
            parameter.AddLoadMethod(conditions.All.ExceptAzure.More9, ObjProperty.Infos.Length, LoadMethods.PartitionParameter.Length);
            parameter.AddLoadMethod(conditions.All.ExceptAzure.More9, ObjProperty.Infos.Precision, LoadMethods.PartitionParameter_Precision);
            parameter.AddLoadMethod(conditions.All.ExceptAzure.More9, ObjProperty.Infos.Scale, LoadMethods.PartitionParameter_Scale);
            parameter.AddLoadMethod(conditions.All.ExceptAzure.More9, ObjProperty.Infos.Collation, LoadMethods.PartitionParameter_Collation);

            var distribution = generator.GetLoadMethodSetter(ObjType.Infos.FederationDistribution);
            distribution.AddLoadMethod(conditions.All.SQLAzure.More11, ObjProperty.Infos.SubType, LoadMethods.FederationDistribution.SubType);
            distribution.AddLoadMethod(conditions.All.SQLAzure.More11, ObjProperty.Infos.NativeType, LoadMethods.FederationDistribution.NativeType);
            distribution.AddLoadMethod(conditions.All.SQLAzure.More11, ObjProperty.Infos.Length, LoadMethods.FederationDistribution.Length);
            distribution.AddLoadMethod(conditions.FullLoad.SQLAzure.More11, ObjProperty.Infos.Type, LoadMethods.FederationDistribution_Type_FullLoadSQLAzureMore11);
            distribution.AddLoadMethod(conditions.GranularLoad.SQLAzure.More11, ObjProperty.Infos.Type, LoadMethods.FederationDistribution_Type_GranularLoadSQLAzureMore11);

            var federatedColumns = Snapshot.Declarations.LoadScripts.Infos.FederatedColumns;
            var table = generator.GetLoadMethodSetter(ObjType.Infos.Table);
            table.AddLoadMethod(conditions.All.SQLAzureFederation.More11, federatedColumns, ObjProperty.Infos.FederatedColumn, LoadMethods.Table.FederatedColumn, 3);
            table.AddLoadMethod(conditions.All.SQLAzureFederation.More11, federatedColumns, ObjProperty.Infos.FederatedDistribution, LoadMethods.Table.FederatedDistribution, 3);

            var scheme = generator.GetLoadMethodSetter(ObjType.Infos.PartitionScheme);
            scheme.AddLoadMethod(conditions.FullLoad.ExceptAzure.More9, ObjProperty.Infos.Function, LoadMethods.PartitionScheme_Function_FullLoadExceptAzureMore9);
            scheme.AddLoadMethod(conditions.GranularLoad.ExceptAzure.More9, ObjProperty.Infos.Function, LoadMethods.PartitionScheme_Function_GranularLoadExceptAzureMore9);
        }
    }
}
