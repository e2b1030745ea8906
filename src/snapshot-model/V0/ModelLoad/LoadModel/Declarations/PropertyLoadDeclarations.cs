using System;
using Quest.Schema.Common.ModelLoad.Declarations.PropertyLoaders;
using Quest.Schema.MSSQL.Interfaces;
using Quest.Schema.MSSQL.Interfaces.Divisors;
using Quest.Schema.MSSQL.Snapshot;
using LoadConditions = Quest.Schema.Common.Interfaces.TwoPartDivisor<Quest.Schema.Common.Interfaces.IntervalDivisor<System.Version>, Quest.Schema.Common.Interfaces.TwoPartDivisor<Quest.Schema.Common.Interfaces.ArrayDivisor<Quest.Schema.MSSQL.Interfaces.ServerEngineEditions>, Quest.Schema.Common.Interfaces.ArrayDivisor<Quest.Schema.Common.Interfaces.Snapshot.SnapshotLoadTypes>>>;
using ModelConditions = Quest.Schema.Common.Interfaces.TwoPartDivisor<Quest.Schema.Common.Interfaces.IntervalDivisor<System.Version>, Quest.Schema.Common.Interfaces.ArrayDivisor<Quest.Schema.MSSQL.Interfaces.ServerEngineEditions>>;

namespace Quest.Schema.MSSQL.ModelLoad.LoadModel.Declarations
{
    /// <summary>The load method of each property, per condition and item type.</summary>
    internal static partial class PropertyLoadDeclarations
    {
        public static class ModelLoader
        {
            public static void FillProperties(ILoadDivisorConditions<LoadConditions> conditions,
                PropertyLoaderTypeSetGenerator<LoadConditions, ModelConditions, PropertyHolderContext, FieldIndexes, LoadContext> generator)
            {
                FillPrincipals(conditions, generator);
                FillTables(conditions, generator);
                FillIndexes(conditions, generator);
                FillModules(conditions, generator);
                FillAssemblies(conditions, generator);
                FillPartitions(conditions, generator);
                FillFullText(conditions, generator);
                FillPermissions(conditions, generator);
            }
        }
    }
}
