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
        /// <summary>Assemblies, their files and the CLR objects: types, aggregates, functions, procedures and triggers.</summary>
        private static void FillAssemblies(ILoadDivisorConditions<LoadConditions> conditions,
            PropertyLoaderTypeSetGenerator<LoadConditions, ModelConditions, PropertyHolderContext, FieldIndexes, LoadContext> generator)
        {
            var assembly = generator.GetLoadMethodSetter(ObjType.Infos.Assembly);
            assembly.AddLoadMethod(conditions.All.All.More9, ObjProperty.Infos.Define, LoadMethods.Assembly_Define);
            assembly.AddLoadMethod(conditions.FullLoad.ExceptAzure.More9, ObjProperty.Infos.AuthorizationPrincipal, LoadMethods.Assembly_AuthorizationPrincipal_FullLoadExceptAzureMore9);
            assembly.AddLoadMethod(conditions.GranularLoad.ExceptAzure.More9, ObjProperty.Infos.AuthorizationPrincipal, LoadMethods.Assembly_AuthorizationPrincipal_GranularLoadExceptAzureMore9);
            assembly.AddLoadMethod(conditions.All.All.More9, ObjProperty.Infos.CLRName, LoadMethods.Assembly_CLRName);
            assembly.AddLoadMethod(conditions.All.All.More9, ObjProperty.Infos.IsVisible, LoadMethods.Assembly_IsVisible);
            assembly.AddLoadMethod(conditions.All.All.More9, ObjProperty.Infos.PermissionSet, LoadMethods.Assembly.PermissionSet);

            var assemblyFile = generator.GetLoadMethodSetter(ObjType.Infos.AssemblyFile);
            assemblyFile.AddLoadMethod(conditions.All.ExceptAzure.More9, ObjProperty.Infos.SubType, LoadMethods.AssemblyFile.SubType);
            assemblyFile.AddLoadMethod(conditions.All.ExceptAzure.More9, ObjProperty.Infos.Content, LoadMethods.AssemblyFile_Content);
            assemblyFile.AddLoadMethod(conditions.All.ExceptAzure.More9, ObjProperty.Infos.Name, LoadMethods.AssemblyFileDLL_Name, 3);

            var aggregate = generator.GetLoadMethodSetter(ObjType.Infos.Aggregate);
            aggregate.AddLoadMethod(conditions.FullLoad.ExceptAzure.More9, ObjProperty.Infos.Assembly, LoadMethods.Aggregate_Assembly_FullLoadExceptAzureMore9);
            aggregate.AddLoadMethod(conditions.GranularLoad.ExceptAzure.More9, ObjProperty.Infos.Assembly, LoadMethods.Aggregate_Assembly_GranularLoadExceptAzureMore9);
            aggregate.AddLoadMethod(conditions.FullLoad.ExceptAzure.More9, ObjProperty.Infos.AuthorizationPrincipal, LoadMethods.Aggregate_AuthorizationPrincipal_FullLoadExceptAzureMore9);
            aggregate.AddLoadMethod(conditions.GranularLoad.ExceptAzure.More9, ObjProperty.Infos.AuthorizationPrincipal, LoadMethods.Aggregate_AuthorizationPrincipal_GranularLoadExceptAzureMore9);
            aggregate.AddLoadMethod(conditions.All.ExceptAzure.More9, ObjProperty.Infos.Class, LoadMethods.Aggregate_Class);

            var type = generator.GetLoadMethodSetter(ObjType.Infos.Type);
            type.AddLoadMethod(conditions.All.All.More9, Snapshot.Declarations.LoadScripts.Infos.CLRTypes, ObjProperty.Infos.SubType, LoadMethods.Type.SubType);
            type.AddLoadMethod(conditions.All.All.More9, ObjProperty.Infos.NativeType, LoadMethods.Type.CLR_SystemType, CLRTypes);
            type.AddLoadMethod(conditions.FullLoad.All.More9, ObjProperty.Infos.AuthorizationPrincipal, LoadMethods.TypeCLR_AuthorizationPrincipal_FullLoadAllMore9, CLRTypes);
            type.AddLoadMethod(conditions.GranularLoad.All.More9, ObjProperty.Infos.AuthorizationPrincipal, LoadMethods.TypeCLR_AuthorizationPrincipal_GranularLoadAllMore9, CLRTypes);
            type.AddLoadMethod(conditions.FullLoad.ExceptAzure.More9, ObjProperty.Infos.Assembly, LoadMethods.TypeCLR_Assembly_FullLoadExceptAzureMore9, CLRTypes);
            type.AddLoadMethod(conditions.GranularLoad.ExceptAzure.More9, ObjProperty.Infos.Assembly, LoadMethods.TypeCLR_Assembly_GranularLoadExceptAzureMore9, CLRTypes);
            type.AddLoadMethod(conditions.All.ExceptAzure.More9, ObjProperty.Infos.Class, LoadMethods.TypeCLR_Class_AllExceptAzureMore9, CLRTypes);
            type.AddLoadMethod(conditions.All.ExceptAzure.More9, ObjProperty.Infos.IsBinaryOrdered, LoadMethods.TypeCLR_IsBinaryOrdered_AllExceptAzureMore9, CLRTypes);
            type.AddLoadMethod(conditions.All.ExceptAzure.More9, ObjProperty.Infos.IsFixedLength, LoadMethods.TypeCLR_IsFixedLength_AllExceptAzureMore9, CLRTypes);

            var function = generator.GetLoadMethodSetter(ObjType.Infos.Function);
            function.AddLoadMethod(conditions.FullLoad.ExceptAzure.More9, ObjProperty.Infos.Assembly, LoadMethods.FunctionCLR_Assembly_FullLoadExceptAzureMore9, CLRModules);
            function.AddLoadMethod(conditions.GranularLoad.ExceptAzure.More9, ObjProperty.Infos.Assembly, LoadMethods.FunctionCLR_Assembly_GranularLoadExceptAzureMore9, CLRModules);
            function.AddLoadMethod(conditions.FullLoad.ExceptAzure.More9, ObjProperty.Infos.AuthorizationPrincipal, LoadMethods.FunctionCLR_AuthorizationPrincipal_FullLoadExceptAzureMore9, CLRModules);
            function.AddLoadMethod(conditions.GranularLoad.ExceptAzure.More9, ObjProperty.Infos.AuthorizationPrincipal, LoadMethods.FunctionCLR_AuthorizationPrincipal_GranularLoadExceptAzureMore9, CLRModules);
            function.AddLoadMethod(conditions.FullLoad.ExceptAzure.More9, ObjProperty.Infos.ExecutePrincipal, LoadMethods.FunctionCLR_ExecutePrincipal_FullLoadExceptAzureMore9, CLRModules);
            function.AddLoadMethod(conditions.GranularLoad.ExceptAzure.More9, ObjProperty.Infos.ExecutePrincipal, LoadMethods.FunctionCLR_ExecutePrincipal_GranularLoadExceptAzureMore9, CLRModules);
            function.AddLoadMethod(conditions.All.ExceptAzure.More9, ObjProperty.Infos.ExecutePrincipalType, LoadMethods.FunctionCLR_ExecutePrincipalType, CLRModules);
            function.AddLoadMethod(conditions.All.ExceptAzure.More9, ObjProperty.Infos.Class, LoadMethods.FunctionCLR_Class, CLRModules);
            function.AddLoadMethod(conditions.All.ExceptAzure.More9, ObjProperty.Infos.Method, LoadMethods.FunctionCLR_Method, CLRModules);
            function.AddLoadMethod(conditions.All.ExceptAzure.More9, ObjProperty.Infos.NullOnNullInput, LoadMethods.FunctionCLR_NullOnNullInput, CLRModules);

            var procedure = generator.GetLoadMethodSetter(ObjType.Infos.Procedure);
            procedure.AddLoadMethod(conditions.FullLoad.ExceptAzure.More9, ObjProperty.Infos.Assembly, LoadMethods.ProcedureCLR_Assembly_FullLoadExceptAzureMore9, 67);
            procedure.AddLoadMethod(conditions.GranularLoad.ExceptAzure.More9, ObjProperty.Infos.Assembly, LoadMethods.ProcedureCLR_Assembly_GranularLoadExceptAzureMore9, 67);
            procedure.AddLoadMethod(conditions.FullLoad.ExceptAzure.More9, ObjProperty.Infos.AuthorizationPrincipal, LoadMethods.ProcedureCLR_AuthorizationPrincipal_FullLoadExceptAzureMore9, 67);
            procedure.AddLoadMethod(conditions.GranularLoad.ExceptAzure.More9, ObjProperty.Infos.AuthorizationPrincipal, LoadMethods.ProcedureCLR_AuthorizationPrincipal_GranularLoadExceptAzureMore9, 67);
            procedure.AddLoadMethod(conditions.FullLoad.ExceptAzure.More9, ObjProperty.Infos.ExecutePrincipal, LoadMethods.ProcedureCLR_ExecutePrincipal_FullLoadExceptAzureMore9, 67);
            procedure.AddLoadMethod(conditions.GranularLoad.ExceptAzure.More9, ObjProperty.Infos.ExecutePrincipal, LoadMethods.ProcedureCLR_ExecutePrincipal_GranularLoadExceptAzureMore9, 67);
            procedure.AddLoadMethod(conditions.All.ExceptAzure.More9, ObjProperty.Infos.ExecutePrincipalType, LoadMethods.ProcedureCLR_ExecutePrincipalType, 67);
            procedure.AddLoadMethod(conditions.All.ExceptAzure.More9, ObjProperty.Infos.Class, LoadMethods.ProcedureCLR_Class, 67);
            procedure.AddLoadMethod(conditions.All.ExceptAzure.More9, ObjProperty.Infos.Method, LoadMethods.ProcedureCLR_Method, 67);

            var dmlTrigger = generator.GetLoadMethodSetter(ObjType.Infos.DMLTrigger);
            dmlTrigger.AddLoadMethod(conditions.FullLoad.ExceptAzure.More9, ObjProperty.Infos.Assembly, LoadMethods.DMLTriggerCLR_Assembly_FullLoadExceptAzureMore9, CLRLanguage);
            dmlTrigger.AddLoadMethod(conditions.GranularLoad.ExceptAzure.More9, ObjProperty.Infos.Assembly, LoadMethods.DMLTriggerCLR_Assembly_GranularLoadExceptAzureMore9, CLRLanguage);
            dmlTrigger.AddLoadMethod(conditions.FullLoad.ExceptAzure.More9, ObjProperty.Infos.ExecutePrincipal, LoadMethods.DMLTriggerCLR_ExecutePrincipal_FullLoadExceptAzureMore9, CLRLanguage);
            dmlTrigger.AddLoadMethod(conditions.GranularLoad.ExceptAzure.More9, ObjProperty.Infos.ExecutePrincipal, LoadMethods.DMLTriggerCLR_ExecutePrincipal_GranularLoadExceptAzureMore9, CLRLanguage);
            dmlTrigger.AddLoadMethod(conditions.All.ExceptAzure.More9, ObjProperty.Infos.ExecutePrincipalType, LoadMethods.DMLTriggerCLR_ExecutePrincipalType, CLRLanguage);
            dmlTrigger.AddLoadMethod(conditions.All.ExceptAzure.More9, ObjProperty.Infos.Class, LoadMethods.DMLTriggerCLR_Class, CLRLanguage);
            dmlTrigger.AddLoadMethod(conditions.All.ExceptAzure.More9, ObjProperty.Infos.Method, LoadMethods.DMLTriggerCLR_Method, CLRLanguage);
            dmlTrigger.AddLoadMethod(conditions.All.ExceptAzure.More9, ObjProperty.Infos.IsDisabled, LoadMethods.DMLTriggerCLR_IsDisabled, CLRLanguage);
            dmlTrigger.AddLoadMethod(conditions.All.ExceptAzure.More9, ObjProperty.Infos.IsNotForReplication, LoadMethods.DMLTriggerCLR_IsNotForReplication, CLRLanguage);
            dmlTrigger.AddLoadMethod(conditions.All.ExceptAzure.More9, ObjProperty.Infos.TriggerExecuteType, LoadMethods.DMLTriggerCLR_TriggerExecuteType, CLRLanguage);

            var ddlTrigger = generator.GetLoadMethodSetter(ObjType.Infos.DDLTrigger);
            ddlTrigger.AddLoadMethod(conditions.FullLoad.ExceptAzure.More9, ObjProperty.Infos.Assembly, LoadMethods.DDLTriggerCLR_Assembly_FullLoadExceptAzureMore9, CLRLanguage);
            ddlTrigger.AddLoadMethod(conditions.GranularLoad.ExceptAzure.More9, ObjProperty.Infos.Assembly, LoadMethods.DDLTriggerCLR_Assembly_GranularLoadExceptAzureMore9, CLRLanguage);
            ddlTrigger.AddLoadMethod(conditions.FullLoad.ExceptAzure.More9, ObjProperty.Infos.ExecutePrincipal, LoadMethods.DDLTriggerCLR_ExecutePrincipal_FullLoadExceptAzureMore9, CLRLanguage);
            ddlTrigger.AddLoadMethod(conditions.GranularLoad.ExceptAzure.More9, ObjProperty.Infos.ExecutePrincipal, LoadMethods.DDLTriggerCLR_ExecutePrincipal_GranularLoadExceptAzureMore9, CLRLanguage);
            ddlTrigger.AddLoadMethod(conditions.All.ExceptAzure.More9, ObjProperty.Infos.ExecutePrincipalType, LoadMethods.DDLTriggerCLR_ExecutePrincipalType, CLRLanguage);
            ddlTrigger.AddLoadMethod(conditions.All.ExceptAzure.More9, ObjProperty.Infos.Class, LoadMethods.DDLTriggerCLR_Class, CLRLanguage);
            ddlTrigger.AddLoadMethod(conditions.All.ExceptAzure.More9, ObjProperty.Infos.Method, LoadMethods.DDLTriggerCLR_Method, CLRLanguage);
            ddlTrigger.AddLoadMethod(conditions.All.ExceptAzure.More9, ObjProperty.Infos.IsDisabled, LoadMethods.DDLTriggerCLR_IsDisabled, CLRLanguage);
        }

        /// <summary>The item types of CLR types (user and system) and of CLR functions (the CLR procedure is 67); CLR triggers are 64.</summary>
        private static readonly int[] CLRTypes = { 325, 581 };
        private static readonly int[] CLRModules = { 67, 69 };
        private const int CLRLanguage = 64;
    }
}
