/*
 * Registers the MSSQL model-load and parser services in the global service registry. It also
 * queues three loader-generator initializers with the MSSQL pre-initialization service. All of
 * this runs once, in the static constructor.
 */
namespace Quest.Schema.MSSQL.ModelLoad {
    using Quest.Schema.Common.Interfaces;
    using Quest.Schema.Common.Interfaces.Snapshot;
    using Quest.Schema.Common.ModelLoad;
    using static Quest.Schema.MSSQL.ModelLoad.Dependencies.DependSetGenerators;
    using static Quest.Schema.MSSQL.ModelLoad.LoadModel.Declarations.SetGenerators;
    using Quest.Shared;

    public static class DependencyInjectionInitializer {
        static DependencyInjectionInitializer() {
            GlobalServices.Register<ModelLoadService, ModelLoadServiceMSSQL>(ProviderPlatforms.MSSQL);
            GlobalServices.Register<Common.Parser.ParserService, MSSQL.Parser.ParserServiceMSSQL>(ProviderPlatforms.MSSQL);
            GlobalServices.Get<PreInitializationService>(ProviderPlatforms.MSSQL).Register(
                divisor => PropertyLoaderGenerator.Initialize(), 
                divisor => ScriptLoaderGenerator.Initialize(), 
                divisor => DependLoaderGenerator.Initialize());
        }

        /// <summary>
        /// Has an empty body: calling it only forces the static constructor to run, which the
        /// runtime does at most once per application domain.
        /// </summary>
        public static void Initialize() {
            
        }
    }
}
