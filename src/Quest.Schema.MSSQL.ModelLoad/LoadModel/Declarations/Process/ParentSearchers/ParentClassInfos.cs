using Quest.Schema.Common.ModelLoad.Load.Declarations.ParentSearchers.ParentClasses;

namespace Quest.Schema.MSSQL.ModelLoad.LoadModel.Declarations.Process.ParentSearchers
{

    internal static class ParentClassInfos
    {
        #region Constructor

        static ParentClassInfos()
        {
            Database = Create(index: 0, beginTreeLevel: 3, _name: "Database");
            Schema = Create(index: 3, _name: "Schema", searchLevelTypes: new[] { 2621440 });
            DatabasePrincipal = Create(index: 4, _name: "DatabasePrincipal", searchLevelTypes: new[] { 17039360 });
            Assembly = Create(index: 5, _name: "Assembly", searchLevelTypes: new[] { 655360 });
            Type = Create(index: 6, _name: "Type", searchLevelTypes: new[] { 3145728 });
            XmlSchemaCollection = Create(index: 10, _name: "XMLSchemaCollection", searchLevelTypes: new[] { 8519680 });
            MessageType = Create(index: 15, _name: "MessageType", searchLevelTypes: new[] { 83886080 });
            Contract = Create(index: 16, _name: "Contract", searchLevelTypes: new[] { 100663296 });
            Service = Create(index: 17, _name: "Service", searchLevelTypes: new[] { 134283264 });
            RemoteServiceBinding = Create(index: 18, _name: "RemoteServiceBinding", searchLevelTypes: new[] { 134348800 });
            Route = Create(index: 19, _name: "Route", searchLevelTypes: new[] { 134479872 });
            Dataspace = Create(index: 20, _name: "Dataspace", searchLevelTypes: new[] { 1074003968 });
            PartitionFunction = Create(index: 21, _name: "PartitionFunction", searchLevelTypes: new[] { 2162688 });
            DatabaseFile = Create(index: 22, _name: "DatabaseFile", searchLevelTypes: new[] { 68157440 });
            FullTextCatalog = Create(index: 23, _name: "FullTextCatalog", searchLevelTypes: new[] { 69206016 });
            SymmetricKey = Create(index: 24, _name: "SymmetricKey", searchLevelTypes: new[] { 35651584 });
            Certificate = Create(index: 25, _name: "Certificate", searchLevelTypes: new[] { 1179648 });
            AsymmetricKey = Create(index: 26, _name: "AsymmetricKey", searchLevelTypes: new[] { 1114112 });
            Object = Create(index: 1, _name: "Object", searchLevelTypes: new[] { 537395200 });
            Parameter = Create(index: 2, _name: "Parameter", searchLevelTypes: new[] { 1073807360, 16842752 });
            Index = Create(index: 7, _name: "Index", searchLevelTypes: new[] { 570425344, 12582912 });
            Column = Create(index: 10001, _name: "Column", searchLevelTypes: new[] { 570425344, 8912896 });
        }

        #endregion
        #region Constants & Fields

        public static readonly ParentClassInfoDictionary Dictionary = new ParentClassInfoDictionary("ParentClasses");
        public static readonly ParentClassInfo Database;
        public static readonly ParentClassInfo Object;
        public static readonly ParentClassInfo Parameter;
        public static readonly ParentClassInfo Schema;
        public static readonly ParentClassInfo DatabasePrincipal;
        public static readonly ParentClassInfo Assembly;
        public static readonly ParentClassInfo Type;
        public static readonly ParentClassInfo Index;
        public static readonly ParentClassInfo XmlSchemaCollection;
        public static readonly ParentClassInfo Dataspace;
        public static readonly ParentClassInfo PartitionFunction;
        public static readonly ParentClassInfo Certificate;
        public static readonly ParentClassInfo AsymmetricKey;
        public static readonly ParentClassInfo Column;
        public static readonly ParentClassInfo SymmetricKey;
        public static readonly ParentClassInfo FullTextCatalog;
        public static readonly ParentClassInfo MessageType;
        public static readonly ParentClassInfo Contract;
        public static readonly ParentClassInfo Service;
        public static readonly ParentClassInfo RemoteServiceBinding;
        public static readonly ParentClassInfo Route;
        public static readonly ParentClassInfo DatabaseFile;

        #endregion
        #region Private Methods

        private static ParentClassInfo Create(short index, string _name, params int[] searchLevelTypes)
        {
            return Create(index, 4, _name, searchLevelTypes);
        }

        private static ParentClassInfo Create(short index, byte beginTreeLevel, string _name, params int[] searchLevelTypes)
        {
            return new ParentClassInfo(index, _name, beginTreeLevel, searchLevelTypes, ParentClassInfos.Dictionary);
        }

        #endregion
    }
}
