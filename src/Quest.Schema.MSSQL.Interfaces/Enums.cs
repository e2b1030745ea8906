namespace Quest.Schema.MSSQL.Interfaces
{
    /// <summary>The engine edition of a server (SERVERPROPERTY('EngineEdition')); a federation member is an Azure database of a federation.</summary>
    public enum ServerEngineEditions
    {
        Personal = 1,
        Standard = 2,
        Enterprise = 3,
        Express = 4,
        SQLAzure = 5,
        /// <summary>
        /// This edition has a value of its own, so a test for SQLAzure alone does not match a
        /// federation member.
        /// </summary>
        SQLAzureFederation = 105
    }
}

namespace Quest.Schema.MSSQL.Interfaces.Dependencies
{
    /// <summary>What the dependency pass leaves out: nothing, the dependencies from SQL bodies, those on system objects, or both.</summary>
    public enum DependLoadTypes
    {
        NoLimitation,
        WithoutParseBodies,
        WithoutSystem,
        WithoutSystemAndParseBodies
    }
}

namespace Quest.Schema.MSSQL.Interfaces.Enums
{
    /// <summary>sys.databases.containment; Full stands for the fully contained databases of the model.</summary>
    public enum DatabaseContainment
    {
        None = 0,
        Partial = 1,
        Full = 2
    }

    /// <summary>sys.assemblies.permission_set.</summary>
    public enum PermissionSetTypes
    {
        Safe = 1,
        ExternalAccess = 2,
        Unsafe = 3
    }

    /// <summary>sys.foreign_keys.delete/update_referential_action.</summary>
    public enum FKActionTypes
    {
        NoAction = 0,
        Cascade = 1,
        SetNull = 2,
        SetDefault = 3
    }

    /// <summary>sys.tables.lock_escalation.</summary>
    public enum LockEscalationTypes
    {
        Table = 0,
        Disable = 1,
        Auto = 2
    }

    /// <summary>sys.trigger_event_types.type (the events of DML and DDL triggers).</summary>
    public enum EventTypes
    {
        Insert = 1,
        Update = 2,
        Delete = 3,
        CreateTable = 21,
        AlterTable = 22,
        DropTable = 23,
        CreateIndex = 24,
        AlterIndex = 25,
        DropIndex = 26,
        CreateView = 41,
        AlterView = 42,
        DropView = 43,
        CreateProcedure = 51,
        AlterProcedure = 52,
        DropProcedure = 53,
        CreateFunction = 61,
        AlterFunction = 62,
        DropFunction = 63,
        CreateTrigger = 71,
        AlterTrigger = 72,
        DropTrigger = 73,
        CreateUser = 131,
        AlterUser = 132,
        DropUser = 133,
        CreateSchema = 141,
        AlterSchema = 142,
        DropSchema = 143,
        /// <summary>
        /// This is an event group covering the database-level DDL events, not a single event. A
        /// trigger on it also fires for the DDL events listed above.
        /// </summary>
        DdlDatabaseLevelEvents = 10016
    }

    /// <summary>The compression of a partition (sys.partitions.data_compression: row and page compression are both Compression).</summary>
    public enum DataCompressions
    {
        /// <summary>
        /// No member has the value 2, so a raw data_compression of 2 (page) cast to this type is
        /// undefined. It has to be mapped to Compression, like 1 (row).
        /// </summary>
        None = 0,
        Compression = 1,
        ColumnStore = 3,
        ColumnStoreArchive = 4
    }

    /// <summary>The grid densities of a spatial index level (sys.spatial_index_tessellations.level_N_grid): the cells of the
    /// server's LOW, MEDIUM and HIGH grids, in that order, under the names the load methods give them.</summary>
    public enum SpatialGridDensities
    {
        /// <summary>
        /// Each value is the number of cells in the grid: 4 x 4 = 16, 8 x 8 = 64, 16 x 16 = 256.
        /// The names sit one step below the server's, so the server's LOW is Coarse and its HIGH is
        /// Medium.
        /// </summary>
        Coarse = 16,
        Low = 64,
        Medium = 256
    }

    /// <summary>sys.database_principals.authentication_type.</summary>
    public enum DatabasePrincipalAuthType : byte
    {
        AuthTypeNone = 0,
        AuthTypeInstance = 1,
        AuthTypeDatabase = 2,
        AuthTypeDomain = 3
    }

    /// <summary>sys.asymmetric_keys.algorithm (1R, 2R, 3R).</summary>
    public enum AsymmetricKeyAlgorithms
    {
        /// <summary>
        /// The values are 0, 1, 2, not the codes 1R, 2R, 3R, so the mapping rests on member order.
        /// </summary>
        RSA_512,
        RSA_1024,
        RSA_2048
    }

    /// <summary>The encryption of a private key (pvt_key_encryption_type).</summary>
    public enum EncryptTypes
    {
        NotEncrypted,
        BySymmetricKey,
        ByPassword,
        ByDatabaseMasterKey
    }

    /// <summary>sys.fulltext_indexes.change_tracking_state.</summary>
    public enum ChangeTrackingTypes
    {
        /// <summary>
        /// Values follow declaration order (Manual is 0), so reordering the members changes what a
        /// stored number means.
        /// </summary>
        Manual,
        Automatic,
        Off
    }

    /// <summary>The side of the boundary values of a RANGE partition function.</summary>
    public enum SideBoundaryTypes
    {
        Left,
        Right
    }

    public enum TriggerExecuteTypes
    {
        ExecuteAfter,
        ExecuteInstead
    }

    /// <summary>The order of a trigger for an event (sp_settriggerorder).</summary>
    public enum TriggerEventOrder
    {
        None,
        First,
        Last
    }

    /// <summary>The EXECUTE AS clause of a module.</summary>
    public enum ExecutePrincipalTypes
    {
        NotSpecified,
        SelfPrincipal,
        PrincipalName
    }

    /// <summary>sys.xml_indexes.secondary_type.</summary>
    public enum XmlSecondaryIndexTypes
    {
        Property,
        VersionValue,
        Reference
    }

    /// <summary>sys.spatial_index_tessellations.tessellation_scheme.</summary>
    public enum TessellationSchemes
    {
        GeographyGrid,
        GeometryGrid,
        GeographyAutoGrid,
        GeometryAutoGrid
    }

    public enum SortDirectionTypes
    {
        Asc,
        Desc
    }

    /// <summary>The database permissions (sys.database_permissions.type).</summary>
    public enum PermissionTypes
    {
        /// <summary>
        /// Members take 0, 1, 2 and so on in declaration order, not the server's permission codes.
        /// A member inserted in the middle renumbers every one after it, so new members belong at
        /// the end if the numbers are stored.
        /// </summary>
        Alter,
        AlterAnyApplicationRole,
        AlterAnyAssembly,
        AlterAnyAsymmetricKey,
        AlterAnyCertificate,
        AlterAnyContract,
        AlterAnyDatabaseAudit,
        AlterAnyDatabaseDdlTrigger,
        AlterAnyDatabaseEventNotification,
        AlterAnyDataspace,
        AlterAnyFulltextCatalog,
        AlterAnyMessageType,
        AlterAnyRemoteServiceBinding,
        AlterAnyRole,
        AlterAnyRoute,
        AlterAnySchema,
        AlterAnyService,
        AlterAnySymmetricKey,
        AlterAnyUser,
        Authenticate,
        Backupdatabase,
        BackupLog,
        Checkpoint,
        Connect,
        ConnectReplication,
        Control,
        CreateAggregate,
        CreateAssembly,
        CreateAsymmetricKey,
        CreateCertificate,
        CreateContract,
        CreateDatabase,
        CreateDatabaseDdlEventNotification,
        CreateDefault,
        CreateFulltextCatalog,
        CreateFunction,
        CreateMessageType,
        CreateProcedure,
        CreateQueue,
        CreateRemoteServiceBinding,
        CreateRole,
        CreateRoute,
        CreateRule,
        CreateSchema,
        CreateSequence,
        CreateService,
        CreateSymmetricKey,
        CreateSynonym,
        CreateTable,
        CreateType,
        CreateView,
        CreateXmlSchemaCollection,
        Delete,
        Execute,
        Impersonate,
        Insert,
        Receive,
        References,
        Select,
        Send,
        Showplan,
        SubscribeQueryNotifications,
        TakeOwnership,
        Update,
        ViewChangeTracking,
        ViewDefinition,
        ViewDatabaseState
    }
}

namespace Quest.Schema.MSSQL.Interfaces.Utils.Languages
{
    /// <summary>A language by its Windows LCID.</summary>
    public enum LanguageLCID
    {
        Neutral = 0,
        German = 1031,
        English = 1033,
        Spanish = 3082,
        French = 1036,
        Italian = 1040,
        Japanese = 1041,
        Russian = 1049,
        /// <summary>
        /// 2057 and 1033 share the primary language 0x09 and differ only in the sublanguage: 0x0809
        /// against 0x0409.
        /// </summary>
        BritishEnglish = 2057
    }
}

namespace Quest.Shared.MSSQL.Types
{
    /// <summary>The SQL Server system types, by system_type_id.</summary>
    public enum NativeTypes
    {
        image = 34,
        text = 35,
        uniqueidentifier = 36,
        date = 40,
        time = 41,
        datetime2 = 42,
        datetimeoffset = 43,
        tinyint = 48,
        smallint = 52,
        /// <summary>
        /// The @ lets the keyword stand as a name; the member's name is still int, as in T-SQL.
        /// </summary>
        @int = 56,
        smalldatetime = 58,
        real = 59,
        money = 60,
        datetime = 61,
        @float = 62,
        sql_variant = 98,
        ntext = 99,
        bit = 104,
        @decimal = 106,
        numeric = 108,
        smallmoney = 122,
        bigint = 127,
        varbinary = 165,
        varchar = 167,
        binary = 173,
        @char = 175,
        timestamp = 189,
        nvarchar = 231,
        nchar = 239,
        /// <summary>
        /// hierarchyid, geometry and geography all have this system_type_id, so it alone does not
        /// tell them apart; their user_type_id does.
        /// </summary>
        udt = 240,
        xml = 241
    }
}
