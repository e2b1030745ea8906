/*
 * Binds the generic model-load manager to the MSSQL platform. It fixes the divisor types: a
 * version interval plus engine edition, further split by snapshot or dependency load type. It also
 * exposes the shared MSSQL loader context and builds a dependency load context for a given model.
 * One instance is shared, as the constructor is private.
 */
namespace Quest.Schema.MSSQL.ModelLoad {
    using System;
    using Quest.Schema.Common.Interfaces;
    using Quest.Schema.Common.Interfaces.Snapshot;
    using Quest.Schema.Common.Model;
    using Quest.Schema.Common.ModelLoad;
    using Quest.Schema.MSSQL.Interfaces;
    using Quest.Schema.MSSQL.Interfaces.Dependencies;
    using Quest.Schema.MSSQL.ModelLoad.Dependencies;
    using static Quest.Schema.MSSQL.ModelLoad.Dependencies.DependSetGenerators;
    using Quest.Schema.MSSQL.ModelLoad.LoadModel;
    using Quest.Schema.MSSQL.Snapshot;
    using Quest.Shared;

    public sealed class ModelLoadManager: ModelLoadManager<TwoPartDivisor<IntervalDivisor<Version>, TwoPartDivisor<ArrayDivisor<ServerEngineEditions>, ArrayDivisor<SnapshotLoadTypes>>>, 
        TwoPartDivisor<IntervalDivisor<Version>, TwoPartDivisor<ArrayDivisor<ServerEngineEditions>, ArrayDivisor<DependLoadTypes>>>, 
        TwoPartDivisor<IntervalDivisor<Version>, ArrayDivisor<ServerEngineEditions>>, 
        PropertyHolderContext, 
        FieldIndexes, 
        LoadModel.LoadContext, 
        DependLoadContext> {

        /// <summary>
        /// The only instance, because the constructor is private.
        /// </summary>
        public static readonly ModelLoadManager Instance = new ModelLoadManager();

        ModelLoadManager() {
        }

        #region Overrides of ModelLoadManager<...,PropertyHolderContext,FieldIndexes,LoadContext,DependLoadContext>

        public override LoaderContext<TwoPartDivisor<IntervalDivisor<Version>, TwoPartDivisor<ArrayDivisor<ServerEngineEditions>, ArrayDivisor<SnapshotLoadTypes>>>, 
            TwoPartDivisor<IntervalDivisor<Version>, TwoPartDivisor<ArrayDivisor<ServerEngineEditions>, ArrayDivisor<DependLoadTypes>>>, 
            TwoPartDivisor<IntervalDivisor<Version>, ArrayDivisor<ServerEngineEditions>>, 
            PropertyHolderContext, 
            FieldIndexes, 
            LoadModel.LoadContext> LoaderContext {
            // Returns the shared LoaderContext.Instance on every call rather than a new context.
            get { return ModelLoad.LoaderContext.Instance; }
        }

        public override ProviderPlatforms Platform {
            // Same platform key that DependencyInjectionInitializer uses when registering the
            // MSSQL services.
            get { return ProviderPlatforms.MSSQL; }
        }

        public override DependLoadContext GetDependContext(SingleModel<TwoPartDivisor<IntervalDivisor<Version>, ArrayDivisor<ServerEngineEditions>>, TwoPartDivisor<IntervalDivisor<Version>, TwoPartDivisor<ArrayDivisor<ServerEngineEditions>, ArrayDivisor<DependLoadTypes>>>, PropertyHolderContext> model) {
            // Creates a new context on each call. It pairs the model with the dependency loader
            // set that DependLoaderGenerator selects for the model's DependDivisor.
            // DependLoaderGenerator is the generator whose Initialize is queued by
            // DependencyInjectionInitializer.
            return new DependLoadContext(model, DependLoaderGenerator.Value.GetSet(model.DependDivisor));
        }

        #endregion
    }
}
