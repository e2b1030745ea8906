using Quest.Schema.Common.Interfaces;
using Quest.Schema.Common.Interfaces.Snapshot;
using Quest.Schema.Common.ModelLoad;
using Quest.Schema.Common.Snapshot.Structure;
using Quest.Schema.Common.Types.Properties.Common;
using Quest.Schema.MSSQL.Interfaces;
using Quest.Schema.MSSQL.Interfaces.ASEOnlyTypes;
using Quest.Schema.MSSQL.Interfaces.ASEOnlyTypes.TypesInfo;
using Quest.Schema.MSSQL.Interfaces.ASEOnlyTypes.TypesInfo.TypeInfoValues;
using Quest.Schema.MSSQL.Interfaces.CommandStatements;
using Quest.Schema.MSSQL.Interfaces.ComputedColumns;
using Quest.Schema.MSSQL.Interfaces.Conditions;
using Quest.Schema.MSSQL.Interfaces.DBCCEntities;
using Quest.Schema.MSSQL.Interfaces.Default;
using Quest.Schema.MSSQL.Interfaces.Defaults;
using Quest.Schema.MSSQL.Interfaces.Dependencies;
using Quest.Schema.MSSQL.Interfaces.Divisors;
using Quest.Schema.MSSQL.Interfaces.DoubleConstraints;
using Quest.Schema.MSSQL.Interfaces.ExtendedProperties;
using Quest.Schema.MSSQL.Interfaces.ForeignKeys;
using Quest.Schema.MSSQL.Interfaces.FullTextIndexes;
using Quest.Schema.MSSQL.Interfaces.Indexes;
using Quest.Schema.MSSQL.Interfaces.IndexStat;
using Quest.Schema.MSSQL.Interfaces.Permission;
using Quest.Schema.MSSQL.Interfaces.PortalStructures;
using Quest.Schema.MSSQL.Interfaces.Procedures;
using Quest.Schema.MSSQL.Interfaces.ReferenceItemVariables;
using Quest.Schema.MSSQL.Interfaces.ReferenceItemVariables.Types;
using Quest.Schema.MSSQL.Interfaces.ReferenceItemVariables.Values;
using Quest.Schema.MSSQL.Interfaces.ServerLogins;
using Quest.Schema.MSSQL.Interfaces.ServerState;
using Quest.Schema.MSSQL.Interfaces.Statistics;
using Quest.Schema.MSSQL.Interfaces.StoredProcedures;
using Quest.Schema.MSSQL.Interfaces.SystemEntities;
using Quest.Schema.MSSQL.Interfaces.TableExtensions;
using Quest.Schema.MSSQL.Interfaces.Triggers;
using Quest.Schema.MSSQL.Interfaces.Types;
using Quest.Schema.MSSQL.Interfaces.Types.CommonTypes;
using Quest.Schema.MSSQL.Interfaces.UniqueConstraints;
using Quest.Schema.MSSQL.Interfaces.Views;
using Quest.Schema.MSSQL.ModelLoad.LoadModel.Declarations.ObjectLoaders.Common.Utility;
using Quest.Schema.MSSQL.ModelLoad.LoadModel.Declarations.Process;
using Quest.Schema.MSSQL.ModelLoad.LoadModel.Declarations.Process.ObjectLoaders;
using Quest.Schema.MSSQL.ModelLoad.LoadModel.Declarations.Process.ObjectLoaders.Common;
using Quest.Schema.MSSQL.ModelLoad.LoadModel.Declarations.Process.ObjectLoaders.OutputParameters;
using Quest.Schema.MSSQL.ModelLoad.LoadModel.Declarations.Process.ParentSearchers;
using Quest.Schema.MSSQL.ModelLoad.LoadModel.Declarations.Process.PropertyLoaders;
using Quest.Schema.MSSQL.ModelLoad.LoadModel.Declarations.Process.ScriptLoaders;
using Quest.Schema.MSSQL.ModelLoad.LoadModel.Declarations.SetGenerators;
using Quest.Schema.MSSQL.Snapshot;
using Quest.Schema.MSSQL.Types;

namespace Quest.Schema.MSSQL.ModelLoad {
    /// <summary>
    /// Test methods
    /// </summary>
    public static class UnitTests {
        /// <summary>
        /// Generate and test 
        /// </summary>
        public static void PropertyLoaderGeneratorTest() {
            foreach (var divisor in LoadDivisors.NormalizedValues.List) {
                PropertyLoaderGenerator.Value.GetSet(divisor);
            }
        }

        /// <summary>
        /// Generate and test 
        /// </summary>
        public static void ScriptLoaderGeneratorTest() {
            foreach (var divisor in LoadDivisors.NormalizedValues.List) {
                ScriptLoaderGenerator.Value.GetSet(divisor);
            }
        }
    }
}
