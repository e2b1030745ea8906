namespace Quest.Schema.MSSQL.ModelLoad.LoadModel.Declarations.ExtraObjects {
    using Quest.Schema.MSSQL.Interfaces;
    using Quest.Schema.MSSQL.ModelLoad.LoadModel;

    internal static partial class ExtraObjectsFillMethods {
        /// <summary>SQL Server 2000: the owner sys of the system types, which no database principal holds.</summary>
        public static void FillSysOwner(LoadContext context) {
            // The owner is also registered under the sys schema id, so objects that refer to that
            // id resolve to this owner.
            var obj = context.Model.Add(3, ObjType.Infos.Owner.Index, LoadDefaults.SysSchemaName, null);
            context.AddObjectToIdDictionary(obj.Item, LoadDefaults.SysSchemaId);
        }
    }
}
