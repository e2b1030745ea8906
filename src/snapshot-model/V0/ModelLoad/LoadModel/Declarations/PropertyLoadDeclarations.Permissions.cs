using Quest.Schema.Common.ModelLoad.Declarations.PropertyLoaders;
using Quest.Schema.MSSQL.Interfaces;
using Quest.Schema.MSSQL.Interfaces.Divisors;
using Quest.Schema.MSSQL.Snapshot;
using LoadConditions = Quest.Schema.Common.Interfaces.TwoPartDivisor<Quest.Schema.Common.Interfaces.IntervalDivisor<System.Version>, Quest.Schema.Common.Interfaces.TwoPartDivisor<Quest.Schema.Common.Interfaces.ArrayDivisor<Quest.Schema.MSSQL.Interfaces.ServerEngineEditions>, Quest.Schema.Common.Interfaces.ArrayDivisor<Quest.Schema.Common.Interfaces.Snapshot.SnapshotLoadTypes>>>;
using ModelConditions = Quest.Schema.Common.Interfaces.TwoPartDivisor<Quest.Schema.Common.Interfaces.IntervalDivisor<System.Version>, Quest.Schema.Common.Interfaces.ArrayDivisor<Quest.Schema.MSSQL.Interfaces.ServerEngineEditions>>;

namespace Quest.Schema.MSSQL.ModelLoad.LoadModel.Declarations
{
    internal static partial class PropertyLoadDeclarations
    {
        /// <summary>Permission actions (their state is the sub type) and extended properties.</summary>
        private static void FillPermissions(ILoadDivisorConditions<LoadConditions> conditions,
            PropertyLoaderTypeSetGenerator<LoadConditions, ModelConditions, PropertyHolderContext, FieldIndexes, LoadContext> generator)
        {
            var action = generator.GetLoadMethodSetter(ObjType.Infos.PermissionAction);
            action.AddLoadMethod(conditions.All.All.More8, ObjProperty.Infos.SubType, LoadMethods.PermissionAction.SubType);
            action.AddLoadMethod(conditions.All.All.More8, ObjProperty.Infos.Permission, LoadMethods.PermissionAction.Permission);
            action.AddLoadMethod(conditions.FullLoad.All.More8, ObjProperty.Infos.Grantor, LoadMethods.PermissionAction.GrantorFullLoad);
            action.AddLoadMethod(conditions.GranularLoad.All.More8, ObjProperty.Infos.Grantor, LoadMethods.PermissionAction_Grantor_GranularLoadAllMore8);

            var extendedProperty = generator.GetLoadMethodSetter(ObjType.Infos.ExtendedProperty);
            extendedProperty.AddLoadMethod(conditions.All.ExceptAzure.More8, ObjProperty.Infos.Value, LoadMethods.ExtendedProperty.Value);
        }
    }
}
