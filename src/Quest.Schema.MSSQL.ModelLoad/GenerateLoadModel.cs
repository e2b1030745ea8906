/*
 * Two static test entry points that walk each value in LoadDivisors.NormalizedValues.List and ask
 * a generator for the set matching that divisor, one for property loaders and one for script
 * loaders. The returned sets are discarded, so the methods only exercise generation, and any
 * exception raised while building a set propagates to the caller.
 */
using Quest.Schema.Common.Interfaces;
using Quest.Schema.Common.Interfaces.Snapshot;
using Quest.Schema.Common.ModelLoad;
using Quest.Schema.Common.Snapshot.Structure;
using Quest.Schema.Common.Types.Properties.Common;
using Quest.Schema.MSSQL.Interfaces;
using Quest.Schema.MSSQL.Interfaces.Dependencies;
using Quest.Schema.MSSQL.Interfaces.Divisors;
using Quest.Schema.MSSQL.ModelLoad.LoadModel.Declarations.Process;
using Quest.Schema.MSSQL.ModelLoad.LoadModel.Declarations.Process.ParentSearchers;
using static Quest.Schema.MSSQL.ModelLoad.LoadModel.Declarations.SetGenerators;
using Quest.Schema.MSSQL.Snapshot;

namespace Quest.Schema.MSSQL.ModelLoad {
    /// <summary>
    /// Test methods
    /// </summary>
    public static class UnitTests {
        /// <summary>
        /// Generate and test 
        /// </summary>
        public static void PropertyLoaderGeneratorTest() {
            // Every normalized divisor is visited in list order, so the first divisor whose
            // generation fails stops the loop.
            foreach (var divisor in LoadDivisors.NormalizedValues.List) {
                // Only the side effect of building the set matters here; the result is not checked
                // or stored.
                PropertyLoaderGenerator.Value.GetSet(divisor);
            }
        }

        /// <summary>
        /// Generate and test 
        /// </summary>
        public static void ScriptLoaderGeneratorTest() {
            // Same walk as above, but over the script loader generator.
            foreach (var divisor in LoadDivisors.NormalizedValues.List) {
                ScriptLoaderGenerator.Value.GetSet(divisor);
            }
        }
    }
}
