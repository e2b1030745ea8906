using System;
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
        /// <summary>Tables, columns, types, checks, DRI defaults, rules and bound defaults, synonyms, sequences and XML schema collections.</summary>
        private static void FillTables(ILoadDivisorConditions<LoadConditions> conditions,
            PropertyLoaderTypeSetGenerator<LoadConditions, ModelConditions, PropertyHolderContext, FieldIndexes, LoadContext> generator)
        {
            var table = generator.GetLoadMethodSetter(ObjType.Infos.Table);
            table.AddLoadMethod(conditions.All.All.Only8To10, ObjProperty.Infos.SubType, LoadMethods.Table.SubTypeLess11);
            table.AddLoadMethod(conditions.All.All.More11, ObjProperty.Infos.SubType, LoadMethods.Table.SubType11);
            table.AddLoadMethod(conditions.FullLoad.All.More9, ObjProperty.Infos.AuthorizationPrincipal, LoadMethods.Table_AuthorizationPrincipal_FullLoadAllMore9);
            table.AddLoadMethod(conditions.GranularLoad.All.More9, ObjProperty.Infos.AuthorizationPrincipal, LoadMethods.Table_AuthorizationPrincipal_GranularLoadAllMore9);
            table.AddLoadMethod(conditions.All.All.More8, ObjProperty.Infos.AnsiNulls, LoadMethods.Table_AnsiNulls);
            table.AddLoadMethod(conditions.All.All.More8, ObjProperty.Infos.QuotedIdentifier, LoadMethods.Table_QuotedIdentifier);
            table.AddLoadMethod(conditions.All.All.More8, ObjProperty.Infos.LockOnBulkLoad, LoadMethods.Table_LockOnBulkLoad);
            table.AddLoadMethod(conditions.All.All.More10, ObjProperty.Infos.LockEscalation, LoadMethods.Table.LockEscalation);
            table.AddLoadMethod(conditions.All.ExceptAzure.More8, ObjProperty.Infos.TextInRowLimit, LoadMethods.Table_TextInRowLimit);
            table.AddLoadMethod(conditions.All.ExceptAzure.More9, ObjProperty.Infos.LargeValueTypesOutOfRow, LoadMethods.Table_LargeValueTypesOutOfRow);
            table.AddLoadMethod(conditions.All.ExceptAzure.More9, ObjProperty.Infos.HasVarDecimalStorageFormat, LoadMethods.Table_HasVarDecimalStorageFormat);
            table.AddLoadMethod(conditions.FullLoad.ExceptAzure.More8, ObjProperty.Infos.LOBDataspace, LoadMethods.Table_LOBDataspace_FullLoadExceptAzureMore8);
            table.AddLoadMethod(conditions.GranularLoad.ExceptAzure.Only8, ObjProperty.Infos.LOBDataspace, LoadMethods.Table_LOBDataspace_GranularLoadExceptAzureOnly8);
            table.AddLoadMethod(conditions.GranularLoad.ExceptAzure.More9, ObjProperty.Infos.LOBDataspace, LoadMethods.Table_LOBDataspace_GranularLoadExceptAzureMore9);
            table.AddLoadMethod(conditions.FullLoad.ExceptAzure.More10, ObjProperty.Infos.FilestreamDataspace, LoadMethods.Table_FilestreamDataspace_FullLoadExceptAzureMore10);
            table.AddLoadMethod(conditions.GranularLoad.ExceptAzure.More10, ObjProperty.Infos.FilestreamDataspace, LoadMethods.Table_FilestreamDataspace_GranularLoadExceptAzureMore10);
            table.AddLoadMethod(conditions.All.ExceptAzure.More11, ObjProperty.Infos.FileTableCollateFilename, LoadMethods.Table_FileTableCollateFilename);
            table.AddLoadMethod(conditions.All.ExceptAzure.More11, ObjProperty.Infos.FileTableDirectory, LoadMethods.Table_FileTableDirectory);

            var column = generator.GetLoadMethodSetter(ObjType.Infos.Column);
            column.AddLoadMethod(conditions.All.All.More8, ObjProperty.Infos.SubType, LoadMethods.Column.SubType);
            column.AddLoadMethod(conditions.All.All.More8, ObjProperty.Infos.NativeType, LoadMethods.Column.NativeType);
            column.AddLoadMethod(conditions.FullLoad.All.More8, ObjProperty.Infos.Type, LoadMethods.Column_Type_FullLoadAllMore8);
            column.AddLoadMethod(conditions.GranularLoad.All.More8, ObjProperty.Infos.Type, LoadMethods.Column_Type_GranularLoadAllMore8);
            column.AddLoadMethod(conditions.All.All.More8, ObjProperty.Infos.Length, LoadMethods.Column.Length);
            column.AddLoadMethod(conditions.All.All.More8, ObjProperty.Infos.Precision, LoadMethods.Column_Precision);
            column.AddLoadMethod(conditions.All.All.More8, ObjProperty.Infos.Scale, LoadMethods.Column_Scale);
            column.AddLoadMethod(conditions.All.All.More8, ObjProperty.Infos.Collation, LoadMethods.Column_Collation);
            column.AddLoadMethod(conditions.All.All.More8, ObjProperty.Infos.IsNullable, LoadMethods.Column_IsNullable);
            column.AddLoadMethod(conditions.All.All.More8, ObjProperty.Infos.IsReplicated, LoadMethods.Column_IsReplicated);
            column.AddLoadMethod(conditions.All.All.More8, ObjProperty.Infos.Seed, LoadMethods.Column_Seed);
            column.AddLoadMethod(conditions.All.All.More8, ObjProperty.Infos.Increment, LoadMethods.Column_Increment);
            column.AddLoadMethod(conditions.All.ExceptAzure.More8, ObjProperty.Infos.IsRowGUID, LoadMethods.Column_IsRowGUID);
            column.AddLoadMethod(conditions.All.All.More9, ObjProperty.Infos.IsPersisted, LoadMethods.Column_IsPersisted);
            column.AddLoadMethod(conditions.All.All.More9, ObjProperty.Infos.Body, LoadMethods.Column_Body_AllAllMore9);
            column.AddLoadMethod(conditions.All.ExceptAzure.More9, ObjProperty.Infos.IsXMLDocument, LoadMethods.Column_IsXMLDocument);
            column.AddLoadMethod(conditions.FullLoad.ExceptAzure.More9, ObjProperty.Infos.XmlCollection, LoadMethods.Column_XmlCollection_FullLoadExceptAzureMore9);
            column.AddLoadMethod(conditions.GranularLoad.ExceptAzure.More9, ObjProperty.Infos.XmlCollection, LoadMethods.Column_XmlCollection_GranularLoadExceptAzureMore9);
            column.AddLoadMethod(conditions.FullLoad.All.More8, ObjProperty.Infos.Default, LoadMethods.Column_Default_FullLoadAllMore8);
            column.AddLoadMethod(conditions.GranularLoad.All.More8, ObjProperty.Infos.Default, LoadMethods.Column_Default_GranularLoadAllMore8);
            column.AddLoadMethod(conditions.FullLoad.ExceptAzure.More8, ObjProperty.Infos.Rule, LoadMethods.Column_Rule_FullLoadExceptAzureMore8);
            column.AddLoadMethod(conditions.GranularLoad.ExceptAzure.More8, ObjProperty.Infos.Rule, LoadMethods.Column_Rule_GranularLoadExceptAzureMore8);

            var type = generator.GetLoadMethodSetter(ObjType.Infos.Type);
            var sqlTypes = Snapshot.Declarations.LoadScripts.Infos.SQLTypes;
            type.AddLoadMethod(conditions.All.All.Only8To9, sqlTypes, ObjProperty.Infos.SubType, LoadMethods.Type.SubType);
            type.AddLoadMethod(conditions.All.All.More10, sqlTypes, ObjProperty.Infos.SubType, LoadMethods.Type.SubType10);
            type.AddLoadMethod(conditions.All.All.More8, ObjProperty.Infos.Define, LoadMethods.Type.Define);
            type.AddLoadMethod(conditions.All.All.More8, ObjProperty.Infos.NativeType, LoadMethods.Type.SQL_SystemType, SQLTypes);
            type.AddLoadMethod(conditions.All.All.More8, ObjProperty.Infos.Type, LoadMethods.Type.TypeProperty, SQLTypes);
            type.AddLoadMethod(conditions.FullLoad.All.More9, ObjProperty.Infos.AuthorizationPrincipal, LoadMethods.TypeSQL_AuthorizationPrincipal_FullLoadAllMore9, SQLTypes);
            type.AddLoadMethod(conditions.GranularLoad.All.More9, ObjProperty.Infos.AuthorizationPrincipal, LoadMethods.TypeSQL_AuthorizationPrincipal_GranularLoadAllMore9, SQLTypes);
            type.AddLoadMethod(conditions.All.All.More8, ObjProperty.Infos.Length, LoadMethods.Type.Length, SQLTypes);
            type.AddLoadMethod(conditions.All.All.More8, ObjProperty.Infos.Precision, LoadMethods.TypeSQL_Precision_AllAllMore8, SQLTypes);
            type.AddLoadMethod(conditions.All.All.More8, ObjProperty.Infos.Scale, LoadMethods.TypeSQL_Scale_AllAllMore8, SQLTypes);
            type.AddLoadMethod(conditions.All.All.More8, ObjProperty.Infos.Collation, LoadMethods.TypeSQL_Collation_AllAllMore8, SQLTypes);
            type.AddLoadMethod(conditions.All.All.More8, ObjProperty.Infos.IsNullable, LoadMethods.TypeSQL_IsNullable_AllAllMore8, SQLTypes);
            type.AddLoadMethod(conditions.FullLoad.ExceptAzure.More8, ObjProperty.Infos.Default, LoadMethods.TypeSQL_Default_FullLoadExceptAzureMore8, SQLTypes);
            type.AddLoadMethod(conditions.GranularLoad.ExceptAzure.More8, ObjProperty.Infos.Default, LoadMethods.TypeSQL_Default_GranularLoadExceptAzureMore8, SQLTypes);
            type.AddLoadMethod(conditions.FullLoad.ExceptAzure.More8, ObjProperty.Infos.Rule, LoadMethods.TypeSQL_Rule_FullLoadExceptAzureMore8, SQLTypes);
            type.AddLoadMethod(conditions.GranularLoad.ExceptAzure.More8, ObjProperty.Infos.Rule, LoadMethods.TypeSQL_Rule_GranularLoadExceptAzureMore8, SQLTypes);

            var check = generator.GetLoadMethodSetter(ObjType.Infos.Check);
            check.AddLoadMethod(conditions.All.All.More9, ObjProperty.Infos.Body, LoadMethods.Check_Body_AllAllMore9);
            check.AddLoadMethod(conditions.All.All.More8, ObjProperty.Infos.IsDisabled, LoadMethods.Check_IsDisabled);
            check.AddLoadMethod(conditions.All.ExceptAzure.More11, ObjProperty.Infos.IsFileTableConstraint, LoadMethods.Check_IsFileTableConstraint);
            check.AddLoadMethod(conditions.All.ExceptAzure.More8, ObjProperty.Infos.IsNotForReplication, LoadMethods.Check_IsNotForReplication);
            check.AddLoadMethod(conditions.All.All.More8, ObjProperty.Infos.IsNotTrusted, LoadMethods.Check_IsNotTrusted);
            check.AddLoadMethod(conditions.All.All.More8, ObjProperty.Infos.IsSystemNamed, LoadMethods.Check_IsSystemNamed);

            var defaultDri = generator.GetLoadMethodSetter(ObjType.Infos.DefaultDRI);
            defaultDri.AddLoadMethod(conditions.All.All.More9, ObjProperty.Infos.Body, LoadMethods.DefaultDRI_Body_AllAllMore9);
            defaultDri.AddLoadMethod(conditions.All.ExceptAzure.More11, ObjProperty.Infos.IsFileTableConstraint, LoadMethods.DefaultDRI_IsFileTableConstraint);
            defaultDri.AddLoadMethod(conditions.All.All.More8, ObjProperty.Infos.IsSystemNamed, LoadMethods.DefaultDRI_IsSystemNamed);

            var synonym = generator.GetLoadMethodSetter(ObjType.Infos.Synonym);
            synonym.AddLoadMethod(conditions.FullLoad.All.More9, ObjProperty.Infos.AuthorizationPrincipal, LoadMethods.Synonym_AuthorizationPrincipal_FullLoadAllMore9);
            synonym.AddLoadMethod(conditions.GranularLoad.All.More9, ObjProperty.Infos.AuthorizationPrincipal, LoadMethods.Synonym_AuthorizationPrincipal_GranularLoadAllMore9);
            synonym.AddLoadMethod(conditions.All.All.More9, ObjProperty.Infos.BaseObjectSearchLevels, LoadMethods.Synonym.BaseObjectSearchLevels);

            var sequence = generator.GetLoadMethodSetter(ObjType.Infos.Sequence);
            sequence.AddLoadMethod(conditions.FullLoad.ExceptAzure.More11, ObjProperty.Infos.AuthorizationPrincipal, LoadMethods.Sequence_AuthorizationPrincipal_FullLoadAllMore11);
            sequence.AddLoadMethod(conditions.GranularLoad.ExceptAzure.More11, ObjProperty.Infos.AuthorizationPrincipal, LoadMethods.Sequence_AuthorizationPrincipal_GranularLoadAllMore11);
            sequence.AddLoadMethod(conditions.FullLoad.ExceptAzure.More11, ObjProperty.Infos.Type, LoadMethods.Sequence_Type_FullLoadAllMore11);
            sequence.AddLoadMethod(conditions.GranularLoad.ExceptAzure.More11, ObjProperty.Infos.Type, LoadMethods.Sequence_Type_GranularLoadAllMore11);
            sequence.AddLoadMethod(conditions.All.ExceptAzure.More11, ObjProperty.Infos.NativeType, LoadMethods.Sequence.NativeType);
            sequence.AddLoadMethod(conditions.All.ExceptAzure.More11, ObjProperty.Infos.Precision, LoadMethods.Sequence_Precision);
            sequence.AddLoadMethod(conditions.All.ExceptAzure.More11, ObjProperty.Infos.Scale, LoadMethods.Sequence_Scale);
            sequence.AddLoadMethod(conditions.All.ExceptAzure.More11, ObjProperty.Infos.CurrentValue, LoadMethods.Sequence_CurrentValue);
            sequence.AddLoadMethod(conditions.All.ExceptAzure.More11, ObjProperty.Infos.SequenceCurrentValue, LoadMethods.Sequence_SequenceCurrentValue);
            sequence.AddLoadMethod(conditions.All.ExceptAzure.More11, ObjProperty.Infos.SequenceIncrementBy, LoadMethods.Sequence_SequenceIncrementBy);
            sequence.AddLoadMethod(conditions.All.ExceptAzure.More11, ObjProperty.Infos.MinValue, LoadMethods.Sequence.MinValue);
            sequence.AddLoadMethod(conditions.All.ExceptAzure.More11, ObjProperty.Infos.MaxValue, LoadMethods.Sequence.MaxValue);
            sequence.AddLoadMethod(conditions.All.ExceptAzure.More11, ObjProperty.Infos.Cycle, LoadMethods.Sequence_Cycle);
            sequence.AddLoadMethod(conditions.All.ExceptAzure.More11, ObjProperty.Infos.Cache, LoadMethods.Sequence_Cache);
            sequence.AddLoadMethod(conditions.All.ExceptAzure.More11, ObjProperty.Infos.CacheSize, LoadMethods.Sequence_CacheSize);

            var xmlSchemaCollection = generator.GetLoadMethodSetter(ObjType.Infos.XmlSchemaCollection);
            xmlSchemaCollection.AddLoadMethod(conditions.FullLoad.ExceptAzure.More9, ObjProperty.Infos.AuthorizationPrincipal, LoadMethods.XmlSchemaCollection_AuthorizationPrincipal_FullLoadAllMore9);
            xmlSchemaCollection.AddLoadMethod(conditions.GranularLoad.ExceptAzure.More9, ObjProperty.Infos.AuthorizationPrincipal, LoadMethods.XmlSchemaCollection_AuthorizationPrincipal_GranularLoadAllMore9);
            xmlSchemaCollection.AddLoadMethod(conditions.All.ExceptAzure.More9, ObjProperty.Infos.Body, LoadMethods.XmlSchemaCollection_Body);
        }

        /// <summary>The item types of the SQL (not CLR) types: system ones with and without parameters, user ones and table types.</summary>
        private static readonly int[] SQLTypes = { 387, 389, 645, 646 };
    }
}
