using Quest.Schema.Common.Interfaces.Types;

namespace Quest.Schema.MSSQL.Interfaces
{
    /// <summary>
    /// The MSSQL object types. A type index has the main type in its high 16 bits (two of bits 16-27 set) and the item type
    /// in its low bits: sub type (bits 0-4), language (64 CLR, 128 SQL), define (256 system, 512 user). Search types (bit 29
    /// or 30 set) stand for groups of main types that share an id or name space.
    /// </summary>
    public static class ObjType
    {
        /// <summary>
        /// Static readonly fields are set in text order, so every type a search type lists must be
        /// declared above that search type. One declared below it would still be null when the list
        /// is built.
        /// </summary>
        public static class Infos
        {
            /// <summary>
            /// 393216 is 0x60000: bits 17 and 18 are set and the low 16 bits are zero, so the index
            /// names a main type with no item type.
            /// </summary>
            public static readonly TypeInfo Server = new TypeInfo(393216, "Server");
            public static readonly TypeInfo Database = new TypeInfo(589824, "Database");
            public static readonly TypeInfo Assembly = new TypeInfo(655360, "Assembly");
            public static readonly TypeInfo AssemblyFile = new TypeInfo(786432, "AssemblyFile");
            public static readonly TypeInfo AsymmetricKey = new TypeInfo(1114112, "AsymmetricKey");
            public static readonly TypeInfo Certificate = new TypeInfo(1179648, "Certificate");
            public static readonly TypeInfo FileGroup = new TypeInfo(1310720, "FileGroup");
            public static readonly TypeInfo PartitionFunction = new TypeInfo(2162688, "PartitionFunction");
            public static readonly TypeInfo Schema = new TypeInfo(2621440, "Schema");
            public static readonly TypeInfo Type = new TypeInfo(3145728, "Type");
            public static readonly TypeInfo Default = new TypeInfo(4259840, "Default");
            public static readonly TypeInfo Function = new TypeInfo(4325376, "Function");
            public static readonly TypeInfo Rule = new TypeInfo(4718592, "Rule");
            public static readonly TypeInfo Table = new TypeInfo(6291456, "Table");
            public static readonly TypeInfo XmlSchemaCollection = new TypeInfo(8519680, "XmlSchemaCollection");
            public static readonly TypeInfo Column = new TypeInfo(8912896, "Column");
            public static readonly TypeInfo ForeignKey = new TypeInfo(10485760, "ForeignKey");
            public static readonly TypeInfo Index = new TypeInfo(12582912, "Index");
            public static readonly TypeInfo Parameter = new TypeInfo(16842752, "Parameter");
            public static readonly TypeInfo DatabasePrincipal = new TypeInfo(17039360, "DatabasePrincipal");
            public static readonly TypeInfo ServerPrincipal = new TypeInfo(17301504, "ServerPrincipal");
            public static readonly TypeInfo PermissionHolder = new TypeInfo(18874368, "PermissionHolder");
            public static readonly TypeInfo FederationDistribution = new TypeInfo(33816576, "FederationDistribution");
            public static readonly TypeInfo Owner = new TypeInfo(34078720, "Owner");
            public static readonly TypeInfo Key = new TypeInfo(34603008, "Key");
            public static readonly TypeInfo SymmetricKey = new TypeInfo(35651584, "SymmetricKey");
            public static readonly TypeInfo DefaultDRI = new TypeInfo(50331648, "DefaultDRI");
            public static readonly TypeInfo NumberedProcedure = new TypeInfo(67371008, "NumberedProcedure");
            public static readonly TypeInfo FullTextCatalog = new TypeInfo(69206016, "FullTextCatalog");
            public static readonly TypeInfo FullTextStopList = new TypeInfo(138412032, "FullTextStopList");
            public static readonly TypeInfo FullTextStopLanguage = new TypeInfo(201326592, "FullTextStopLanguage");
            public static readonly TypeInfo Aggregate = new TypeInfo(196608, "Aggregate");
            public static readonly TypeInfo Check = new TypeInfo(327680, "Check");
            public static readonly TypeInfo Credential = new TypeInfo(8454144, "Credential");
            public static readonly TypeInfo DatabasePrincipalAlias = new TypeInfo(33619968, "DatabasePrincipalAlias");
            public static readonly TypeInfo DDLTrigger = new TypeInfo(67174400, "DDLTrigger");
            public static readonly TypeInfo DMLTrigger = new TypeInfo(2228224, "DMLTrigger");
            public static readonly TypeInfo ExtendedProperty = new TypeInfo(16908288, "ExtendedProperty");
            public static readonly TypeInfo Federation = new TypeInfo(33685504, "Federation");
            public static readonly TypeInfo FullTextIndex = new TypeInfo(67239936, "FullTextIndex");
            public static readonly TypeInfo FullTextIndexColumn = new TypeInfo(2359296, "FullTextIndexColumn");
            public static readonly TypeInfo FullTextStopWord = new TypeInfo(4456448, "FullTextStopWord");
            public static readonly TypeInfo PartitionParameter = new TypeInfo(8650752, "PartitionParameter");
            public static readonly TypeInfo PartitionScheme = new TypeInfo(1572864, "PartitionScheme");
            public static readonly TypeInfo PermissionAction = new TypeInfo(67633152, "PermissionAction");
            public static readonly TypeInfo Procedure = new TypeInfo(134742016, "Procedure");
            public static readonly TypeInfo Queue = new TypeInfo(5242880, "Queue");
            public static readonly TypeInfo RoleMember = new TypeInfo(9437184, "RoleMember");
            public static readonly TypeInfo Sequence = new TypeInfo(17825792, "Sequence");
            public static readonly TypeInfo Statistic = new TypeInfo(135266304, "Statistic");
            public static readonly TypeInfo Synonym = new TypeInfo(136314880, "Synonym");
            /// <summary>
            /// The search types below each set bit 29 or 30 plus one more bit. Object's 537395200
            /// is 536870912 (bit 29) plus 524288 (bit 19), and AnyDefault's 541130752 is bit 29
            /// plus Default's own 4259840.
            /// </summary>
            public static readonly TypeInfo View = new TypeInfo(20971520, "View");

            #region Search types

            /// <summary>The objects with an object_id (sys.objects).</summary>
            public static readonly TypeInfo Object = new TypeInfo(537395200, "Object", Table, View, Procedure, Function, Aggregate, DMLTrigger, Synonym,
                Sequence, Default, Rule, Queue, Key, ForeignKey, Check, DefaultDRI);

            /// <summary>The objects that have columns and indexes.</summary>
            public static readonly TypeInfo ColumnContainer = new TypeInfo(570425344, "ColumnContainer", Table, View, Function, Type);

            /// <summary>The objects that have parameters.</summary>
            public static readonly TypeInfo ParameterContained = new TypeInfo(1073807360, "ParameterContained", Procedure, Function, Aggregate);

            /// <summary>The objects whose bodies the ObjectBodies script gives.</summary>
            public static readonly TypeInfo BodyContainedObject = new TypeInfo(537919488, "BodyContainedObject", Procedure, Function, View, DMLTrigger,
                DDLTrigger, Default, Rule, Check, DefaultDRI);

            /// <summary>The defaults: bound defaults in schemas and the DRI defaults of columns.</summary>
            public static readonly TypeInfo AnyDefault = new TypeInfo(541130752, "AnyDefault", Default, DefaultDRI);

            /// <summary>The constraints of a table.</summary>
            public static readonly TypeInfo Constraint = new TypeInfo(538968064, "Constraint", Key, ForeignKey, Check, DefaultDRI);

            /// <summary>Where data are stored: file groups and partition schemes.</summary>
            public static readonly TypeInfo Dataspace = new TypeInfo(1074003968, "Dataspace", FileGroup, PartitionScheme);

            /// <summary>The objects a synonym may stand for.</summary>
            public static readonly TypeInfo SchemaObject = new TypeInfo(1074266112, "SchemaObject", Table, View, Procedure, Function, Aggregate);

            /// <summary>The objects the names in a DDL trigger's body may refer to.</summary>
            public static readonly TypeInfo DDLTriggerBodyObject = new TypeInfo(1090519040, "DDLTriggerBodyObject", Table, View, Function, Procedure, Synonym, Sequence, Type);

            /// <summary>The objects the names in a function's body may refer to.</summary>
            public static readonly TypeInfo FunctionBodyObject = new TypeInfo(1082130432, "FunctionBodyObject", Table, View, Function, Synonym, Sequence, Type);

            /// <summary>The objects the names in a procedure's body may refer to.</summary>
            public static readonly TypeInfo ProcedureBodyObject = new TypeInfo(1073758208, "ProcedureBodyObject", Table, View, Function, Procedure, Synonym, Sequence, Type);

            /// <summary>The objects the names in a view's body may refer to.</summary>
            public static readonly TypeInfo ViewBodyObject = new TypeInfo(1077936128, "ViewBodyObject", Table, View, Function, Synonym);

            /// <summary>The objects the names in a DML trigger's body may refer to.</summary>
            public static readonly TypeInfo DMLTriggerBodyObject = new TypeInfo(1073774592, "DMLTriggerBodyObject", Table, View, Function, Procedure, Synonym, Sequence, Type);

            /// <summary>The objects the expression of a default constraint may refer to.</summary>
            public static readonly TypeInfo DefaultBodyObject = new TypeInfo(1140850688, "DefaultBodyObject", Function, Sequence);

            /// <summary>The objects the expression of a check or a computed column may refer to (the table's columns first).</summary>
            public static readonly TypeInfo ObjectPartBodyObject = new TypeInfo(536903680, "ObjectPartBodyObject", Column, Function);

            #endregion
        }

        public static class TypeIndex
        {
            /// <summary>
            /// Index equals Infos.Index. FullTextIndexColumn below is Infos.Column's index, not
            /// Infos.FullTextIndexColumn's 2359296.
            /// </summary>
            public const int Index = 12582912;

            /// <summary>The column a full-text index column stands for.</summary>
            public const int FullTextIndexColumn = 8912896;
        }

        public static class Id
        {
            /// <summary>
            /// PermissionHolder here is the DatabasePrincipal index. The index of the
            /// PermissionHolder item type itself (Infos.PermissionHolder, 18874368) is
            /// PermissionCase.
            /// </summary>
            public const int DatabasePrincipal = 17039360;

            /// <summary>The type of the principals permissions are granted to.</summary>
            public const int PermissionHolder = DatabasePrincipal;

            /// <summary>The type of the permission holder items.</summary>
            public const int PermissionCase = 18874368;

            /// <summary>The principals that may own schemas.</summary>
            public const int SchemaOwner = DatabasePrincipal;
        }

        public static class Types
        {
            public const int Rule = 4718592;
            public const int Default = 4259840;
        }

        public static class Schemas
        {
            /// <summary>
            /// 34078720 is the Owner index (Infos.Owner), not Infos.Schema's 2621440. The same
            /// holds for the other Schema constants in this file.
            /// </summary>
            public const int Schema = 34078720;
        }

        public static class SystemObjects
        {
            /// <summary>The tree level of database children, where references to them start.</summary>
            public const byte System = 4;

            /// <summary>
            /// The DatabasePrincipal index, as in Id and TypeIds.
            /// </summary>
            public const int Root = 17039360;
        }

        public static class Define
        {
            /// <summary>
            /// This is bit 8 of the item type, the same bit as
            /// ServerObjectTypes.InstallerDefFsObject.
            /// </summary>
            public const int SystemDefine = 256;

            public enum LEVEL : byte
            {
                DatabasePrincipals = 3,
                Database = 4
            }

            /// <summary>True for the type indexes of system (installer-defined) objects.</summary>
            public static bool IsSystem(int typeIndex)
            {
                // Only bit 8 is tested. An index with no item type, such as Infos.Table's, is
                // never system, and 512 (user) alone gives false too.
                return (typeIndex & SystemDefine) == SystemDefine;
            }
        }
    }

    /// <summary>The groups of tree children (a type or search type) that items are looked up in.</summary>
    public static class ObjTreeGroups
    {
        /// <summary>
        /// Each group is a literal copy of an Infos index: Owners is Owner, Objects the Object
        /// search type, Constraints the Constraint search type, and FullTextIndexes the
        /// FullTextIndex type.
        /// </summary>
        public const int Owners = 34078720;
        public const int Objects = 537395200;
        public const int Constraints = 538968064;
        public const int FullTextIndexes = 67239936;
    }

    /// <summary>
    /// 34603011 is Key's 34603008 plus 3 in the sub type bits, so keys of other sub types do not
    /// equal it.
    /// </summary>
    public enum ConstraintObjTypes
    {
        /// <summary>A primary key (a key of sub type 3).</summary>
        Key = 34603011
    }

    #region The type indexes under the names other parts of the product give them

    /// <summary>
    /// These are literals equal to indexes in ObjType.Infos. Renumbering a type there does not
    /// carry over here, so both must change together.
    /// </summary>
    public static class TypeIds
    {
        public const int Login = 17301504;
        public const int DatabasePrincipal = 17039360;
    }

    public static class SearchLevelIndicies
    {
        public const byte ServerModel_Login = 3;
        public const byte ServerModel_DatabasePrincipal = 4;
    }

    public static class SearchLevelsCount
    {
        /// <summary>The begin level of a reference to a database child named with the three levels above it (server, database).</summary>
        public const byte Three = 4;
    }

    public static class SearchLevelTypes
    {
        public const byte Model = 4;
    }

    public static class SearchIds
    {
        public const int XMLSchema = 8519680;
        public const int Schema = 34078720;
        public const int PRTN_FUNC = 2162688;
        public const int User = 17039360;
    }

    public static class ObjectTypes
    {
        public const int User = 17039360;
        public const int Filegroup = 1310720;
        public const int FullTextCatalog = 69206016;
        public const int FullTextStopList = 138412032;
    }

    public static class ServerObjectTypes
    {
        public const int DatabasePrincipal = 17039360;
        public const int Assembly = 655360;
        public const int DataType = 3145728;
        public const int Schema = 34078720;
        public const int FileGroup = 1310720;
        /// <summary>
        /// 1310720 | 512 | 5 = 1311237: the file group main type, user defined (512), sub type 5.
        /// ApplicationDefFsObject may be used before its declaration, as constants do not depend on
        /// text order.
        /// </summary>
        public const int FileStreamFileGroup = FileGroup | ApplicationDefFsObject | 5;
        public const int PartitionScheme = 1572864;
        public const int InstallerDefFsObject = 256;
        public const int ApplicationDefFsObject = 512;
    }

    public static class DbObjectsTypes
    {
        public const int Schema_for_Schema = 34078720;
        public const int Table_in_Schema = 6291456;
        public const int Index_for_Table = 12582912;
        public const int Default_in_Database_and_Any_Other_Level = 541130752;
    }

    /// <summary>
    /// Default here is the AnyDefault search type (541130752, as in DbObjectsTypes), while Rule and
    /// Index are plain main types.
    /// </summary>
    public static class ObjectIndexTypes
    {
        /// <summary>A bound default or a DRI default.</summary>
        public const int Default = 541130752;
        public const int Rule = 4718592;
        public const int Index = 12582912;
        public const int Principal = 17039360;
    }

    public static class ModelEntityKind
    {
        public const int Assembly = 655360;
    }

    #endregion
}
