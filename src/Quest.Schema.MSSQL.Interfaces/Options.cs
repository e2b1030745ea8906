using System;
using Quest.Schema.Common.Interfaces.Options;
using Quest.Schema.Common.Interfaces.Snapshot;
using Quest.Schema.MSSQL.Interfaces.Dependencies;
using Quest.Schema.MSSQL.Interfaces.Enums;

namespace Quest.Schema.MSSQL.Interfaces
{
    /// <summary>The MSSQL options of a model load and the entries of a snapshot header.</summary>
    public static class Options
    {
        public static class Model
        {
            public static class Load
            {
                /// <summary>What the dependency pass leaves out.</summary>
                public static readonly OptionInfo<DependLoadTypes> LoadDependType = new OptionInfo<DependLoadTypes>("LoadDependType", DependLoadTypes.NoLimitation);

                /// <summary>Drops the foreign keys whose columns do not match their referenced columns.</summary>
                public static readonly OptionInfo<bool> CheckForeignKeysColumns = new OptionInfo<bool>("CheckForeignKeysColumns");

                /// <summary>Loads a foreign key whose referenced column is not given (instead of failing).</summary>
                public static readonly OptionInfo<bool> EmptyForeignKeyReferencedColumns = new OptionInfo<bool>("EmptyForeignKeyReferencedColumns");

                public static readonly OptionInfo<bool> IgnoreExtendedProperties = new OptionInfo<bool>("IgnoreExtendedProperties");
                public static readonly OptionInfo<bool> IgnorePermissions = new OptionInfo<bool>("IgnorePermissions");
                public static readonly OptionInfo<bool> IgnorePartitions = new OptionInfo<bool>("IgnorePartitions");
                public static readonly OptionInfo<bool> IgnoreStatistics = new OptionInfo<bool>("IgnoreStatistics");
            }
        }

        public static class Snapshot
        {
            public static class Header
            {
                public static readonly OptionInfo<string> Server = new OptionInfo<string>("Server");
                public static readonly OptionInfo<string> Database = new OptionInfo<string>("Database");
                public static readonly OptionInfo<string> ServerCollation = new OptionInfo<string>("ServerCollation");
                public static readonly OptionInfo<string> DatabaseCollation = new OptionInfo<string>("DatabaseCollation");
                public static readonly OptionInfo<DatabaseContainment> DatabaseContainment = new OptionInfo<DatabaseContainment>("DatabaseContainment", Enums.DatabaseContainment.None);

                /// <summary>The version of the server, such as 10.50.1600.</summary>
                public static readonly OptionInfo<Version> ServerVersion = new OptionInfo<Version>("ServerVersion");

                public static readonly OptionInfo<ServerEngineEditions> EngineEdition = new OptionInfo<ServerEngineEditions>("EngineEdition", ServerEngineEditions.Standard);

                /// <summary>How the snapshot refers to objects: by ids (full load) or by names (granular load).</summary>
                public static readonly OptionInfo<SnapshotLoadTypes> LoadType = new OptionInfo<SnapshotLoadTypes>("LoadType", SnapshotLoadTypes.FullLoad);
            }
        }
    }
}
