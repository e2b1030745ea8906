/*
 * Registers, for each object type the loader knows, which of its properties are filled through a
 * context-aware method rather than a plain value, and under which condition that applies.
 * FillProperties takes the setter for one object type at a time from the generator. It then calls
 * AddContextEnabledMethod on that setter with a condition drawn from the conditions object, the
 * property info, the method that produces or checks the value, and in many calls a trailing
 * integer. The method only registers entries and reads nothing back, so the generator holds all
 * the resulting state for later use.
 */
namespace Quest.Schema.MSSQL.ModelLoad.LoadModel.Declarations
{
    using Quest.Schema.Common.ObjectProperties;
    using Quest.Schema.Common.Types.Interfaces.Properties.Strategy.ContextEnabledMethod;
    using Quest.Schema.MSSQL.Declarations.ObjectProperties;
    using Quest.Schema.MSSQL.Interfaces;
    using Quest.Schema.MSSQL.Interfaces.Divisors;
    using Quest.Schema.MSSQL.Interfaces.Enums;
    using System.Linq;

    /// <summary>
    /// Static holder class with no state of its own; its registrations live in the generator passed
    /// to the nested loader.
    /// </summary>
    internal static class ContextEnabledDeclarations
    {
        /// <summary>
        /// Nested static class that groups the registration step, so callers reach it as
        /// ContextEnabledDeclarations.ModelLoader.FillProperties.
        /// </summary>
        public static class ModelLoader
        {
            /// <summary>
            /// Both arguments are bound to the same TDvsr, which the constraint limits to
            /// Common.Interfaces.Divisor, so the conditions and the generator must be built for the
            /// same divisor type. Each condition is picked as conditions.All, then a branch (All,
            /// ExceptAzure, SQLAzure or SQLAzureFederation), then a level (More8 to More11).
            /// </summary>
            public static void FillProperties<TDvsr>(ILoadDivisorConditions<TDvsr> conditions, IPropertySetGeneratorWithContextEnabled<TDvsr, PropertyHolderContext> generator)
              where TDvsr : Common.Interfaces.Divisor
            {
                // Column registrations come in groups that share a trailing integer: 5, 12, 6, 3
                // and 9. The same property and method can appear once per group. For example,
                // Collation with Column.Collation is registered for 5, 6 and 3 under
                // All.All.More8, and again for 9 under ExceptAzure.More10.
                var col = generator.GetSetter(ObjType.Infos.Column);
                col.AddContextEnabledMethod(conditions.All.All.More8, ObjProperty.Infos.Collation, ContextEnabledMethods.Column.Collation, 5);
                // IsNullable is registered only in group 5, under More9 rather than More8. It uses
                // PersistedNullable, not a method named after the property itself.
                col.AddContextEnabledMethod(conditions.All.All.More9, ObjProperty.Infos.IsNullable, ContextEnabledMethods.Column.PersistedNullable, 5);
                col.AddContextEnabledMethod(conditions.All.All.More8, ObjProperty.Infos.Length, ContextEnabledMethods.Column.Length, 5);
                col.AddContextEnabledMethod(conditions.All.All.More8, ObjProperty.Infos.Precision, ContextEnabledMethods.Column.Prescision, 5);
                col.AddContextEnabledMethod(conditions.All.All.More8, ObjProperty.Infos.Scale, ContextEnabledMethods.Column.Scale, 5);
                // Group 12 holds only Default and Length, and both are under ExceptAzure.More10.
                // Default takes OptionalIfNull built from the same property info it is registered
                // for; later Default and Rule entries follow the same pattern.
                col.AddContextEnabledMethod(conditions.All.ExceptAzure.More10, ObjProperty.Infos.Default, ContextEnabledMethods<PropertyHolderContext>.OptionalIfNull(ObjProperty.Infos.Default), 12);
                col.AddContextEnabledMethod(conditions.All.ExceptAzure.More10, ObjProperty.Infos.Length, ContextEnabledMethods.Column.Length, 12);
                // Group 6 repeats the Collation, Length, Precision and Scale set from group 5. It
                // adds Rule, which is under ExceptAzure.More8 rather than All.All.More8.
                col.AddContextEnabledMethod(conditions.All.All.More8, ObjProperty.Infos.Collation, ContextEnabledMethods.Column.Collation, 6);
                col.AddContextEnabledMethod(conditions.All.All.More8, ObjProperty.Infos.Length, ContextEnabledMethods.Column.Length, 6);
                col.AddContextEnabledMethod(conditions.All.All.More8, ObjProperty.Infos.Precision, ContextEnabledMethods.Column.Prescision, 6);
                col.AddContextEnabledMethod(conditions.All.ExceptAzure.More8, ObjProperty.Infos.Rule, ContextEnabledMethods<PropertyHolderContext>.OptionalIfNull(ObjProperty.Infos.Rule), 6);
                col.AddContextEnabledMethod(conditions.All.All.More8, ObjProperty.Infos.Scale, ContextEnabledMethods.Column.Scale, 6);
                // Group 3 is the widest column group, with nine properties. In this group Default
                // is under All.All.More8 rather than the ExceptAzure condition used in group 12.
                // IsXMLDocument and XmlCollection require More9 here.
                col.AddContextEnabledMethod(conditions.All.All.More8, ObjProperty.Infos.Collation, ContextEnabledMethods.Column.Collation, 3);
                col.AddContextEnabledMethod(conditions.All.All.More8, ObjProperty.Infos.Default, ContextEnabledMethods<PropertyHolderContext>.OptionalIfNull(ObjProperty.Infos.Default), 3);
                col.AddContextEnabledMethod(conditions.All.ExceptAzure.More8, ObjProperty.Infos.IsRowGUID, ContextEnabledMethods.Column.IsRowGUID, 3);
                col.AddContextEnabledMethod(conditions.All.ExceptAzure.More9, ObjProperty.Infos.IsXMLDocument, ContextEnabledMethods.Column.IsXMLDocument, 3);
                col.AddContextEnabledMethod(conditions.All.All.More8, ObjProperty.Infos.Length, ContextEnabledMethods.Column.Length, 3);
                col.AddContextEnabledMethod(conditions.All.All.More8, ObjProperty.Infos.Precision, ContextEnabledMethods.Column.Prescision, 3);
                col.AddContextEnabledMethod(conditions.All.ExceptAzure.More8, ObjProperty.Infos.Rule, ContextEnabledMethods<PropertyHolderContext>.OptionalIfNull(ObjProperty.Infos.Rule), 3);
                col.AddContextEnabledMethod(conditions.All.All.More8, ObjProperty.Infos.Scale, ContextEnabledMethods.Column.Scale, 3);
                col.AddContextEnabledMethod(conditions.All.ExceptAzure.More9, ObjProperty.Infos.XmlCollection, ContextEnabledMethods.Column.XmlCollection, 3);
                // Every group 9 entry uses ExceptAzure.More10, including the XML-related
                // properties that group 3 registers at More9.
                col.AddContextEnabledMethod(conditions.All.ExceptAzure.More10, ObjProperty.Infos.Collation, ContextEnabledMethods.Column.Collation, 9);
                col.AddContextEnabledMethod(conditions.All.ExceptAzure.More10, ObjProperty.Infos.IsXMLDocument, ContextEnabledMethods.Column.IsXMLDocument, 9);
                col.AddContextEnabledMethod(conditions.All.ExceptAzure.More10, ObjProperty.Infos.Length, ContextEnabledMethods.Column.Length, 9);
                col.AddContextEnabledMethod(conditions.All.ExceptAzure.More10, ObjProperty.Infos.Precision, ContextEnabledMethods.Column.Prescision, 9);
                col.AddContextEnabledMethod(conditions.All.ExceptAzure.More10, ObjProperty.Infos.Scale, ContextEnabledMethods.Column.Scale, 9);
                col.AddContextEnabledMethod(conditions.All.ExceptAzure.More10, ObjProperty.Infos.XmlCollection, ContextEnabledMethods.Column.XmlCollection, 9);

                // Both trigger types register only ExecutePrincipal, with the shared
                // ContextEnabledMethods.ExecutePrincipal method and no trailing integer. Function
                // and Procedure reuse the same method below under the same All.All.More9
                // condition.
                var ddlTrig = generator.GetSetter(ObjType.Infos.DDLTrigger);
                ddlTrig.AddContextEnabledMethod(conditions.All.All.More9, ObjProperty.Infos.ExecutePrincipal, ContextEnabledMethods.ExecutePrincipal);

                var dmlTrig = generator.GetSetter(ObjType.Infos.DMLTrigger);
                dmlTrig.AddContextEnabledMethod(conditions.All.All.More9, ObjProperty.Infos.ExecutePrincipal, ContextEnabledMethods.ExecutePrincipal);

                // The foreign key's ReferencedIndex is tied to the generic NotPresent member
                // instead of a type-specific method.
                var fk = generator.GetSetter(ObjType.Infos.ForeignKey);
                fk.AddContextEnabledMethod(conditions.All.All.More8, ObjProperty.Infos.ReferencedIndex, ContextEnabledMethods<PropertyHolderContext>.NotPresent);

                // The full-text catalog and stop list register the same property with the same
                // OptionalIfNull pattern. The catalog needs ExceptAzure.More9, while the stop list
                // needs ExceptAzure.More10.
                var fullText = generator.GetSetter(ObjType.Infos.FullTextCatalog);
                fullText.AddContextEnabledMethod(conditions.All.ExceptAzure.More9, ObjProperty.Infos.AuthorizationPrincipal, ContextEnabledMethods<PropertyHolderContext>.OptionalIfNull(ObjProperty.Infos.AuthorizationPrincipal));

                var ftIndexCol = generator.GetSetter(ObjType.Infos.FullTextIndexColumn);
                ftIndexCol.AddContextEnabledMethod(conditions.All.ExceptAzure.More8, ObjProperty.Infos.TypeColumn, ContextEnabledMethods.FullTextIndexColumn.TypeColumn);

                var ftStopList = generator.GetSetter(ObjType.Infos.FullTextStopList);
                ftStopList.AddContextEnabledMethod(conditions.All.ExceptAzure.More10, ObjProperty.Infos.AuthorizationPrincipal, ContextEnabledMethods<PropertyHolderContext>.OptionalIfNull(ObjProperty.Infos.AuthorizationPrincipal));

                // Functions and procedures get an identical pair of registrations:
                // AuthorizationPrincipal through OptionalIfNull and ExecutePrincipal through the
                // shared method, both under All.All.More9.
                var func = generator.GetSetter(ObjType.Infos.Function);
                func.AddContextEnabledMethod(conditions.All.All.More9, ObjProperty.Infos.AuthorizationPrincipal, ContextEnabledMethods<PropertyHolderContext>.OptionalIfNull(ObjProperty.Infos.AuthorizationPrincipal));
                func.AddContextEnabledMethod(conditions.All.All.More9, ObjProperty.Infos.ExecutePrincipal, ContextEnabledMethods.ExecutePrincipal);

                // Six index options share Index.NotPresentForTableType and have no trailing
                // integer. Four of them are under ExceptAzure.More10, while IsDisabled and
                // NoStatsRecompute use All.All.More10.
                var index = generator.GetSetter(ObjType.Infos.Index);
                index.AddContextEnabledMethod(conditions.All.ExceptAzure.More10, ObjProperty.Infos.AllowPageLocks, ContextEnabledMethods.Index.NotPresentForTableType);
                index.AddContextEnabledMethod(conditions.All.ExceptAzure.More10, ObjProperty.Infos.AllowRowLocks, ContextEnabledMethods.Index.NotPresentForTableType);
                index.AddContextEnabledMethod(conditions.All.ExceptAzure.More10, ObjProperty.Infos.FillFactor, ContextEnabledMethods.Index.NotPresentForTableType);
                index.AddContextEnabledMethod(conditions.All.All.More10, ObjProperty.Infos.IsDisabled, ContextEnabledMethods.Index.NotPresentForTableType);
                index.AddContextEnabledMethod(conditions.All.ExceptAzure.More10, ObjProperty.Infos.IsPadded, ContextEnabledMethods.Index.NotPresentForTableType);
                index.AddContextEnabledMethod(conditions.All.All.More10, ObjProperty.Infos.NoStatsRecompute, ContextEnabledMethods.Index.NotPresentForTableType);
                // Dataspace uses Index.Dataspace in seven groups with different conditions: 20
                // needs ExceptAzure.More11, 18 and 17 need More10, and 3, 6, 9 and 5 need More8.
                // The order of these calls does not follow the group numbers.
                index.AddContextEnabledMethod(conditions.All.ExceptAzure.More11, ObjProperty.Infos.Dataspace, ContextEnabledMethods.Index.Dataspace, 20);
                index.AddContextEnabledMethod(conditions.All.ExceptAzure.More8, ObjProperty.Infos.Dataspace, ContextEnabledMethods.Index.Dataspace, 3);
                index.AddContextEnabledMethod(conditions.All.ExceptAzure.More8, ObjProperty.Infos.Dataspace, ContextEnabledMethods.Index.Dataspace, 6);
                index.AddContextEnabledMethod(conditions.All.ExceptAzure.More10, ObjProperty.Infos.Dataspace, ContextEnabledMethods.Index.Dataspace, 18);
                // Groups 18 and 17 each register the four LevelNGrid properties with
                // Index.NotAutoGrid, all under ExceptAzure.More11. This is a higher level than the
                // Dataspace entry in the same group.
                index.AddContextEnabledMethod(conditions.All.ExceptAzure.More11, ObjProperty.Infos.Level1Grid, ContextEnabledMethods.Index.NotAutoGrid, 18);
                index.AddContextEnabledMethod(conditions.All.ExceptAzure.More11, ObjProperty.Infos.Level2Grid, ContextEnabledMethods.Index.NotAutoGrid, 18);
                index.AddContextEnabledMethod(conditions.All.ExceptAzure.More11, ObjProperty.Infos.Level3Grid, ContextEnabledMethods.Index.NotAutoGrid, 18);
                index.AddContextEnabledMethod(conditions.All.ExceptAzure.More11, ObjProperty.Infos.Level4Grid, ContextEnabledMethods.Index.NotAutoGrid, 18);
                index.AddContextEnabledMethod(conditions.All.ExceptAzure.More10, ObjProperty.Infos.Dataspace, ContextEnabledMethods.Index.Dataspace, 17);
                index.AddContextEnabledMethod(conditions.All.ExceptAzure.More11, ObjProperty.Infos.Level1Grid, ContextEnabledMethods.Index.NotAutoGrid, 17);
                index.AddContextEnabledMethod(conditions.All.ExceptAzure.More11, ObjProperty.Infos.Level2Grid, ContextEnabledMethods.Index.NotAutoGrid, 17);
                index.AddContextEnabledMethod(conditions.All.ExceptAzure.More11, ObjProperty.Infos.Level3Grid, ContextEnabledMethods.Index.NotAutoGrid, 17);
                index.AddContextEnabledMethod(conditions.All.ExceptAzure.More11, ObjProperty.Infos.Level4Grid, ContextEnabledMethods.Index.NotAutoGrid, 17);
                index.AddContextEnabledMethod(conditions.All.ExceptAzure.More8, ObjProperty.Infos.Dataspace, ContextEnabledMethods.Index.Dataspace, 9);
                index.AddContextEnabledMethod(conditions.All.ExceptAzure.More8, ObjProperty.Infos.Dataspace, ContextEnabledMethods.Index.Dataspace, 5);

                // Parameter groups 6, 3 and 5 share one set of properties: IsXMLDocument, Length,
                // Precision, Scale and XmlCollection. The XML pair is under ExceptAzure.More9,
                // while the size properties are under All.All.More8.
                var param = generator.GetSetter(ObjType.Infos.Parameter);
                param.AddContextEnabledMethod(conditions.All.ExceptAzure.More9, ObjProperty.Infos.IsXMLDocument, ContextEnabledMethods.Parameter.IsXMLDocument, 6);
                param.AddContextEnabledMethod(conditions.All.All.More8, ObjProperty.Infos.Length, ContextEnabledMethods.Parameter.Length, 6);
                param.AddContextEnabledMethod(conditions.All.All.More8, ObjProperty.Infos.Precision, ContextEnabledMethods.Parameter.Prescision, 6);
                param.AddContextEnabledMethod(conditions.All.All.More8, ObjProperty.Infos.Scale, ContextEnabledMethods.Parameter.Scale, 6);
                param.AddContextEnabledMethod(conditions.All.ExceptAzure.More9, ObjProperty.Infos.XmlCollection, ContextEnabledMethods.Parameter.XmlCollection, 6);
                // DefaultValue is registered only for parameter group 3, under All.All.More9, with
                // Parameter.DefaultValue.
                param.AddContextEnabledMethod(conditions.All.All.More9, ObjProperty.Infos.DefaultValue, ContextEnabledMethods.Parameter.DefaultValue, 3);
                param.AddContextEnabledMethod(conditions.All.ExceptAzure.More9, ObjProperty.Infos.IsXMLDocument, ContextEnabledMethods.Parameter.IsXMLDocument, 3);
                param.AddContextEnabledMethod(conditions.All.All.More8, ObjProperty.Infos.Length, ContextEnabledMethods.Parameter.Length, 3);
                param.AddContextEnabledMethod(conditions.All.All.More8, ObjProperty.Infos.Precision, ContextEnabledMethods.Parameter.Prescision, 3);
                param.AddContextEnabledMethod(conditions.All.All.More8, ObjProperty.Infos.Scale, ContextEnabledMethods.Parameter.Scale, 3);
                param.AddContextEnabledMethod(conditions.All.ExceptAzure.More9, ObjProperty.Infos.XmlCollection, ContextEnabledMethods.Parameter.XmlCollection, 3);
                param.AddContextEnabledMethod(conditions.All.ExceptAzure.More9, ObjProperty.Infos.IsXMLDocument, ContextEnabledMethods.Parameter.IsXMLDocument, 5);
                param.AddContextEnabledMethod(conditions.All.All.More8, ObjProperty.Infos.Length, ContextEnabledMethods.Parameter.Length, 5);
                param.AddContextEnabledMethod(conditions.All.All.More8, ObjProperty.Infos.Precision, ContextEnabledMethods.Parameter.Prescision, 5);
                param.AddContextEnabledMethod(conditions.All.All.More8, ObjProperty.Infos.Scale, ContextEnabledMethods.Parameter.Scale, 5);
                param.AddContextEnabledMethod(conditions.All.ExceptAzure.More9, ObjProperty.Infos.XmlCollection, ContextEnabledMethods.Parameter.XmlCollection, 5);

                // CountCreatedPartition uses the generic Optional member directly. Unlike the
                // OptionalIfNull entries, no property info is passed to build it.
                var partitionFunc = generator.GetSetter(ObjType.Infos.PartitionFunction);
                partitionFunc.AddContextEnabledMethod(conditions.All.ExceptAzure.More9, ObjProperty.Infos.CountCreatedPartition, ContextEnabledMethods<PropertyHolderContext>.Optional);

                // The partition parameter registers Collation, Length, Precision and Scale with
                // its own PartitionParameter methods. All four share ExceptAzure.More9 and have no
                // trailing integer.
                var partitionParam = generator.GetSetter(ObjType.Infos.PartitionParameter);
                partitionParam.AddContextEnabledMethod(conditions.All.ExceptAzure.More9, ObjProperty.Infos.Collation, ContextEnabledMethods.PartitionParameter.Collation);
                partitionParam.AddContextEnabledMethod(conditions.All.ExceptAzure.More9, ObjProperty.Infos.Length, ContextEnabledMethods.PartitionParameter.Length);
                partitionParam.AddContextEnabledMethod(conditions.All.ExceptAzure.More9, ObjProperty.Infos.Precision, ContextEnabledMethods.PartitionParameter.Prescision);
                partitionParam.AddContextEnabledMethod(conditions.All.ExceptAzure.More9, ObjProperty.Infos.Scale, ContextEnabledMethods.PartitionParameter.Scale);

                // Grantor on a permission action is the only OptionalIfNull registration here that
                // needs just All.All.More8.
                var permission = generator.GetSetter(ObjType.Infos.PermissionAction);
                permission.AddContextEnabledMethod(conditions.All.All.More8, ObjProperty.Infos.Grantor, ContextEnabledMethods<PropertyHolderContext>.OptionalIfNull(ObjProperty.Infos.Grantor));

                var proc = generator.GetSetter(ObjType.Infos.Procedure);
                proc.AddContextEnabledMethod(conditions.All.All.More9, ObjProperty.Infos.AuthorizationPrincipal, ContextEnabledMethods<PropertyHolderContext>.OptionalIfNull(ObjProperty.Infos.AuthorizationPrincipal));
                proc.AddContextEnabledMethod(conditions.All.All.More9, ObjProperty.Infos.ExecutePrincipal, ContextEnabledMethods.ExecutePrincipal);

                // Every sequence entry needs ExceptAzure.More11, the highest level used for a
                // plain ExceptAzure condition in this method.
                var seq = generator.GetSetter(ObjType.Infos.Sequence);
                seq.AddContextEnabledMethod(conditions.All.ExceptAzure.More11, ObjProperty.Infos.AuthorizationPrincipal, ContextEnabledMethods<PropertyHolderContext>.OptionalIfNull(ObjProperty.Infos.AuthorizationPrincipal));
                seq.AddContextEnabledMethod(conditions.All.ExceptAzure.More11, ObjProperty.Infos.CacheSize, ContextEnabledMethods.Sequence.CacheSize);
                seq.AddContextEnabledMethod(conditions.All.ExceptAzure.More11, ObjProperty.Infos.Precision, ContextEnabledMethods.Sequence.Prescision);
                seq.AddContextEnabledMethod(conditions.All.ExceptAzure.More11, ObjProperty.Infos.Scale, ContextEnabledMethods.Sequence.Scale);

                // The same property, method and condition are registered twice, once with 259 and
                // once with 515. The two entries differ only in that trailing integer.
                var serverPrin = generator.GetSetter(ObjType.Infos.ServerPrincipal);
                serverPrin.AddContextEnabledMethod(conditions.All.ExceptAzure.More9, ObjProperty.Infos.IsPasswordExpired, ContextEnabledMethods<PropertyHolderContext>.OptionalIfNull(ObjProperty.Infos.IsPasswordExpired), 259);
                serverPrin.AddContextEnabledMethod(conditions.All.ExceptAzure.More9, ObjProperty.Infos.IsPasswordExpired, ContextEnabledMethods<PropertyHolderContext>.OptionalIfNull(ObjProperty.Infos.IsPasswordExpired), 515);

                var synonym = generator.GetSetter(ObjType.Infos.Synonym);
                synonym.AddContextEnabledMethod(conditions.All.All.More9, ObjProperty.Infos.AuthorizationPrincipal, ContextEnabledMethods<PropertyHolderContext>.OptionalIfNull(ObjProperty.Infos.AuthorizationPrincipal));

                // AuthorizationPrincipal on a table has no trailing integer. The remaining table
                // entries all carry 3, with levels ranging from More8 for LOBDataspace and
                // TextInRowLimit up to More10 for FilestreamDataspace.
                var table = generator.GetSetter(ObjType.Infos.Table);
                table.AddContextEnabledMethod(conditions.All.All.More9, ObjProperty.Infos.AuthorizationPrincipal, ContextEnabledMethods<PropertyHolderContext>.OptionalIfNull(ObjProperty.Infos.AuthorizationPrincipal));
                table.AddContextEnabledMethod(conditions.All.ExceptAzure.More10, ObjProperty.Infos.FilestreamDataspace, ContextEnabledMethods.Table.FilestreamDataspace, 3);
                table.AddContextEnabledMethod(conditions.All.ExceptAzure.More9, ObjProperty.Infos.LargeValueTypesOutOfRow, ContextEnabledMethods.Table.LargeValueTypesOutOfRow, 3);
                table.AddContextEnabledMethod(conditions.All.ExceptAzure.More8, ObjProperty.Infos.LOBDataspace, ContextEnabledMethods.Table.LOBDataspace, 3);
                table.AddContextEnabledMethod(conditions.All.ExceptAzure.More8, ObjProperty.Infos.TextInRowLimit, ContextEnabledMethods.Table.TextInRowLimit, 3);
                // The two Federated properties use the SQLAzureFederation branch at More11, a
                // different branch from the ExceptAzure entries above them in group 3.
                table.AddContextEnabledMethod(conditions.All.SQLAzureFederation.More11, ObjProperty.Infos.FederatedColumn, ContextEnabledMethods.Table.FederatedColumn, 3);
                table.AddContextEnabledMethod(conditions.All.SQLAzureFederation.More11, ObjProperty.Infos.FederatedDistribution, ContextEnabledMethods.Table.FederatedDistribution, 3);

                // Type registrations use groups 389, 645 and 387. Group 389 carries Collation,
                // Length, Precision and Scale with the Type methods, all under All.All.More8.
                var type = generator.GetSetter(ObjType.Infos.Type);
                type.AddContextEnabledMethod(conditions.All.All.More8, ObjProperty.Infos.Collation, ContextEnabledMethods.Type.Collation, 389);
                type.AddContextEnabledMethod(conditions.All.All.More8, ObjProperty.Infos.Length, ContextEnabledMethods.Type.Length, 389);
                type.AddContextEnabledMethod(conditions.All.All.More8, ObjProperty.Infos.Precision, ContextEnabledMethods.Type.Precision, 389);
                type.AddContextEnabledMethod(conditions.All.All.More8, ObjProperty.Infos.Scale, ContextEnabledMethods.Type.Scale, 389);
                type.AddContextEnabledMethod(conditions.All.All.More8, ObjProperty.Infos.Collation, ContextEnabledMethods.Type.Collation, 645);
                // Group 645 repeats the group 389 set. It adds Default and Rule through
                // OptionalIfNull, and only those two use ExceptAzure.More8.
                type.AddContextEnabledMethod(conditions.All.ExceptAzure.More8, ObjProperty.Infos.Default, ContextEnabledMethods<PropertyHolderContext>.OptionalIfNull(ObjProperty.Infos.Default), 645);
                type.AddContextEnabledMethod(conditions.All.All.More8, ObjProperty.Infos.Length, ContextEnabledMethods.Type.Length, 645);
                type.AddContextEnabledMethod(conditions.All.All.More8, ObjProperty.Infos.Precision, ContextEnabledMethods.Type.Precision, 645);
                type.AddContextEnabledMethod(conditions.All.ExceptAzure.More8, ObjProperty.Infos.Rule, ContextEnabledMethods<PropertyHolderContext>.OptionalIfNull(ObjProperty.Infos.Rule), 645);
                type.AddContextEnabledMethod(conditions.All.All.More8, ObjProperty.Infos.Scale, ContextEnabledMethods.Type.Scale, 645);
                // Group 387 registers only Collation.
                type.AddContextEnabledMethod(conditions.All.All.More8, ObjProperty.Infos.Collation, ContextEnabledMethods.Type.Collation, 387);

                // Views follow the same AuthorizationPrincipal registration as synonyms, under
                // All.All.More9. XML schema collections below use ExceptAzure.More9 instead.
                var view = generator.GetSetter(ObjType.Infos.View);
                view.AddContextEnabledMethod(conditions.All.All.More9, ObjProperty.Infos.AuthorizationPrincipal, ContextEnabledMethods<PropertyHolderContext>.OptionalIfNull(ObjProperty.Infos.AuthorizationPrincipal));

                var xml = generator.GetSetter(ObjType.Infos.XmlSchemaCollection);
                xml.AddContextEnabledMethod(conditions.All.ExceptAzure.More9, ObjProperty.Infos.AuthorizationPrincipal, ContextEnabledMethods<PropertyHolderContext>.OptionalIfNull(ObjProperty.Infos.AuthorizationPrincipal));

                // This is the only entry on the SQLAzure branch. It registers Length on a
                // federation distribution with FederationDistribution.Length and no trailing
                // integer.
                var fedDist = generator.GetSetter(ObjType.Infos.FederationDistribution);
                fedDist.AddContextEnabledMethod(conditions.All.SQLAzure.More11, ObjProperty.Infos.Length, ContextEnabledMethods.FederationDistribution.Length);
            }
        }
    }
}
