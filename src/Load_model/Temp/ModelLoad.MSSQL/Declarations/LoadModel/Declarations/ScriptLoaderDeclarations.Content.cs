using System;
using Quest.Schema.Common.Interfaces;
using Quest.Schema.Common.Interfaces.Snapshot;
using Quest.Schema.Common.ModelLoad.Declarations.ScriptLoaders;
using Quest.Schema.MSSQL.Interfaces;
using Quest.Schema.MSSQL.Interfaces.Divisors;
using Quest.Schema.MSSQL.Snapshot;
using LoadConditions = Quest.Schema.Common.Interfaces.TwoPartDivisor<Quest.Schema.Common.Interfaces.IntervalDivisor<System.Version>, Quest.Schema.Common.Interfaces.TwoPartDivisor<Quest.Schema.Common.Interfaces.ArrayDivisor<Quest.Schema.MSSQL.Interfaces.ServerEngineEditions>, Quest.Schema.Common.Interfaces.ArrayDivisor<Quest.Schema.Common.Interfaces.Snapshot.SnapshotLoadTypes>>>;
using ModelConditions = Quest.Schema.Common.Interfaces.TwoPartDivisor<Quest.Schema.Common.Interfaces.IntervalDivisor<System.Version>, Quest.Schema.Common.Interfaces.ArrayDivisor<Quest.Schema.MSSQL.Interfaces.ServerEngineEditions>>;

namespace Quest.Schema.MSSQL.ModelLoad.LoadModel.Declarations
{
    internal sealed partial class ScriptLoaderDeclarations
    {
        /// <summary>Declares, per condition, how each script loads: object loader, main type, parent searcher, name and id loaders, extra bits.</summary>
        public static void FillScriptLoadersContent(ILoadDivisorConditions<LoadConditions> conditions,
            ScriptLoaderSetGenerator<LoadConditions, ModelConditions, PropertyHolderContext, FieldIndexes, LoadContext> generator)
        {
        }
    }

    /// <summary>The scripts a snapshot loads, in load order, each under its condition.</summary>
    internal static class LoadScriptsDeclarations
    {
        public static void FillScripts(ILoadDivisorConditions<LoadConditions> conditions,
            ScriptLoaderSetGenerator<LoadConditions, ModelConditions, PropertyHolderContext, FieldIndexes, LoadContext> generator)
        {
        }
    }
}
