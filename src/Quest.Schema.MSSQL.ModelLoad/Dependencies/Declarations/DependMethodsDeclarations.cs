/*
 * Sets up how dependency references are read from the properties of each MSSQL object type. Fill
 * asks the generator for each type's CommonMainType and registers parse methods per property, and
 * for some types a fill method or body-object indexes. The private helpers turn one condition (for
 * example conditions.All.More9) into up to four registrations. Each registration joins that
 * condition, through the convert delegate, with one of the load-mode conditions NoLimitation,
 * WithoutParseBodies, WithoutSystem and WithoutSystemAndParseBodies. The class keeps no state of
 * its own; every registration lands on the objects returned by generator.GetCommonObject.
 */
using System;
using System.Linq;
using Quest.Schema.Common.Interfaces;
using Quest.Schema.Common.Interfaces.Declarations;
using Quest.Schema.Common.Interfaces.Types;
using Quest.Schema.Common.ModelLoad.Dependencies;
using Quest.Schema.Common.ModelLoad.Dependencies.Declarations;
using Quest.Schema.Common.ModelLoad.Dependencies.Declarations.BodyParsers;
using Quest.Schema.Common.ModelLoad.Dependencies.Declarations.Types;
using Quest.Schema.MSSQL.Interfaces;
using Quest.Schema.MSSQL.Interfaces.Divisors;
using Quest.Schema.MSSQL.Interfaces.Dependencies;
using static Quest.Schema.MSSQL.ModelLoad.Dependencies.Declarations.DependMethods;
using Tree = Quest.Schema.Common.Interfaces.Tree;

namespace Quest.Schema.MSSQL.ModelLoad.Dependencies
{
    /// <summary>
    /// Static registrar: its only public entry point is Fill, and its helpers only pass their
    /// arguments on to CommonMainType methods.
    /// </summary>
    internal static class DependMethodsDeclarations
    {
        /// <summary>
        /// Passed as the dependType argument of the parse factories whenever a helper is called
        /// without an explicit number. The calls that pass 67u, 69u or 133u replace it for that one
        /// property only.
        /// </summary>
        private const UInt32 DefaultTypeFlags = 3;

        /// <summary>
        /// Called with the caller's condition set, a convert delegate that merges one of its
        /// conditions with one DependDivisors load-mode condition into a Condition of the caller's
        /// divisor type, and the generator whose object types are configured. Each block below
        /// takes one object type and configures it. Blocks for different types do not depend on
        /// each other.
        /// </summary>
        public static void Fill<TDvsr>(IDivisorConditions<TDvsr> conditions, Func<Condition<TDvsr>, IDivisorConditions<TwoPartDivisor<IntervalDivisor<Version>,TwoPartDivisor<ArrayDivisor<ServerEngineEditions>,ArrayDivisor<DependLoadTypes>>>>,Condition<TDvsr>> convert, DependSetGenerator<TDvsr, PropertyHolderContext, DependLoadContext> generator) where TDvsr: Divisor
        {
            // Server principal properties are set without any condition, using methods from the
            // statically imported ServerPrincipal rather than the generic ref-field parsers.
            CommonMainType<TDvsr, PropertyHolderContext, DependLoadContext> principal = generator.GetCommonObject(ObjType.Infos.ServerPrincipal);
            principal.SetMethod(ObjProperty.Infos.DefaultDatabase, ServerPrincipal.DefaultDatabase);
            principal.SetMethod(ObjProperty.Infos.CredentialName, ServerPrincipal.CredentialName);
            principal.SetMethod(ObjProperty.Infos.AsymmetricKeyName, ServerPrincipal.AsymmetricKeyName);
            principal.SetMethod(ObjProperty.Infos.CertificateName, ServerPrincipal.CertificateName);

            // The same CommonMainType variable pattern repeats for every type: fetch once, then
            // register each property with a plain Fill (no condition) or a conditioned helper.
            CommonMainType<TDvsr, PropertyHolderContext, DependLoadContext> databasePrincipal = generator.GetCommonObject(ObjType.Infos.DatabasePrincipal);

            // Expands to four SetMethod calls on databasePrincipal.Login under More8. NoLimitation
            // and WithoutParseBodies get ParseRefField(3, Login); WithoutSystem and
            // WithoutSystemAndParseBodies get ParseRefFieldWithoutSystem(3, Login).
            FillWithoutSystem(conditions.All.More8, databasePrincipal, ObjProperty.Infos.Login, convert);
            FillWithoutSystem(conditions.All.More8, databasePrincipal, ObjProperty.Infos.AuthorizationPrincipal, convert);
            FillWithoutSystem(conditions.All.More9, databasePrincipal, ObjProperty.Infos.DefaultSchema, convert);
            // The unconditioned Fill overloads register a single parser with no condition and no
            // load-mode split. Here that parser is ParseRefField with DefaultTypeFlags.
            Fill(databasePrincipal, ObjProperty.Infos.AsymmetricKey);
            Fill(databasePrincipal, ObjProperty.Infos.Certificate);

            CommonMainType<TDvsr, PropertyHolderContext, DependLoadContext> roleMember = generator.GetCommonObject(ObjType.Infos.RoleMember);

            // Explicit dependType of 69u instead of DefaultTypeFlags, so the four registrations
            // use ParseRefField(69, ReferencedPrincipal) and ParseRefFieldWithoutSystem(69,
            // ReferencedPrincipal).
            FillWithoutSystem(conditions.All.More8, roleMember, 69u, ObjProperty.Infos.ReferencedPrincipal,
                              convert);

            CommonMainType<TDvsr, PropertyHolderContext, DependLoadContext> alias = generator.GetCommonObject(ObjType.Infos.DatabasePrincipalAlias);

            FillWithoutSystem(conditions.All.More8, alias, ObjProperty.Infos.AliasedUser, convert);
            FillWithoutSystem(conditions.All.More8, alias, ObjProperty.Infos.ReferencedLogin, convert);

            CommonMainType<TDvsr, PropertyHolderContext, DependLoadContext> assembly = generator.GetCommonObject(ObjType.Infos.Assembly);

            FillWithoutSystem(conditions.All.More9, assembly, ObjProperty.Infos.AuthorizationPrincipal, convert);
            // DllFile is given the generic Empty method of DependMethods rather than a ref-field
            // parser, without any condition.
            assembly.SetMethod(ObjProperty.Infos.DllFile, DependMethods<PropertyHolderContext, DependLoadContext>.Empty<Tree.Search.SearchLevels>);

            CommonMainType<TDvsr, PropertyHolderContext, DependLoadContext> asymmetricKey = generator.GetCommonObject(ObjType.Infos.AsymmetricKey);

            FillWithoutSystem(conditions.All.More9, asymmetricKey, ObjProperty.Infos.AuthorizationPrincipal, convert);

            CommonMainType<TDvsr, PropertyHolderContext, DependLoadContext> certificate = generator.GetCommonObject(ObjType.Infos.Certificate);

            FillWithoutSystem(conditions.All.More9, certificate, ObjProperty.Infos.AuthorizationPrincipal, convert);

            CommonMainType<TDvsr, PropertyHolderContext, DependLoadContext> partitionScheme = generator.GetCommonObject(ObjType.Infos.PartitionScheme);

            Fill(partitionScheme, ObjProperty.Infos.Function);
            // Uses the ExceptAzure condition set instead of All. The overload taken depends on the
            // declared element type of FileGroups' PropertyInfo: a List of SearchLevels routes to
            // the ParseListOfRefField variants.
            FillWithoutSystem(conditions.ExceptAzure.More9, partitionScheme, ObjProperty.Infos.FileGroups, convert);

            CommonMainType<TDvsr, PropertyHolderContext, DependLoadContext> federationDistribution =
                generator.GetCommonObject(ObjType.Infos.FederationDistribution);

            federationDistribution.SetMethod(ObjProperty.Infos.Type, DependMethods<PropertyHolderContext, DependLoadContext>.Empty<Tree.Search.SearchLevels>);

            CommonMainType<TDvsr, PropertyHolderContext, DependLoadContext> schema = generator.GetCommonObject(ObjType.Infos.Schema);

            FillWithoutSystem(conditions.All.More9, schema, ObjProperty.Infos.AuthorizationPrincipal, convert);

            CommonMainType<TDvsr, PropertyHolderContext, DependLoadContext> owner = generator.GetCommonObject(ObjType.Infos.Owner);

            // Owner is the only type registered here with dependType 67u. The resulting parser is
            // ParseRefField(67, OwnerHolder), registered without a condition.
            Fill(owner, 67u, ObjProperty.Infos.OwnerHolder);

            CommonMainType<TDvsr, PropertyHolderContext, DependLoadContext> type = generator.GetCommonObject(ObjType.Infos.Type);

            FillWithoutSystem(conditions.All.More9, type, ObjProperty.Infos.AuthorizationPrincipal, convert);
            FillWithoutSystem(conditions.All.More9, type, ObjProperty.Infos.Assembly, convert);
            FillWithoutSystem(conditions.All.More8, type, ObjProperty.Infos.Type, convert);
            Fill(type, ObjProperty.Infos.Default);
            Fill(type, ObjProperty.Infos.Rule);

            CommonMainType<TDvsr, PropertyHolderContext, DependLoadContext> fullTextCatalog =
                generator.GetCommonObject(ObjType.Infos.FullTextCatalog);

            // The only use of Only9 in this method; every other conditioned registration for this
            // type uses More-style conditions.
            FillWithoutSystem(conditions.All.Only9, fullTextCatalog, ObjProperty.Infos.Dataspace, convert);
            FillWithoutSystem(conditions.All.More9, fullTextCatalog, ObjProperty.Infos.AuthorizationPrincipal, convert);

            CommonMainType<TDvsr, PropertyHolderContext, DependLoadContext> fullTextStopList =
                generator.GetCommonObject(ObjType.Infos.FullTextStopList);

            // Replaces the type's fill method before its properties are registered. The same
            // FillWithoutChildren is set for constraints, checks, keys and permission actions
            // below.
            fullTextStopList.SetFillMethod(ItemDependMethods<PropertyHolderContext,DependLoadContext>.FillWithoutChildren);

            FillWithoutSystem(conditions.All.More10, fullTextStopList, ObjProperty.Infos.AuthorizationPrincipal, convert);

            CommonMainType<TDvsr, PropertyHolderContext, DependLoadContext> xmlSchemaCollection = generator.GetCommonObject(ObjType.Infos.XmlSchemaCollection);

            FillWithoutSystem(conditions.All.More9, xmlSchemaCollection, ObjProperty.Infos.AuthorizationPrincipal, convert);

            CommonMainType<TDvsr, PropertyHolderContext, DependLoadContext> ddlTrigger = generator.GetCommonObject(ObjType.Infos.DDLTrigger);

            FillWithoutSystem(conditions.All.More9, ddlTrigger, ObjProperty.Infos.ExecutePrincipal, convert);
            FillWithoutSystem(conditions.All.More9, ddlTrigger, ObjProperty.Infos.Assembly, convert);
            // Registers the DDL trigger body parser under NoLimitation and WithoutSystem only. The
            // two ParseBodies-skipping load modes get no body method from this helper, so their
            // registrations for Body come only from other code, if any.
            FillWithoutBody(conditions.All.More9, ddlTrigger, ObjProperty.Infos.Body, BodyParsers.DDLTrigger, convert);
            // Body-object indexes follow the same two load modes as the body parser above. The
            // index number is taken from the DDLTriggerBodyObject type info, so parsed body
            // objects are tied to that type.
            FillBodyObjectIndexes(conditions.All.More9, ddlTrigger, ObjType.Infos.DDLTriggerBodyObject.Index, convert);

            CommonMainType<TDvsr, PropertyHolderContext, DependLoadContext> function = generator.GetCommonObject(ObjType.Infos.Function);

            FillWithoutSystem(conditions.All.More9, function, ObjProperty.Infos.AuthorizationPrincipal, convert);
            FillWithoutSystem(conditions.All.More9, function, ObjProperty.Infos.ExecutePrincipal, convert);
            FillWithoutSystem(conditions.All.More9, function, ObjProperty.Infos.Assembly, convert);
            FillWithoutBody(conditions.All.More8, function, ObjProperty.Infos.Body, BodyParsers.Function, convert);
            FillBodyObjectIndexes(conditions.All.More8, function, ObjType.Infos.FunctionBodyObject.Index, convert);

            CommonMainType<TDvsr, PropertyHolderContext, DependLoadContext> aggregate = generator.GetCommonObject(ObjType.Infos.Aggregate);

            FillWithoutSystem(conditions.All.More9, aggregate, ObjProperty.Infos.AuthorizationPrincipal, convert);
            FillWithoutSystem(conditions.All.More9, aggregate, ObjProperty.Infos.Assembly, convert);

            CommonMainType<TDvsr, PropertyHolderContext, DependLoadContext> procedure = generator.GetCommonObject(ObjType.Infos.Procedure);

            FillWithoutSystem(conditions.All.More9, procedure, ObjProperty.Infos.AuthorizationPrincipal, convert);
            FillWithoutSystem(conditions.All.More9, procedure, ObjProperty.Infos.ExecutePrincipal, convert);
            FillWithoutSystem(conditions.All.More9, procedure, ObjProperty.Infos.Assembly, convert);
            FillWithoutBody(conditions.All.More8, procedure, ObjProperty.Infos.Body, BodyParsers.Procedure, convert);
            FillBodyObjectIndexes(conditions.All.More8, procedure, ObjType.Infos.ProcedureBodyObject.Index, convert);

            CommonMainType<TDvsr, PropertyHolderContext, DependLoadContext> numberedProcedure =
                generator.GetCommonObject(ObjType.Infos.NumberedProcedure);

            // Numbered procedures reuse the Procedure body parser and the ProcedureBodyObject
            // index, but get no principal or assembly references.
            FillWithoutBody(conditions.All.More8, numberedProcedure, ObjProperty.Infos.Body, BodyParsers.Procedure, convert);
            FillBodyObjectIndexes(conditions.All.More8, numberedProcedure, ObjType.Infos.ProcedureBodyObject.Index, convert);

            CommonMainType<TDvsr, PropertyHolderContext, DependLoadContext> synonym = generator.GetCommonObject(ObjType.Infos.Synonym);

            FillWithoutSystem(conditions.All.More9, synonym, ObjProperty.Infos.AuthorizationPrincipal, convert);
            // Synonym base-object lookup uses a dedicated Synonym method rather than the generic
            // ref-field parsers, with no condition.
            synonym.SetMethod(ObjProperty.Infos.BaseObjectSearchLevels, Synonym.BaseObjectSearchLevels);

            CommonMainType<TDvsr, PropertyHolderContext, DependLoadContext> table = generator.GetCommonObject(ObjType.Infos.Table);

            FillWithoutSystem(conditions.All.More9, table, ObjProperty.Infos.AuthorizationPrincipal, convert);
            FillWithoutSystem(conditions.All.More8, table, ObjProperty.Infos.LOBDataspace, convert);
            Fill(table, ObjProperty.Infos.FilestreamDataspace);
            // Three table properties share the Empty method. Like the others registered through
            // plain SetMethod, they carry no version or load-mode condition.
            table.SetMethod(ObjProperty.Infos.DataspaceIndex, DependMethods<PropertyHolderContext, DependLoadContext>.Empty<Tree.Search.SearchLevels>);
            table.SetMethod(ObjProperty.Infos.FederatedColumn, DependMethods<PropertyHolderContext, DependLoadContext>.Empty<Tree.Search.SearchLevels>);
            table.SetMethod(ObjProperty.Infos.FederatedDistribution, DependMethods<PropertyHolderContext, DependLoadContext>.Empty<Tree.Search.SearchLevels>);

            CommonMainType<TDvsr, PropertyHolderContext, DependLoadContext> view = generator.GetCommonObject(ObjType.Infos.View);

            FillWithoutSystem(conditions.All.More9, view, ObjProperty.Infos.AuthorizationPrincipal, convert);
            FillWithoutBody(conditions.All.More8, view, ObjProperty.Infos.Body, BodyParsers.View, convert);
            FillBodyObjectIndexes(conditions.All.More8, view, ObjType.Infos.ViewBodyObject.Index, convert);

            CommonMainType<TDvsr, PropertyHolderContext, DependLoadContext> sequence = generator.GetCommonObject(ObjType.Infos.Sequence);

            FillWithoutSystem(conditions.All.More11, sequence, ObjProperty.Infos.AuthorizationPrincipal, convert);
            FillWithoutSystem(conditions.All.More11, sequence, ObjProperty.Infos.Type, convert);

            CommonMainType<TDvsr, PropertyHolderContext, DependLoadContext> dmlTrigger =
                generator.GetCommonObject(ObjType.Infos.DMLTrigger);

            FillWithoutSystem(conditions.All.More9, dmlTrigger, ObjProperty.Infos.ExecutePrincipal, convert);
            FillWithoutSystem(conditions.All.More9, dmlTrigger, ObjProperty.Infos.Assembly, convert);
            FillWithoutBody(conditions.All.More8, dmlTrigger, ObjProperty.Infos.Body, BodyParsers.DMLTrigger, convert);
            // The body parser for DML triggers is registered under More8 while the body-object
            // indexes use More9, so the two registrations cover different condition ranges.
            FillBodyObjectIndexes(conditions.All.More9, dmlTrigger, ObjType.Infos.DMLTriggerBodyObject.Index, convert);

            CommonMainType<TDvsr, PropertyHolderContext, DependLoadContext> constraint = generator.GetCommonObject(ObjType.Infos.DefaultDRI);

            // The DefaultDRI type is held in a variable named constraint; its fill method becomes
            // FillWithoutChildren before its referenced column gets ParseRefField(69,
            // ReferencedColumn).
            constraint.SetFillMethod(ItemDependMethods<PropertyHolderContext, DependLoadContext>.FillWithoutChildren);
            Fill(constraint, 69u, ObjProperty.Infos.ReferencedColumn);
            FillWithoutBody(conditions.All.More8, constraint, ObjProperty.Infos.Body, BodyParsers.DefaultDRI, convert);
            FillBodyObjectIndexes(conditions.All.More8, constraint, ObjType.Infos.DefaultBodyObject.Index, convert);

            CommonMainType<TDvsr, PropertyHolderContext, DependLoadContext> checkConstraint = generator.GetCommonObject(ObjType.Infos.Check);

            checkConstraint.SetFillMethod(ItemDependMethods<PropertyHolderContext, DependLoadContext>.FillWithoutChildren);
            FillWithoutBody(conditions.All.More8, checkConstraint, ObjProperty.Infos.Body, BodyParsers.Check, convert);
            FillBodyObjectIndexes(conditions.All.More8, checkConstraint, ObjType.Infos.ObjectPartBodyObject.Index, convert);

            CommonMainType<TDvsr, PropertyHolderContext, DependLoadContext> column = generator.GetCommonObject(ObjType.Infos.Column);

            Fill(column, ObjProperty.Infos.XmlCollection);
            // Column defaults use the statically imported Column.Default method instead of Fill,
            // while the type's Default property above goes through ParseRefField.
            column.SetMethod(ObjProperty.Infos.Default, Column.Default);
            Fill(column, ObjProperty.Infos.Rule);
            FillWithoutSystem(conditions.All.More8, column, ObjProperty.Infos.Type, convert);
            FillWithoutBody(conditions.All.More8, column, ObjProperty.Infos.Body, BodyParsers.Column, convert);
            FillBodyObjectIndexes(conditions.All.More8, column, ObjType.Infos.ObjectPartBodyObject.Index, convert);

            CommonMainType<TDvsr, PropertyHolderContext, DependLoadContext> foreignKey = generator.GetCommonObject(ObjType.Infos.ForeignKey);

            Fill(foreignKey, ObjProperty.Infos.RefTable);
            Fill(foreignKey, ObjProperty.Infos.ReferencedIndex);
            Fill(foreignKey, ObjProperty.Infos.Columns);
            Fill(foreignKey, ObjProperty.Infos.RefColumns);

            CommonMainType<TDvsr, PropertyHolderContext, DependLoadContext> index = generator.GetCommonObject(ObjType.Infos.Index);

            // Index dataspace references are only registered under the ExceptAzure condition set.
            FillWithoutSystem(conditions.ExceptAzure.More8, index, ObjProperty.Infos.Dataspace, convert);
            Fill(index, ObjProperty.Infos.PartitionColumn);
            Fill(index, 69u, ObjProperty.Infos.DependedKey);
            Fill(index, ObjProperty.Infos.PrimaryXmlIndex);
            // Indexed columns use a dedicated parser factory from the Index declarations, given
            // DefaultTypeFlags and the same property info it is registered under.
            index.SetMethod(ObjProperty.Infos.IndexedColumns,
                            Declarations.DependMethods.Index.ParseIndexedColumns(DefaultTypeFlags, ObjProperty.Infos.IndexedColumns));
            Fill(index, ObjProperty.Infos.IncludedColumns);

            CommonMainType<TDvsr, PropertyHolderContext, DependLoadContext> statistic = generator.GetCommonObject(ObjType.Infos.Statistic);

            Fill(statistic, ObjProperty.Infos.Columns);

            CommonMainType<TDvsr, PropertyHolderContext, DependLoadContext> key = generator.GetCommonObject(ObjType.Infos.Key);

            key.SetFillMethod(ItemDependMethods<PropertyHolderContext, DependLoadContext>.FillWithoutChildren);
            // Key's ReferencedIndex is set to Empty, while foreign and full-text indexes register
            // a real ref-field parser for the same property info.
            key.SetMethod(ObjProperty.Infos.ReferencedIndex, DependMethods<PropertyHolderContext, DependLoadContext>.Empty<Tree.Search.SearchLevels>);

        	CommonMainType<TDvsr, PropertyHolderContext, DependLoadContext> fullTextIndex = generator.GetCommonObject(ObjType.Infos.FullTextIndex);

            Fill(fullTextIndex, ObjProperty.Infos.ReferencedIndex);
            Fill(fullTextIndex, ObjProperty.Infos.FullTextCatalog);
            FillWithoutSystem(conditions.All.More10, fullTextIndex, ObjProperty.Infos.Dataspace, convert);

            // One condition object is shared by the four stop-list registrations below so they all
            // cover the same range.
            Condition<TDvsr> condition = conditions.All.More10;

            // FullTextStopList uses its own methods, so the four-way split done by
            // FillWithoutSystem is written out by hand. The two load modes that keep system
            // objects share FullTextIndex.FullTextStopList.
            fullTextIndex.SetMethod(convert(condition, DependDivisors.Conditions.NoLimitation),
                                    ObjProperty.Infos.FullTextStopList,
                                    FullTextIndex.FullTextStopList);

            fullTextIndex.SetMethod(convert(condition, DependDivisors.Conditions.WithoutParseBodies),
                                    ObjProperty.Infos.FullTextStopList,
                                    FullTextIndex.FullTextStopList);

            // The two load modes that exclude system objects share FullTextStopListWithoutSystem,
            // mirroring how FillWithoutSystem pairs its parsers.
            fullTextIndex.SetMethod(convert(condition, DependDivisors.Conditions.WithoutSystem), ObjProperty.Infos.FullTextStopList,
                                    FullTextIndex.FullTextStopListWithoutSystem);

            fullTextIndex.SetMethod(convert(condition, DependDivisors.Conditions.WithoutSystemAndParseBodies), ObjProperty.Infos.FullTextStopList,
                                    FullTextIndex.FullTextStopListWithoutSystem);

            CommonMainType<TDvsr, PropertyHolderContext, DependLoadContext> parameter = generator.GetCommonObject(ObjType.Infos.Parameter);

            FillWithoutSystem(conditions.All.More8, parameter, ObjProperty.Infos.Type, convert);
            Fill(parameter, ObjProperty.Infos.XmlCollection);

            CommonMainType<TDvsr, PropertyHolderContext, DependLoadContext> partitionParameter = generator.GetCommonObject(ObjType.Infos.PartitionParameter);

            // NativeType is registered only for the NoLimitation and WithoutParseBodies modes. No
            // method for it is registered here under the two WithoutSystem modes.
            partitionParameter.SetMethod(convert(conditions.All.More9, DependDivisors.Conditions.NoLimitation), ObjProperty.Infos.NativeType, PartitionParameter.NativeType);
            partitionParameter.SetMethod(convert(conditions.All.More9, DependDivisors.Conditions.WithoutParseBodies), ObjProperty.Infos.NativeType, PartitionParameter.NativeType);

            CommonMainType<TDvsr, PropertyHolderContext, DependLoadContext> fullTextIndexColumn = generator.GetCommonObject(ObjType.Infos.FullTextIndexColumn);

            // The fill method comes from the Column declarations rather than the generic
            // ItemDependMethods, and is set without a condition.
            fullTextIndexColumn.SetFillMethod(Declarations.ItemDependMethods.Column.FillColumnWithProperties);
            Fill(fullTextIndexColumn, ObjProperty.Infos.TypeColumn);

            CommonMainType<TDvsr, PropertyHolderContext, DependLoadContext> permissionHolder = generator.GetCommonObject(ObjType.Infos.PermissionHolder);

            // Permission holders choose their fill method by load mode. The two modes that keep
            // system objects use PermissionHolder.Fill.
            permissionHolder.SetFillMethod(convert(conditions.All.More8, DependDivisors.Conditions.NoLimitation), Declarations.ItemDependMethods.PermissionHolder.Fill);
            permissionHolder.SetFillMethod(convert(conditions.All.More8, DependDivisors.Conditions.WithoutParseBodies), Declarations.ItemDependMethods.PermissionHolder.Fill);
            // The two WithoutSystem modes use PermissionHolder.FillWithoutSystem, under the same
            // More8 range as the two lines above.
            permissionHolder.SetFillMethod(convert(conditions.All.More8, DependDivisors.Conditions.WithoutSystem), Declarations.ItemDependMethods.PermissionHolder.FillWithoutSystem);
            permissionHolder.SetFillMethod(convert(conditions.All.More8, DependDivisors.Conditions.WithoutSystemAndParseBodies), Declarations.ItemDependMethods.PermissionHolder.FillWithoutSystem);

            CommonMainType<TDvsr, PropertyHolderContext, DependLoadContext> permissionAction = generator.GetCommonObject(ObjType.Infos.PermissionAction);

            permissionAction.SetFillMethod(ItemDependMethods<PropertyHolderContext, DependLoadContext>.FillWithoutChildren);

            // Grantor is the only property here registered with dependType 133u.
            FillWithoutSystem(conditions.All.More8, permissionAction, 133u, ObjProperty.Infos.Grantor, convert);

            CommonMainType<TDvsr, PropertyHolderContext, DependLoadContext> extendedProperty = generator.GetCommonObject(ObjType.Infos.ExtendedProperty);

            // Extended properties get the Empty fill method and no property registrations, so
            // nothing further is set up for them in this method.
            extendedProperty.SetFillMethod(ItemDependMethods<PropertyHolderContext, DependLoadContext>.Empty);
        }

        #region Вспомогательный код

        /// <summary>
        /// Overload for single-reference properties that substitutes DefaultTypeFlags for
        /// dependType. An omitted masks argument arrives as an empty array and is passed on
        /// unchanged.
        /// </summary>
        private static void FillWithoutSystem<TDvsr>(Condition<TDvsr> condition, CommonMainType<TDvsr, PropertyHolderContext, DependLoadContext> type,
                                                     Common.Interfaces.ObjectProperties.PropertyInfo<Tree.Search.SearchLevels> info,
                                                     Func<Condition<TDvsr>,IDivisorConditions<TwoPartDivisor<IntervalDivisor<Version>, TwoPartDivisor<ArrayDivisor<ServerEngineEditions>, ArrayDivisor<DependLoadTypes>>>>, Condition<TDvsr>> convert,
                                                     params Int32[] masks) where TDvsr: Divisor
        {
            FillWithoutSystem(condition, type, DefaultTypeFlags, info, convert, masks);
        }

        /// <summary>
        /// Makes four SetMethod calls, one per load mode, all sharing condition, info and masks.
        /// Only the parser differs: ParseRefField for the two modes that keep system objects,
        /// ParseRefFieldWithoutSystem for the two that exclude them.
        /// </summary>
        private static void FillWithoutSystem<TDvsr>(Condition<TDvsr> condition, CommonMainType<TDvsr, PropertyHolderContext, DependLoadContext> type,
                                                     UInt32 dependType, Common.Interfaces.ObjectProperties.PropertyInfo<Tree.Search.SearchLevels> info,
                                                     Func<Condition<TDvsr>,IDivisorConditions<TwoPartDivisor<IntervalDivisor<Version>, TwoPartDivisor<ArrayDivisor<ServerEngineEditions>, ArrayDivisor<DependLoadTypes>>>>, Condition<TDvsr>> convert,
                                                     params Int32[] masks) where TDvsr: Divisor
        {
            // The factory is called again for each registration, so every load mode receives the
            // delegate returned by its own factory call.
            type.SetMethod(convert(condition, DependDivisors.Conditions.NoLimitation),
                           info,
                           DependMethods<PropertyHolderContext, DependLoadContext>.ParseRefField(dependType, info),
                           masks);
            type.SetMethod(convert(condition, DependDivisors.Conditions.WithoutParseBodies),
                           info,
                           DependMethods<PropertyHolderContext, DependLoadContext>.ParseRefField(dependType, info),
                           masks);
            // From here on the WithoutSystem factory is used. Skipping parse bodies does not
            // change which ref-field parser is chosen.
            type.SetMethod(convert(condition, DependDivisors.Conditions.WithoutSystem),
                           info,
                           DependMethods<PropertyHolderContext, DependLoadContext>.ParseRefFieldWithoutSystem(dependType, info),
                           masks);
            type.SetMethod(convert(condition, DependDivisors.Conditions.WithoutSystemAndParseBodies),
                           info,
                           DependMethods<PropertyHolderContext, DependLoadContext>.ParseRefFieldWithoutSystem(dependType, info),
                           masks);
        }

        /// <summary>
        /// List-valued counterpart of the overload at the top. Overload resolution picks it when
        /// info is a PropertyInfo of a List of SearchLevels, and it fills in DefaultTypeFlags.
        /// </summary>
        private static void FillWithoutSystem<TDvsr>(Condition<TDvsr> condition, CommonMainType<TDvsr, PropertyHolderContext, DependLoadContext> type,
                                                     Common.Interfaces.ObjectProperties.PropertyInfo<System.Collections.Generic.List<Tree.Search.SearchLevels>> info,
                                                     Func<Condition<TDvsr>,IDivisorConditions<TwoPartDivisor<IntervalDivisor<Version>,TwoPartDivisor<ArrayDivisor<ServerEngineEditions>,ArrayDivisor<DependLoadTypes>>>>,Condition<TDvsr>> convert,
                                                     params Int32[] masks) where TDvsr: Divisor
        {
            FillWithoutSystem(condition, type, DefaultTypeFlags, info, convert, masks);
        }

        /// <summary>
        /// Same four-mode pattern as the single-reference version, but it uses ParseListOfRefField
        /// and ParseListOfRefFieldWithoutSystem so that properties holding several references are
        /// parsed as a list.
        /// </summary>
        private static void FillWithoutSystem<TDvsr>(Condition<TDvsr> condition, CommonMainType<TDvsr, PropertyHolderContext, DependLoadContext> type,
                                                     UInt32 dependType, Common.Interfaces.ObjectProperties.PropertyInfo<System.Collections.Generic.List<Tree.Search.SearchLevels>> info,
                                                     Func<Condition<TDvsr>,IDivisorConditions<TwoPartDivisor<IntervalDivisor<Version>,TwoPartDivisor<ArrayDivisor<ServerEngineEditions>,ArrayDivisor<DependLoadTypes>>>>,Condition<TDvsr>> convert,
                                                     params Int32[] masks) where TDvsr: Divisor
        {
            type.SetMethod(convert(condition, DependDivisors.Conditions.NoLimitation),
                           info,
                           DependMethods<PropertyHolderContext, DependLoadContext>.ParseListOfRefField(dependType, info),
                           masks);
            type.SetMethod(convert(condition, DependDivisors.Conditions.WithoutParseBodies),
                           info,
                           DependMethods<PropertyHolderContext, DependLoadContext>.ParseListOfRefField(dependType, info),
                           masks);
            type.SetMethod(convert(condition, DependDivisors.Conditions.WithoutSystem),
                           info,
                           DependMethods<PropertyHolderContext, DependLoadContext>.ParseListOfRefFieldWithoutSystem(dependType, info),
                           masks);
            type.SetMethod(convert(condition, DependDivisors.Conditions.WithoutSystemAndParseBodies),
                           info,
                           DependMethods<PropertyHolderContext, DependLoadContext>.ParseListOfRefFieldWithoutSystem(dependType, info),
                           masks);
        }

        /// <summary>
        /// Registers a body parser's two methods for a string property. ParseBody goes under
        /// NoLimitation and ParseBodyWithoutSystem under WithoutSystem. The WithoutParseBodies
        /// modes are not registered.
        /// </summary>
        private static void FillWithoutBody<TDvsr>(Condition<TDvsr> condition, CommonMainType<TDvsr, PropertyHolderContext, DependLoadContext> type,
                                                   Common.Interfaces.ObjectProperties.PropertyInfo<String> info,
                                                   BodyParser<PropertyHolderContext,DependLoadContext> parser,
                                                   Func<Condition<TDvsr>,IDivisorConditions<TwoPartDivisor<IntervalDivisor<Version>, TwoPartDivisor<ArrayDivisor<ServerEngineEditions>, ArrayDivisor<DependLoadTypes>>>>, Condition<TDvsr>> convert,
                                                   params Int32[] masks) where TDvsr: Divisor
        {
            // A null parser skips both registrations without error, leaving the property with no
            // body method from this helper.
            if (!Object.ReferenceEquals(parser, null))
            {
                type.SetMethod(convert(condition, DependDivisors.Conditions.NoLimitation),
                               info,
                               parser.ParseBody,
                               masks);
                type.SetMethod(convert(condition, DependDivisors.Conditions.WithoutSystem),
                               info,
                               parser.ParseBodyWithoutSystem,
                               masks);
            }
        }

        /// <summary>
        /// Registers the body-object type index under the same two load modes FillWithoutBody uses,
        /// NoLimitation and WithoutSystem. Callers pair the two helpers for every type that has a
        /// body parser.
        /// </summary>
        private static void FillBodyObjectIndexes<TDvsr>(Condition<TDvsr> condition, CommonMainType<TDvsr, PropertyHolderContext, DependLoadContext> type,
                                                         Int32 index, Func<Condition<TDvsr>,IDivisorConditions<TwoPartDivisor<IntervalDivisor<Version>, TwoPartDivisor<ArrayDivisor<ServerEngineEditions>, ArrayDivisor<DependLoadTypes>>>>, Condition<TDvsr>> convert) where TDvsr: Divisor
        {
            type.SetBodyIndexes(convert(condition, DependDivisors.Conditions.NoLimitation), index);
            type.SetBodyIndexes(convert(condition, DependDivisors.Conditions.WithoutSystem), index);
        }

        /// <summary>
        /// Unconditioned overloads start here. They call the SetMethod overload that takes no
        /// condition, unlike the FillWithoutSystem family. This one fills in DefaultTypeFlags for a
        /// single-reference property.
        /// </summary>
        private static void Fill<TDvsr>(CommonMainType<TDvsr,PropertyHolderContext, DependLoadContext> type, Common.Interfaces.ObjectProperties.PropertyInfo<Tree.Search.SearchLevels> info, params Int32[] masks)
        {
            Fill(type, DefaultTypeFlags, info, masks);
        }

        /// <summary>
        /// Registers ParseRefField(dependType, info) once, with no load-mode variants, so the same
        /// parser is kept regardless of the WithoutSystem distinction.
        /// </summary>
        private static void Fill<TDvsr>(CommonMainType<TDvsr,PropertyHolderContext, DependLoadContext> type, UInt32 dependType, Common.Interfaces.ObjectProperties.PropertyInfo<Tree.Search.SearchLevels> info, params Int32[] masks)
        {
            type.SetMethod(info, DependMethods<PropertyHolderContext, DependLoadContext>.ParseRefField(dependType, info), masks);
        }

        /// <summary>
        /// Overload for properties typed as SearchLevels of String, filling in DefaultTypeFlags.
        /// </summary>
        private static void Fill<TDvsr>(CommonMainType<TDvsr,PropertyHolderContext, DependLoadContext> type, Common.Interfaces.ObjectProperties.PropertyInfo<Tree.Search.SearchLevels<String>> info, params Int32[] masks)
        {
            Fill(type, DefaultTypeFlags, info, masks);
        }

        /// <summary>
        /// Uses ParseSearchLevels instead of ParseRefField, chosen purely by the
        /// String-parameterised PropertyInfo type of info.
        /// </summary>
        private static void Fill<TDvsr>(CommonMainType<TDvsr,PropertyHolderContext, DependLoadContext> type, UInt32 dependType, Common.Interfaces.ObjectProperties.PropertyInfo<Tree.Search.SearchLevels<String>> info, params Int32[] masks)
        {
            type.SetMethod(info, DependMethods<PropertyHolderContext, DependLoadContext>.ParseSearchLevels(dependType, info), masks);
        }

        /// <summary>
        /// List-valued unconditioned overload that supplies DefaultTypeFlags, used for properties
        /// such as foreign-key Columns and RefColumns when their info is list-typed.
        /// </summary>
        private static void Fill<TDvsr>(CommonMainType<TDvsr,PropertyHolderContext, DependLoadContext> type, Common.Interfaces.ObjectProperties.PropertyInfo<System.Collections.Generic.List<Tree.Search.SearchLevels>> info, params Int32[] masks)
        {
            Fill(type, DefaultTypeFlags, info, masks);
        }

        /// <summary>
        /// Registers ParseListOfRefField once, without a condition. It is the list counterpart of
        /// the single-reference Fill above.
        /// </summary>
        private static void Fill<TDvsr>(CommonMainType<TDvsr,PropertyHolderContext, DependLoadContext> type, UInt32 dependType, Common.Interfaces.ObjectProperties.PropertyInfo<System.Collections.Generic.List<Tree.Search.SearchLevels>> info, params Int32[] masks)
        {
            type.SetMethod(info, DependMethods<PropertyHolderContext, DependLoadContext>.ParseListOfRefField(dependType, info), masks);
        }
        #endregion
    }
}
