/*
 * Builds a fixed registry of parent class descriptors. Each descriptor has a numeric index, a
 * name, the tree level where its search begins, and the object types to search for. The static
 * constructor creates every entry through two Create overloads, each built with a reference to the
 * shared Dictionary, and the fields expose each entry by name. Database alone starts at tree level
 * 3; every other entry uses the default of 4.
 */
using Quest.Schema.MSSQL.Interfaces;
using Quest.Schema.Common.ModelLoad.Load.Declarations.ParentSearchers.ParentClasses;

namespace Quest.Schema.MSSQL.ModelLoad.LoadModel.Declarations.Process.ParentSearchers
{

    internal static class ParentClassInfos
    {
        #region Constructor

        /// <summary>
        /// Static field initializers run before this body, so Dictionary already exists when Create
        /// passes it to each ParentClassInfo. Creation order does not follow index order: Object
        /// (1), Parameter (2), Index (7) and Column (10001) are created last.
        /// </summary>
        static ParentClassInfos()
        {
            // Database passes no searchLevelTypes, so its params array is empty and only its
            // beginTreeLevel of 3 sets it apart.
            Database = Create(index: 0, beginTreeLevel: 3, _name: "Database");
            Schema = Create(index: 3, _name: "Schema", searchLevelTypes: new[] { ObjType.Infos.Schema.Index });
            DatabasePrincipal = Create(index: 4, _name: "DatabasePrincipal", searchLevelTypes: new[] { ObjType.Infos.DatabasePrincipal.Index });
            Assembly = Create(index: 5, _name: "Assembly", searchLevelTypes: new[] { ObjType.Infos.Assembly.Index });
            Type = Create(index: 6, _name: "Type", searchLevelTypes: new[] { ObjType.Infos.Type.Index });
            // The name string is written "XMLSchemaCollection", which is not the same casing as
            // the field XmlSchemaCollection.
            XmlSchemaCollection = Create(index: 10, _name: "XMLSchemaCollection", searchLevelTypes: new[] { ObjType.Infos.XmlSchemaCollection.Index });
            // MessageType, Contract, Service, RemoteServiceBinding, Route and DatabaseFile give
            // their search level types as literal numbers instead of ObjType.Infos values.
            MessageType = Create(index: 15, _name: "MessageType", searchLevelTypes: new[] { 83886080 });
            Contract = Create(index: 16, _name: "Contract", searchLevelTypes: new[] { 100663296 });
            Service = Create(index: 17, _name: "Service", searchLevelTypes: new[] { 134283264 });
            RemoteServiceBinding = Create(index: 18, _name: "RemoteServiceBinding", searchLevelTypes: new[] { 134348800 });
            Route = Create(index: 19, _name: "Route", searchLevelTypes: new[] { 134479872 });
            Dataspace = Create(index: 20, _name: "Dataspace", searchLevelTypes: new[] { ObjType.Infos.Dataspace.Index });
            PartitionFunction = Create(index: 21, _name: "PartitionFunction", searchLevelTypes: new[] { ObjType.Infos.PartitionFunction.Index });
            DatabaseFile = Create(index: 22, _name: "DatabaseFile", searchLevelTypes: new[] { 68157440 });
            FullTextCatalog = Create(index: 23, _name: "FullTextCatalog", searchLevelTypes: new[] { ObjType.Infos.FullTextCatalog.Index });
            SymmetricKey = Create(index: 24, _name: "SymmetricKey", searchLevelTypes: new[] { ObjType.Infos.SymmetricKey.Index });
            Certificate = Create(index: 25, _name: "Certificate", searchLevelTypes: new[] { ObjType.Infos.Certificate.Index });
            AsymmetricKey = Create(index: 26, _name: "AsymmetricKey", searchLevelTypes: new[] { ObjType.Infos.AsymmetricKey.Index });
            Object = Create(index: 1, _name: "Object", searchLevelTypes: new[] { ObjType.Infos.Object.Index });
            // Parameter, Index and Column each list two search level types, kept in the order
            // written.
            Parameter = Create(index: 2, _name: "Parameter", searchLevelTypes: new[] { ObjType.Infos.ParameterContained.Index, ObjType.Infos.Parameter.Index });
            Index = Create(index: 7, _name: "Index", searchLevelTypes: new[] { ObjType.Infos.ColumnContainer.Index, ObjType.Infos.Index.Index });
            // Column's index 10001 lies far outside the 0 to 26 range of the other entries; all 22
            // indexes in this constructor are distinct.
            Column = Create(index: 10001, _name: "Column", searchLevelTypes: new[] { ObjType.Infos.ColumnContainer.Index, ObjType.Infos.Column.Index });
        }

        #endregion
        #region Constants & Fields

        /// <summary>
        /// Declared with an initializer so that it is set before the static constructor runs; every
        /// entry is created with this one dictionary.
        /// </summary>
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

        /// <summary>
        /// Short form used by every entry except Database; it fixes beginTreeLevel at 4.
        /// </summary>
        private static ParentClassInfo Create(short index, string _name, params int[] searchLevelTypes)
        {
            return Create(index, 4, _name, searchLevelTypes);
        }

        /// <summary>
        /// Full form. index is a short and beginTreeLevel a byte, so a value like 10001 fits, but
        /// indexes must stay within short range and tree levels within 0 to 255.
        /// </summary>
        private static ParentClassInfo Create(short index, byte beginTreeLevel, string _name, params int[] searchLevelTypes)
        {
            // The argument order differs from this method's own: the ParentClassInfo constructor
            // takes the name before beginTreeLevel.
            return new ParentClassInfo(index, _name, beginTreeLevel, searchLevelTypes, ParentClassInfos.Dictionary);
        }

        #endregion
    }
}
