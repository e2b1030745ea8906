using System;
using System.Collections.Generic;
using Quest.Schema.Common.Interfaces.Tree.Search;
using Quest.Schema.Common.ModelLoad.Declarations.PropertyLoaders;
using Quest.Schema.Common.Types.Interfaces.Properties.Common.Generators;
using Quest.Schema.MSSQL.Interfaces;
using Quest.Schema.MSSQL.Interfaces.Divisors;
using Quest.Schema.MSSQL.Interfaces.Enums;
using Quest.Schema.MSSQL.Snapshot;
using Quest.Shared.MSSQL.Types;
using LoadConditions = Quest.Schema.Common.Interfaces.TwoPartDivisor<Quest.Schema.Common.Interfaces.IntervalDivisor<System.Version>, Quest.Schema.Common.Interfaces.TwoPartDivisor<Quest.Schema.Common.Interfaces.ArrayDivisor<Quest.Schema.MSSQL.Interfaces.ServerEngineEditions>, Quest.Schema.Common.Interfaces.ArrayDivisor<Quest.Schema.Common.Interfaces.Snapshot.SnapshotLoadTypes>>>;
using ModelConditions = Quest.Schema.Common.Interfaces.TwoPartDivisor<Quest.Schema.Common.Interfaces.IntervalDivisor<System.Version>, Quest.Schema.Common.Interfaces.ArrayDivisor<Quest.Schema.MSSQL.Interfaces.ServerEngineEditions>>;

namespace Quest.Schema.MSSQL.ModelLoad.LoadModel.Declarations
{
    public static partial class PropertyDeclarations
    {
        public static partial class ModelLoader
        {
            /// <summary>The properties that only some item types of a main type have.</summary>
            public static void FillItemTypes<TDvsr>(ILoadDivisorConditions<TDvsr> conditions, IPropertyTypeSetGenerator<TDvsr> generator)
            {
            }
        }
    }

    /// <summary>The load method of each property, per condition and item type.</summary>
    internal static class PropertyLoadDeclarations
    {
        public static class ModelLoader
        {
            public static void FillProperties(ILoadDivisorConditions<LoadConditions> conditions,
                PropertyLoaderTypeSetGenerator<LoadConditions, ModelConditions, PropertyHolderContext, FieldIndexes, LoadContext> generator)
            {
            }
        }
    }
}
