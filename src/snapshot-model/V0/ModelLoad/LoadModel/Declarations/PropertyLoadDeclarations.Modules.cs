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
        /// <summary>Views, SQL procedures and functions, numbered procedures, triggers, parameters and the module bodies (ObjectBodies rows).</summary>
        private static void FillModules(ILoadDivisorConditions<LoadConditions> conditions,
            PropertyLoaderTypeSetGenerator<LoadConditions, ModelConditions, PropertyHolderContext, FieldIndexes, LoadContext> generator)
        {
            var bodies = Snapshot.Declarations.LoadScripts.Infos.ObjectBodies;

            var view = generator.GetLoadMethodSetter(ObjType.Infos.View);
            view.AddLoadMethod(conditions.FullLoad.All.More9, ObjProperty.Infos.AuthorizationPrincipal, LoadMethods.View_AuthorizationPrincipal_FullLoadAllMore9);
            view.AddLoadMethod(conditions.GranularLoad.All.More9, ObjProperty.Infos.AuthorizationPrincipal, LoadMethods.View_AuthorizationPrincipal_GranularLoadAllMore9);
            view.AddLoadMethod(conditions.All.All.More9, bodies, ObjProperty.Infos.Body, LoadMethods.View_Body_AllAllMore9);
            view.AddLoadMethod(conditions.All.All.More8, bodies, ObjProperty.Infos.AnsiNulls, LoadMethods.View_AnsiNulls);
            view.AddLoadMethod(conditions.All.All.More8, bodies, ObjProperty.Infos.QuotedIdentifier, LoadMethods.View_QuotedIdentifier);
            view.AddLoadMethod(conditions.All.ExceptAzure.More8, bodies, ObjProperty.Infos.Encrypted, LoadMethods.View_Encrypted_AllExceptAzureMore8);
            view.AddLoadMethod(conditions.All.All.More8, bodies, ObjProperty.Infos.Schemabound, LoadMethods.View_Schemabound_AllAllMore8);

            var procedure = generator.GetLoadMethodSetter(ObjType.Infos.Procedure);
            procedure.AddLoadMethod(conditions.All.All.More8, ObjProperty.Infos.SubType, LoadMethods.Procedure.SubType);
            procedure.AddLoadMethod(conditions.FullLoad.All.More9, ObjProperty.Infos.AuthorizationPrincipal, LoadMethods.ProcedureSQL_AuthorizationPrincipal_FullLoadAllMore9, SQLModules);
            procedure.AddLoadMethod(conditions.GranularLoad.All.More9, ObjProperty.Infos.AuthorizationPrincipal, LoadMethods.ProcedureSQL_AuthorizationPrincipal_GranularLoadAllMore9, SQLModules);
            procedure.AddLoadMethod(conditions.All.All.More9, bodies, ObjProperty.Infos.Body, LoadMethods.ProcedureSQL_Body_AllAllMore9, SQLModules);
            procedure.AddLoadMethod(conditions.All.All.More8, bodies, ObjProperty.Infos.AnsiNulls, LoadMethods.ProcedureSQL_AnsiNulls, SQLModules);
            procedure.AddLoadMethod(conditions.All.All.More8, bodies, ObjProperty.Infos.QuotedIdentifier, LoadMethods.ProcedureSQL_QuotedIdentifier, SQLModules);
            procedure.AddLoadMethod(conditions.All.All.More8, bodies, ObjProperty.Infos.Encrypted, LoadMethods.ProcedureSQL_Encrypted_AllAllMore8, SQLModules);
            procedure.AddLoadMethod(conditions.FullLoad.All.More9, bodies, ObjProperty.Infos.ExecutePrincipal, LoadMethods.ProcedureSQL_ExecutePrincipal_FullLoadAllMore9, SQLModules);
            procedure.AddLoadMethod(conditions.GranularLoad.All.More9, bodies, ObjProperty.Infos.ExecutePrincipal, LoadMethods.ProcedureSQL_ExecutePrincipal_GranularLoadAllMore9, SQLModules);
            procedure.AddLoadMethod(conditions.All.All.More9, bodies, ObjProperty.Infos.ExecutePrincipalType, LoadMethods.ProcedureSQL_ExecutePrincipalType, SQLModules);

            var numberedProcedure = generator.GetLoadMethodSetter(ObjType.Infos.NumberedProcedure);
            numberedProcedure.AddLoadMethod(conditions.All.All.Only8, bodies, ObjProperty.Infos.AnsiNulls, LoadMethods.NumberedProcedure_AnsiNulls_AllAllOnly8);
            numberedProcedure.AddLoadMethod(conditions.All.All.Only8, bodies, ObjProperty.Infos.QuotedIdentifier, LoadMethods.NumberedProcedure_QuotedIdentifier_AllAllOnly8);
            numberedProcedure.AddLoadMethod(conditions.All.All.Only8, bodies, ObjProperty.Infos.Encrypted, LoadMethods.NumberedProcedure_Encrypted_AllAllOnly8);
            numberedProcedure.AddLoadMethod(conditions.All.ExceptAzure.More9, ObjProperty.Infos.Body, LoadMethods.NumberedProcedure_Body_AllExceptAzureMore9);
            numberedProcedure.AddLoadMethod(conditions.All.ExceptAzure.More9, ObjProperty.Infos.AnsiNulls, LoadMethods.NumberedProcedure_AnsiNulls_AllExceptAzureMore9);
            numberedProcedure.AddLoadMethod(conditions.All.ExceptAzure.More9, ObjProperty.Infos.QuotedIdentifier, LoadMethods.NumberedProcedure_QuotedIdentifier_AllExceptAzureMore9);
            numberedProcedure.AddLoadMethod(conditions.All.ExceptAzure.More9, ObjProperty.Infos.Encrypted, LoadMethods.NumberedProcedure_Encrypted_AllExceptAzureMore9);

            var function = generator.GetLoadMethodSetter(ObjType.Infos.Function);
            function.AddLoadMethod(conditions.All.All.More8, ObjProperty.Infos.SubType, LoadMethods.Function.SubType);
            function.AddLoadMethod(conditions.All.All.More8, ObjProperty.Infos.Inline, LoadMethods.Function.Inline, SQLModules);
            function.AddLoadMethod(conditions.FullLoad.All.More9, ObjProperty.Infos.AuthorizationPrincipal, LoadMethods.FunctionSQL_AuthorizationPrincipal_FullLoadAllMore9, SQLModules);
            function.AddLoadMethod(conditions.GranularLoad.All.More9, ObjProperty.Infos.AuthorizationPrincipal, LoadMethods.FunctionSQL_AuthorizationPrincipal_GranularLoadAllMore9, SQLModules);
            function.AddLoadMethod(conditions.All.All.More9, bodies, ObjProperty.Infos.Body, LoadMethods.FunctionSQL_Body_AllAllMore9, SQLModules);
            function.AddLoadMethod(conditions.All.All.More8, bodies, ObjProperty.Infos.AnsiNulls, LoadMethods.FunctionSQL_AnsiNulls, SQLModules);
            function.AddLoadMethod(conditions.All.All.More8, bodies, ObjProperty.Infos.QuotedIdentifier, LoadMethods.FunctionSQL_QuotedIdentifier, SQLModules);
            function.AddLoadMethod(conditions.All.All.More8, bodies, ObjProperty.Infos.Encrypted, LoadMethods.FunctionSQL_Encrypted, SQLModules);
            function.AddLoadMethod(conditions.All.All.More8, bodies, ObjProperty.Infos.Schemabound, LoadMethods.FunctionSQL_Schemabound, SQLModules);
            function.AddLoadMethod(conditions.All.All.More9, bodies, ObjProperty.Infos.NullOnNullInput, LoadMethods.FunctionSQL_NullOnNullInput, SQLModules);
            function.AddLoadMethod(conditions.FullLoad.All.More9, bodies, ObjProperty.Infos.ExecutePrincipal, LoadMethods.FunctionSQL_ExecutePrincipal_FullLoadAllMore9, SQLModules);
            function.AddLoadMethod(conditions.GranularLoad.All.More9, bodies, ObjProperty.Infos.ExecutePrincipal, LoadMethods.FunctionSQL_ExecutePrincipal_GranularLoadAllMore9, SQLModules);
            function.AddLoadMethod(conditions.All.All.More9, bodies, ObjProperty.Infos.ExecutePrincipalType, LoadMethods.FunctionSQL_ExecutePrincipalType, SQLModules);

            var dmlTrigger = generator.GetLoadMethodSetter(ObjType.Infos.DMLTrigger);
            dmlTrigger.AddLoadMethod(conditions.All.All.More8, ObjProperty.Infos.IsDisabled, LoadMethods.DMLTriggerSQL_IsDisabled, SQLLanguage);
            dmlTrigger.AddLoadMethod(conditions.All.All.More8, ObjProperty.Infos.IsNotForReplication, LoadMethods.DMLTriggerSQL_IsNotForReplication, SQLLanguage);
            dmlTrigger.AddLoadMethod(conditions.All.All.More8, ObjProperty.Infos.TriggerExecuteType, LoadMethods.DMLTriggerSQL_TriggerExecuteType, SQLLanguage);
            dmlTrigger.AddLoadMethod(conditions.All.All.More8, bodies, ObjProperty.Infos.Body, LoadMethods.DMLTriggerSQL_Body, SQLLanguage);
            dmlTrigger.AddLoadMethod(conditions.All.All.More8, bodies, ObjProperty.Infos.AnsiNulls, LoadMethods.DMLTriggerSQL_AnsiNulls, SQLLanguage);
            dmlTrigger.AddLoadMethod(conditions.All.All.More8, bodies, ObjProperty.Infos.QuotedIdentifier, LoadMethods.DMLTriggerSQL_QuotedIdentifier, SQLLanguage);
            dmlTrigger.AddLoadMethod(conditions.FullLoad.All.More8, bodies, ObjProperty.Infos.Encrypted, LoadMethods.DMLTriggerSQL_Encrypted_FullLoadAllMore8, SQLLanguage);
            dmlTrigger.AddLoadMethod(conditions.GranularLoad.All.More8, bodies, ObjProperty.Infos.Encrypted, LoadMethods.DMLTriggerSQL_Encrypted_GranularLoadAllMore8, SQLLanguage);
            dmlTrigger.AddLoadMethod(conditions.FullLoad.All.More9, bodies, ObjProperty.Infos.ExecutePrincipal, LoadMethods.DMLTriggerSQL_ExecutePrincipal_FullLoadAllMore9, SQLLanguage);
            dmlTrigger.AddLoadMethod(conditions.GranularLoad.All.More9, bodies, ObjProperty.Infos.ExecutePrincipal, LoadMethods.DMLTriggerSQL_ExecutePrincipal_GranularLoadAllMore9, SQLLanguage);
            dmlTrigger.AddLoadMethod(conditions.FullLoad.All.More9, bodies, ObjProperty.Infos.ExecutePrincipalType, LoadMethods.DMLTriggerSQL_ExecutePrincipalType_FullLoadAllMore9, SQLLanguage);
            dmlTrigger.AddLoadMethod(conditions.GranularLoad.All.More9, bodies, ObjProperty.Infos.ExecutePrincipalType, LoadMethods.DMLTriggerSQL_ExecutePrincipalType_GranularLoadAllMore9, SQLLanguage);

            var ddlTrigger = generator.GetLoadMethodSetter(ObjType.Infos.DDLTrigger);
            ddlTrigger.AddLoadMethod(conditions.All.All.More9, ObjProperty.Infos.Body, LoadMethods.DDLTriggerSQL_Body, SQLLanguage);
            ddlTrigger.AddLoadMethod(conditions.All.All.More9, ObjProperty.Infos.AnsiNulls, LoadMethods.DDLTriggerSQL_AnsiNulls, SQLLanguage);
            ddlTrigger.AddLoadMethod(conditions.All.All.More9, ObjProperty.Infos.QuotedIdentifier, LoadMethods.DDLTriggerSQL_QuotedIdentifier, SQLLanguage);
            ddlTrigger.AddLoadMethod(conditions.All.All.More9, ObjProperty.Infos.Encrypted, LoadMethods.DDLTriggerSQL_Encrypted, SQLLanguage);
            ddlTrigger.AddLoadMethod(conditions.All.All.More9, ObjProperty.Infos.IsDisabled, LoadMethods.DDLTriggerSQL_IsDisabled, SQLLanguage);
            ddlTrigger.AddLoadMethod(conditions.FullLoad.All.More9, ObjProperty.Infos.ExecutePrincipal, LoadMethods.DDLTriggerSQL_ExecutePrincipal_FullLoadAllMore9, SQLLanguage);
            ddlTrigger.AddLoadMethod(conditions.GranularLoad.All.More9, ObjProperty.Infos.ExecutePrincipal, LoadMethods.DDLTriggerSQL_ExecutePrincipal_GranularLoadAllMore9, SQLLanguage);
            ddlTrigger.AddLoadMethod(conditions.All.All.More9, ObjProperty.Infos.ExecutePrincipalType, LoadMethods.DDLTriggerSQL_ExecutePrincipalType, SQLLanguage);

            var rule = generator.GetLoadMethodSetter(ObjType.Infos.Rule);
            rule.AddLoadMethod(conditions.All.ExceptAzure.More8, bodies, ObjProperty.Infos.Body, LoadMethods.Rule_Body);
            rule.AddLoadMethod(conditions.All.ExceptAzure.More8, bodies, ObjProperty.Infos.AnsiNulls, LoadMethods.Rule_AnsiNulls);
            rule.AddLoadMethod(conditions.All.ExceptAzure.More8, bodies, ObjProperty.Infos.QuotedIdentifier, LoadMethods.Rule_QuotedIdentifier);

            var boundDefault = generator.GetLoadMethodSetter(ObjType.Infos.Default);
            boundDefault.AddLoadMethod(conditions.All.ExceptAzure.More8, bodies, ObjProperty.Infos.Body, LoadMethods.Default_Body);
            boundDefault.AddLoadMethod(conditions.All.ExceptAzure.More8, bodies, ObjProperty.Infos.AnsiNulls, LoadMethods.Default_AnsiNulls);
            boundDefault.AddLoadMethod(conditions.All.ExceptAzure.More8, bodies, ObjProperty.Infos.QuotedIdentifier, LoadMethods.Default_QuotedIdentifier);

            var parameter = generator.GetLoadMethodSetter(ObjType.Infos.Parameter);
            parameter.AddLoadMethod(conditions.All.All.More8, ObjProperty.Infos.SubType, LoadMethods.Parameter.SubType);
            parameter.AddLoadMethod(conditions.All.All.More8, ObjProperty.Infos.NativeType, LoadMethods.Parameter.SystemType);
            parameter.AddLoadMethod(conditions.All.All.More8, ObjProperty.Infos.OrderIndex, LoadMethods.Parameter_OrderIndex);
            parameter.AddLoadMethod(conditions.FullLoad.All.More8, ObjProperty.Infos.Type, LoadMethods.Parameter_Type_FullLoadAllMore8);
            parameter.AddLoadMethod(conditions.GranularLoad.All.More8, ObjProperty.Infos.Type, LoadMethods.Parameter_Type_GranularLoadAllMore8);
            parameter.AddLoadMethod(conditions.All.All.More8, ObjProperty.Infos.Length, LoadMethods.Parameter.Length);
            parameter.AddLoadMethod(conditions.All.All.More8, ObjProperty.Infos.Precision, LoadMethods.Parameter_Precision);
            parameter.AddLoadMethod(conditions.All.All.More8, ObjProperty.Infos.Scale, LoadMethods.Parameter_Scale);
            parameter.AddLoadMethod(conditions.All.All.More9, ObjProperty.Infos.DefaultValue, LoadMethods.Parameter.DefaultValue);
            parameter.AddLoadMethod(conditions.All.ExceptAzure.More9, ObjProperty.Infos.IsXMLDocument, LoadMethods.Parameter_IsXMLDocument);
            parameter.AddLoadMethod(conditions.FullLoad.ExceptAzure.More9, ObjProperty.Infos.XmlCollection, LoadMethods.Parameter_XmlCollection_FullLoadExceptAzureMore9);
            parameter.AddLoadMethod(conditions.GranularLoad.ExceptAzure.More9, ObjProperty.Infos.XmlCollection, LoadMethods.Parameter_XmlCollection_GranularLoadExceptAzureMore9);
        }

        /// <summary>The item types of SQL (not CLR) procedures and functions; the SQL item type of triggers.</summary>
        private static readonly int[] SQLModules = { 131, 133 };
        private const int SQLLanguage = 128;
    }
}
