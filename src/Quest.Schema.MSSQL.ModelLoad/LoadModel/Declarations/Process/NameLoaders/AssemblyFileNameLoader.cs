/*
 * Supplies the tree name for each assembly file row read from the snapshot. The row with id 1 gets
 * a fixed DLL tree-name constant, and every other row keeps the value of its name column. One
 * shared instance serves all calls, since the constructor is private.
 */
namespace Quest.Schema.MSSQL.ModelLoad.LoadModel.Declarations.Process.NameLoaders {
    using System;
    using Quest.Schema.Common.Interfaces;
    using Quest.Schema.Common.Interfaces.Scripts;
    using Quest.Schema.Common.Interfaces.Snapshot.Data;
    using Quest.Schema.Common.ModelLoad.Declarations.NameLoaders;
    using Quest.Schema.Common.ModelLoad.Declarations.ParentSearchers;
    using Quest.Schema.MSSQL.Interfaces;
    using Quest.Schema.MSSQL.Snapshot;
    using MSSQL = Quest.Schema.MSSQL;

    internal sealed class AssemblyFileNameLoader: NameLoader<TwoPartDivisor<IntervalDivisor<Version>, ArrayDivisor<ServerEngineEditions>>, PropertyHolderContext, FieldIndexes, LoadContext> {
        /// <summary>
        /// The only instance, because the constructor is private.
        /// </summary>
        public static readonly AssemblyFileNameLoader Instance = new AssemblyFileNameLoader();
        private AssemblyFileNameLoader() {
        }

        #region Implementation of NameLoader<...>

        public override string GetName(DataReader<FieldIndexes> reader, LoadContext context, ScriptInfo info, 
            ParentSearchContext parentContext) {
            // Example: a row with id 1 named "foo" yields the constant, while a row with id 2
            // named "foo" yields "foo".
            if (reader.GetValue<int>(Fields.AssemblyFiles.id) == 1)
                return MSSQL.Interfaces.ObjectProperties.PropertyConstants.AssemblyFileDLL_TreeName;
            return reader.GetValue<string>(Fields.AssemblyFiles.name);
        }

        #endregion
    }
}
