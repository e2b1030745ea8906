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
        /// <summary>Indexes (with their spatial tessellations), keys, foreign keys and statistics.</summary>
        private static void FillIndexes(ILoadDivisorConditions<LoadConditions> conditions,
            PropertyLoaderTypeSetGenerator<LoadConditions, ModelConditions, PropertyHolderContext, FieldIndexes, LoadContext> generator)
        {
            var index = generator.GetLoadMethodSetter(ObjType.Infos.Index);
            index.AddLoadMethod(conditions.All.All.More8, ObjProperty.Infos.SubType, LoadMethods.Index.SubType);
            index.AddLoadMethod(conditions.All.ExceptAzure.More8, ObjProperty.Infos.AllowPageLocks, LoadMethods.Index_AllowPageLocks);
            index.AddLoadMethod(conditions.All.ExceptAzure.More8, ObjProperty.Infos.AllowRowLocks, LoadMethods.Index_AllowRowLocks);
            index.AddLoadMethod(conditions.All.ExceptAzure.More8, ObjProperty.Infos.FillFactor, LoadMethods.Index_FillFactor);
            index.AddLoadMethod(conditions.All.ExceptAzure.More8, ObjProperty.Infos.IsPadded, LoadMethods.Index_IsPadded);
            index.AddLoadMethod(conditions.All.All.More8, ObjProperty.Infos.IsDisabled, LoadMethods.Index_IsDisabled);
            index.AddLoadMethod(conditions.All.All.More8, ObjProperty.Infos.NoStatsRecompute, LoadMethods.Index_NoStatsRecompute);
            index.AddLoadMethod(conditions.All.All.More8, ObjProperty.Infos.IgnoreDupKey, LoadMethods.Index_IgnoreDupKey);
            index.AddLoadMethod(conditions.All.All.More8, ObjProperty.Infos.IsClustered, LoadMethods.Index_IsClustered);
            index.AddLoadMethod(conditions.All.All.More8, ObjProperty.Infos.IsUnique, LoadMethods.Index_IsUnique);
            index.AddLoadMethod(conditions.All.All.More10, ObjProperty.Infos.IndexFilter, LoadMethods.Index_IndexFilter);
            index.AddLoadMethod(conditions.FullLoad.ExceptAzure.More8, ObjProperty.Infos.Dataspace, LoadMethods.Index_Dataspace_FullLoadExceptAzureMore8);
            index.AddLoadMethod(conditions.GranularLoad.ExceptAzure.Only8, ObjProperty.Infos.Dataspace, LoadMethods.Index_Dataspace_GranularLoadExceptAzureOnly8);
            index.AddLoadMethod(conditions.GranularLoad.ExceptAzure.More9, ObjProperty.Infos.Dataspace, LoadMethods.Index_Dataspace_GranularLoadExceptAzureMore9);
            index.AddLoadMethod(conditions.All.ExceptAzure.More9, ObjProperty.Infos.PrimaryXmlIndex, LoadMethods.Index.PrimaryXmlIndex);
            index.AddLoadMethod(conditions.All.ExceptAzure.More9, ObjProperty.Infos.XmlSecondaryIndexType, LoadMethods.Index.XmlSecondaryIndexType);
            var tessellations = Snapshot.Declarations.LoadScripts.Infos.SpatialIndexTessellations;
            index.AddLoadMethod(conditions.All.ExceptAzure.More10, tessellations, ObjProperty.Infos.BoundingBoxXMax, LoadMethods.Index_BoundingBoxXMax);
            index.AddLoadMethod(conditions.All.ExceptAzure.More10, tessellations, ObjProperty.Infos.BoundingBoxXMin, LoadMethods.Index_BoundingBoxXMin);
            index.AddLoadMethod(conditions.All.ExceptAzure.More10, tessellations, ObjProperty.Infos.BoundingBoxYMax, LoadMethods.Index_BoundingBoxYMax);
            index.AddLoadMethod(conditions.All.ExceptAzure.More10, tessellations, ObjProperty.Infos.BoundingBoxYMin, LoadMethods.Index_BoundingBoxYMin);
            index.AddLoadMethod(conditions.All.ExceptAzure.More10, tessellations, ObjProperty.Infos.CellsPerObject, LoadMethods.Index_CellsPerObject);
            index.AddLoadMethod(conditions.All.ExceptAzure.More10, tessellations, ObjProperty.Infos.Level1Grid, LoadMethods.Index_Level1Grid);
            index.AddLoadMethod(conditions.All.ExceptAzure.More10, tessellations, ObjProperty.Infos.Level2Grid, LoadMethods.Index_Level2Grid);
            index.AddLoadMethod(conditions.All.ExceptAzure.More10, tessellations, ObjProperty.Infos.Level3Grid, LoadMethods.Index_Level3Grid);
            index.AddLoadMethod(conditions.All.ExceptAzure.More10, tessellations, ObjProperty.Infos.Level4Grid, LoadMethods.Index_Level4Grid);
            index.AddLoadMethod(conditions.All.ExceptAzure.More10, tessellations, ObjProperty.Infos.TessellationScheme, LoadMethods.Index.TessellationScheme);

            var key = generator.GetLoadMethodSetter(ObjType.Infos.Key);
            key.AddLoadMethod(conditions.All.All.More8, ObjProperty.Infos.SubType, LoadMethods.Key.SubType);
            key.AddLoadMethod(conditions.All.ExceptAzure.More11, ObjProperty.Infos.IsFileTableConstraint, LoadMethods.Key_IsFileTableConstraint);
            key.AddLoadMethod(conditions.All.All.More8, ObjProperty.Infos.IsSystemNamed, LoadMethods.Key_IsSystemNamed);

            var foreignKey = generator.GetLoadMethodSetter(ObjType.Infos.ForeignKey);
            foreignKey.AddLoadMethod(conditions.All.All.More8, ObjProperty.Infos.DeleteRefAction, LoadMethods.ForeignKey_DeleteRefAction);
            foreignKey.AddLoadMethod(conditions.All.All.More8, ObjProperty.Infos.UpdateRefAction, LoadMethods.ForeignKey_UpdateRefAction);
            foreignKey.AddLoadMethod(conditions.All.All.More8, ObjProperty.Infos.IsDisabled, LoadMethods.ForeignKey_IsDisabled);
            foreignKey.AddLoadMethod(conditions.All.ExceptAzure.More11, ObjProperty.Infos.IsFileTableConstraint, LoadMethods.ForeignKey_IsFileTableConstraint);
            foreignKey.AddLoadMethod(conditions.All.ExceptAzure.More8, ObjProperty.Infos.IsNotForReplication, LoadMethods.ForeignKey_IsNotForReplication);
            foreignKey.AddLoadMethod(conditions.All.All.More8, ObjProperty.Infos.IsNotTrusted, LoadMethods.ForeignKey_IsNotTrusted);
            foreignKey.AddLoadMethod(conditions.All.All.More8, ObjProperty.Infos.IsSystemNamed, LoadMethods.ForeignKey_IsSystemNamed);
            foreignKey.AddLoadMethod(conditions.FullLoad.All.More8, ObjProperty.Infos.RefTable, LoadMethods.ForeignKey_RefTable_FullLoadAllMore8);
            foreignKey.AddLoadMethod(conditions.GranularLoad.All.More8, ObjProperty.Infos.RefTable, LoadMethods.ForeignKey.RefTable_Granular);
            foreignKey.AddLoadMethod(conditions.FullLoad.All.More8, ObjProperty.Infos.ReferencedIndex, LoadMethods.ForeignKey.ReferencedIndex_FullLoad);
            foreignKey.AddLoadMethod(conditions.GranularLoad.All.More8, ObjProperty.Infos.ReferencedIndex, LoadMethods.ForeignKey.ReferencedIndex_Granular);

            var statistic = generator.GetLoadMethodSetter(ObjType.Infos.Statistic);
            statistic.AddLoadMethod(conditions.All.All.More8, ObjProperty.Infos.NoStatsRecompute, LoadMethods.Statistic_NoStatsRecompute);
            statistic.AddLoadMethod(conditions.All.All.More10, ObjProperty.Infos.StatisticFilter, LoadMethods.Statistic_StatisticFilter);
        }
    }
}
