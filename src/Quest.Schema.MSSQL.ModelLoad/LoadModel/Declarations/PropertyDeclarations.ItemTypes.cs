/*
 * Declares which properties each item type of a main object type carries, and under which load
 * condition, for a generator of property type sets. FillItemTypes makes one Add call per main
 * type, condition path and property. Add fans each call out to every listed item type by fetching
 * that item type's setter from the generator and adding the property with the condition. So one
 * property can be declared for the same main type several times, each time for another set of item
 * types or under another condition: Collation on columns, for example, sits under All.All.More8
 * for item types 5, 6 and 3 and under ExceptAzure.More10 for item type 9.
 */
using System;
using System.Collections.Generic;
using Quest.Schema.Common.Interfaces.Declarations;
using Quest.Schema.Common.Interfaces.ObjectProperties;
using Quest.Schema.Common.Interfaces.Tree.Search;
using Quest.Schema.Common.Interfaces.Types;
using Quest.Schema.Common.ModelLoad.Declarations.PropertyLoaders;
using Quest.Schema.Common.Types.Interfaces.Properties.Common.Generators;
using Quest.Schema.MSSQL.Interfaces;
using Quest.Schema.MSSQL.Interfaces.Divisors;
using Quest.Schema.MSSQL.Interfaces.Enums;
using Quest.Schema.MSSQL.Snapshot;
using Quest.Shared.MSSQL.Types;
using LoadConditions = Quest.Schema.Common.Interfaces.TwoPartDivisor<Quest.Schema.Common.Interfaces.IntervalDivisor<System.Version>, Quest.Schema.Common.Interfaces.TwoPartDivisor<Quest.Schema.Common.Interfaces.ArrayDivisor<Quest.Schema.MSSQL.Interfaces.ServerEngineEditions>, Quest.Schema.Common.Interfaces.ArrayDivisor<Quest.Schema.Common.Interfaces.Snapshot.SnapshotLoadTypes>>>;
using ModelConditions = Quest.Schema.Common.Interfaces.TwoPartDivisor<Quest.Schema.Common.Interfaces.IntervalDivisor<System.Version>, Quest.Schema.Common.Interfaces.ArrayDivisor<Quest.Schema.MSSQL.Interfaces.ServerEngineEditions>>;

namespace Quest.Schema.MSSQL.ModelLoad.LoadModel.Declarations
{
    public static partial class PropertyDeclarations
    {
        public static partial class ModelLoader
        {
            /// <summary>The properties that only some item types of a main type have.</summary>
            public static void FillItemTypes<TDvsr>(ILoadDivisorConditions<TDvsr> conditions, IPropertyTypeSetGenerator<TDvsr> generator)
            {
                // Collation, Length, Precision and Scale are each declared for item types 5, 6 and
                // 3 under All.All.More8. The ExceptAzure.More10 lines below add Collation, Length,
                // Precision and Scale for item type 9, Length for 12, and Default for 12. Each
                // item type therefore keeps its own condition for the same property.
                Add(generator, ObjType.Infos.Column, conditions.All.All.More8, ObjProperty.Infos.Collation, 5, 6, 3);
                // IsNullable for item type 5 uses More9 rather than More8. Item types 3, 6, 10, 9
                // and 12 receive IsNullable further down, each group under its own condition.
                Add(generator, ObjType.Infos.Column, conditions.All.All.More9, ObjProperty.Infos.IsNullable, 5);
                Add(generator, ObjType.Infos.Column, conditions.All.All.More8, ObjProperty.Infos.Length, 5, 6, 3);
                Add(generator, ObjType.Infos.Column, conditions.All.All.More8, ObjProperty.Infos.Precision, 5, 6, 3);
                Add(generator, ObjType.Infos.Column, conditions.All.All.More8, ObjProperty.Infos.Scale, 5, 6, 3);
                // Default is split by item type: 12 here under ExceptAzure.More10, and 3 further
                // down under All.All.More8.
                Add(generator, ObjType.Infos.Column, conditions.All.ExceptAzure.More10, ObjProperty.Infos.Default, 12);
                Add(generator, ObjType.Infos.Column, conditions.All.ExceptAzure.More10, ObjProperty.Infos.Length, 12, 9);
                // Rule goes to item types 6 and 3 only, and on the ExceptAzure path, while Default
                // for item type 3 is on All.
                Add(generator, ObjType.Infos.Column, conditions.All.ExceptAzure.More8, ObjProperty.Infos.Rule, 6, 3);
                Add(generator, ObjType.Infos.Column, conditions.All.All.More8, ObjProperty.Infos.Default, 3);
                Add(generator, ObjType.Infos.Column, conditions.All.ExceptAzure.More8, ObjProperty.Infos.IsRowGUID, 3);
                // The XML properties for item type 3 need More9. Item type 9 gets the same two
                // under ExceptAzure.More10.
                Add(generator, ObjType.Infos.Column, conditions.All.ExceptAzure.More9, ObjProperty.Infos.IsXMLDocument, 3);
                Add(generator, ObjType.Infos.Column, conditions.All.ExceptAzure.More9, ObjProperty.Infos.XmlCollection, 3);
                Add(generator, ObjType.Infos.Column, conditions.All.ExceptAzure.More10, ObjProperty.Infos.Collation, 9);
                Add(generator, ObjType.Infos.Column, conditions.All.ExceptAzure.More10, ObjProperty.Infos.IsXMLDocument, 9);
                Add(generator, ObjType.Infos.Column, conditions.All.ExceptAzure.More10, ObjProperty.Infos.Precision, 9);
                Add(generator, ObjType.Infos.Column, conditions.All.ExceptAzure.More10, ObjProperty.Infos.Scale, 9);
                Add(generator, ObjType.Infos.Column, conditions.All.ExceptAzure.More10, ObjProperty.Infos.XmlCollection, 9);

                // The execute principal of a trigger is declared per item type with different
                // edition paths: 64 under ExceptAzure.More9 and 128 under All.All.More9. DML
                // triggers repeat the same split.
                Add(generator, ObjType.Infos.DDLTrigger, conditions.All.ExceptAzure.More9, ObjProperty.Infos.ExecutePrincipal, 64);
                Add(generator, ObjType.Infos.DDLTrigger, conditions.All.All.More9, ObjProperty.Infos.ExecutePrincipal, 128);

                Add(generator, ObjType.Infos.DMLTrigger, conditions.All.ExceptAzure.More9, ObjProperty.Infos.ExecutePrincipal, 64);
                Add(generator, ObjType.Infos.DMLTrigger, conditions.All.All.More9, ObjProperty.Infos.ExecutePrincipal, 128);

                // Functions get both principal properties for item types 69 and 67 under
                // ExceptAzure.More9, and for 133 and 131 under All.All.More9. Procedures repeat
                // this with 67 and with 131 and 133.
                Add(generator, ObjType.Infos.Function, conditions.All.ExceptAzure.More9, ObjProperty.Infos.AuthorizationPrincipal, 69, 67);
                Add(generator, ObjType.Infos.Function, conditions.All.ExceptAzure.More9, ObjProperty.Infos.ExecutePrincipal, 69, 67);
                Add(generator, ObjType.Infos.Function, conditions.All.All.More9, ObjProperty.Infos.AuthorizationPrincipal, 133, 131);
                Add(generator, ObjType.Infos.Function, conditions.All.All.More9, ObjProperty.Infos.ExecutePrincipal, 133, 131);

                // Dataspace for indexes is spread over three conditions, all on the ExceptAzure
                // path: item type 20 under More11, item types 3, 6, 9 and 5 under More8, and 18
                // and 17 under More10.
                Add(generator, ObjType.Infos.Index, conditions.All.ExceptAzure.More11, ObjProperty.Infos.Dataspace, 20);
                Add(generator, ObjType.Infos.Index, conditions.All.ExceptAzure.More8, ObjProperty.Infos.Dataspace, 3, 6, 9, 5);
                Add(generator, ObjType.Infos.Index, conditions.All.ExceptAzure.More10, ObjProperty.Infos.Dataspace, 18, 17);
                // The four grid-level properties for item types 18 and 17 are declared here under
                // ExceptAzure.More11. They are declared again further down under
                // ExceptAzure.More10, so the same item-type and property pairs appear under two
                // conditions.
                Add(generator, ObjType.Infos.Index, conditions.All.ExceptAzure.More11, ObjProperty.Infos.Level1Grid, 18, 17);
                Add(generator, ObjType.Infos.Index, conditions.All.ExceptAzure.More11, ObjProperty.Infos.Level2Grid, 18, 17);
                Add(generator, ObjType.Infos.Index, conditions.All.ExceptAzure.More11, ObjProperty.Infos.Level3Grid, 18, 17);
                Add(generator, ObjType.Infos.Index, conditions.All.ExceptAzure.More11, ObjProperty.Infos.Level4Grid, 18, 17);

                // The parameter XML properties and Length, Precision and Scale cover item types 6,
                // 3 and 5. Item type 9 is absent from these lines, though it gets NativeType, Type
                // and OrderIndex further down.
                Add(generator, ObjType.Infos.Parameter, conditions.All.ExceptAzure.More9, ObjProperty.Infos.IsXMLDocument, 6, 3, 5);
                Add(generator, ObjType.Infos.Parameter, conditions.All.All.More8, ObjProperty.Infos.Length, 6, 3, 5);
                Add(generator, ObjType.Infos.Parameter, conditions.All.All.More8, ObjProperty.Infos.Precision, 6, 3, 5);
                Add(generator, ObjType.Infos.Parameter, conditions.All.All.More8, ObjProperty.Infos.Scale, 6, 3, 5);
                Add(generator, ObjType.Infos.Parameter, conditions.All.ExceptAzure.More9, ObjProperty.Infos.XmlCollection, 6, 3, 5);
                // DefaultValue is declared only for parameter item type 3, under All.All.More9.
                Add(generator, ObjType.Infos.Parameter, conditions.All.All.More9, ObjProperty.Infos.DefaultValue, 3);

                Add(generator, ObjType.Infos.Procedure, conditions.All.ExceptAzure.More9, ObjProperty.Infos.AuthorizationPrincipal, 67);
                Add(generator, ObjType.Infos.Procedure, conditions.All.ExceptAzure.More9, ObjProperty.Infos.ExecutePrincipal, 67);
                // Item types 131 and 133 are listed for procedures as well as for functions. Both
                // main types therefore carry the principal properties for both item types.
                Add(generator, ObjType.Infos.Procedure, conditions.All.All.More9, ObjProperty.Infos.AuthorizationPrincipal, 131, 133);
                Add(generator, ObjType.Infos.Procedure, conditions.All.All.More9, ObjProperty.Infos.ExecutePrincipal, 131, 133);

                // IsPasswordExpired goes to the same item types, 259 and 515, as
                // MustChangePassword, PasswordExpirationEnabled and PasswordPolicyEnforced further
                // down.
                Add(generator, ObjType.Infos.ServerPrincipal, conditions.All.ExceptAzure.More9, ObjProperty.Infos.IsPasswordExpired, 259, 515);

                // Table item type 3 gets its storage properties under differing versions, all on
                // ExceptAzure: FilestreamDataspace needs More10, LargeValueTypesOutOfRow needs
                // More9, and LOBDataspace and TextInRowLimit need More8.
                Add(generator, ObjType.Infos.Table, conditions.All.ExceptAzure.More10, ObjProperty.Infos.FilestreamDataspace, 3);
                Add(generator, ObjType.Infos.Table, conditions.All.ExceptAzure.More9, ObjProperty.Infos.LargeValueTypesOutOfRow, 3);
                Add(generator, ObjType.Infos.Table, conditions.All.ExceptAzure.More8, ObjProperty.Infos.LOBDataspace, 3);
                Add(generator, ObjType.Infos.Table, conditions.All.ExceptAzure.More8, ObjProperty.Infos.TextInRowLimit, 3);
                // The federation properties are the only declarations in this method on the
                // SQLAzureFederation edition path, and both need More11.
                Add(generator, ObjType.Infos.Table, conditions.All.SQLAzureFederation.More11, ObjProperty.Infos.FederatedColumn, 3);
                Add(generator, ObjType.Infos.Table, conditions.All.SQLAzureFederation.More11, ObjProperty.Infos.FederatedDistribution, 3);

                // Collation covers item types 389, 645 and 387. Length, Precision and Scale leave
                // out 387, and Default and Rule are only for 645, on the ExceptAzure path.
                Add(generator, ObjType.Infos.Type, conditions.All.All.More8, ObjProperty.Infos.Collation, 389, 645, 387);
                Add(generator, ObjType.Infos.Type, conditions.All.All.More8, ObjProperty.Infos.Length, 389, 645);
                Add(generator, ObjType.Infos.Type, conditions.All.All.More8, ObjProperty.Infos.Precision, 389, 645);
                Add(generator, ObjType.Infos.Type, conditions.All.All.More8, ObjProperty.Infos.Scale, 389, 645);
                Add(generator, ObjType.Infos.Type, conditions.All.ExceptAzure.More8, ObjProperty.Infos.Default, 645);
                Add(generator, ObjType.Infos.Type, conditions.All.ExceptAzure.More8, ObjProperty.Infos.Rule, 645);

                Add(generator, ObjType.Infos.ServerPrincipal, conditions.All.ExceptAzure.More9, ObjProperty.Infos.AsymmetricKeyName, 266, 522);
                Add(generator, ObjType.Infos.ServerPrincipal, conditions.All.ExceptAzure.More9, ObjProperty.Infos.CertificateName, 268, 524);
                // CredentialName spans four item types: 259, 515, 261 and 517. DenyWindowsLogin
                // covers only 261 and 517, and it needs More8 where the other login properties
                // need More9.
                Add(generator, ObjType.Infos.ServerPrincipal, conditions.All.ExceptAzure.More9, ObjProperty.Infos.CredentialName, 259, 515, 261, 517);
                Add(generator, ObjType.Infos.ServerPrincipal, conditions.All.ExceptAzure.More8, ObjProperty.Infos.DenyWindowsLogin, 261, 517);
                Add(generator, ObjType.Infos.ServerPrincipal, conditions.All.ExceptAzure.More9, ObjProperty.Infos.MustChangePassword, 259, 515);
                Add(generator, ObjType.Infos.ServerPrincipal, conditions.All.ExceptAzure.More9, ObjProperty.Infos.PasswordExpirationEnabled, 259, 515);
                Add(generator, ObjType.Infos.ServerPrincipal, conditions.All.ExceptAzure.More9, ObjProperty.Infos.PasswordPolicyEnforced, 259, 515);

                // Login and WindowsPrincipalName for item types 259 and 515 use All.All.More8.
                // WindowsPrincipalName is added for 274 and 530 only under ExceptAzure.More11.
                Add(generator, ObjType.Infos.DatabasePrincipal, conditions.All.All.More8, ObjProperty.Infos.Login, 259, 515);
                Add(generator, ObjType.Infos.DatabasePrincipal, conditions.All.All.More8, ObjProperty.Infos.WindowsPrincipalName, 259, 515);
                Add(generator, ObjType.Infos.DatabasePrincipal, conditions.All.ExceptAzure.More11, ObjProperty.Infos.WindowsPrincipalName, 274, 530);
                // AuthorizationPrincipal for database principals applies to item types 262 and 518
                // on the All path, and to 529 only on the ExceptAzure path.
                Add(generator, ObjType.Infos.DatabasePrincipal, conditions.All.All.More8, ObjProperty.Infos.AuthorizationPrincipal, 262, 518);
                Add(generator, ObjType.Infos.DatabasePrincipal, conditions.All.ExceptAzure.More8, ObjProperty.Infos.AuthorizationPrincipal, 529);
                // DefaultSchema is built up over three calls, adding item types by condition: 259,
                // 515, 261 and 517 on All.More9; 266, 522, 268 and 524 on ExceptAzure.More9; and
                // 265, 521, 274 and 530 on ExceptAzure.More11.
                Add(generator, ObjType.Infos.DatabasePrincipal, conditions.All.All.More9, ObjProperty.Infos.DefaultSchema, 259, 515, 261, 517);
                Add(generator, ObjType.Infos.DatabasePrincipal, conditions.All.ExceptAzure.More9, ObjProperty.Infos.DefaultSchema, 266, 522, 268, 524);
                Add(generator, ObjType.Infos.DatabasePrincipal, conditions.All.ExceptAzure.More11, ObjProperty.Infos.DefaultSchema, 265, 521, 274, 530);
                // AsymmetricKey and Certificate use the same item types as AsymmetricKeyName and
                // CertificateName on server principals: 266 and 522, and 268 and 524.
                Add(generator, ObjType.Infos.DatabasePrincipal, conditions.All.ExceptAzure.More9, ObjProperty.Infos.AsymmetricKey, 266, 522);
                Add(generator, ObjType.Infos.DatabasePrincipal, conditions.All.ExceptAzure.More9, ObjProperty.Infos.Certificate, 268, 524);
                // LanguageName shares its item types and its condition with the last DefaultSchema
                // group.
                Add(generator, ObjType.Infos.DatabasePrincipal, conditions.All.ExceptAzure.More11, ObjProperty.Infos.LanguageName, 265, 521, 274, 530);

                // The option properties of table item type 3 use the All path, while the same
                // properties for item type 5 are declared only on ExceptAzure.More11. For item
                // type 3, LockEscalation needs More10 and HasVarDecimalStorageFormat needs
                // ExceptAzure.More9.
                Add(generator, ObjType.Infos.Table, conditions.All.All.More8, ObjProperty.Infos.AnsiNulls, 3);
                Add(generator, ObjType.Infos.Table, conditions.All.All.More8, ObjProperty.Infos.QuotedIdentifier, 3);
                Add(generator, ObjType.Infos.Table, conditions.All.All.More8, ObjProperty.Infos.LockOnBulkLoad, 3);
                Add(generator, ObjType.Infos.Table, conditions.All.All.More10, ObjProperty.Infos.LockEscalation, 3);
                Add(generator, ObjType.Infos.Table, conditions.All.ExceptAzure.More9, ObjProperty.Infos.HasVarDecimalStorageFormat, 3);
                Add(generator, ObjType.Infos.Table, conditions.All.ExceptAzure.More11, ObjProperty.Infos.AnsiNulls, 5);
                Add(generator, ObjType.Infos.Table, conditions.All.ExceptAzure.More11, ObjProperty.Infos.QuotedIdentifier, 5);
                Add(generator, ObjType.Infos.Table, conditions.All.ExceptAzure.More11, ObjProperty.Infos.LockOnBulkLoad, 5);
                Add(generator, ObjType.Infos.Table, conditions.All.ExceptAzure.More11, ObjProperty.Infos.LockEscalation, 5);
                Add(generator, ObjType.Infos.Table, conditions.All.ExceptAzure.More11, ObjProperty.Infos.HasVarDecimalStorageFormat, 5);
                Add(generator, ObjType.Infos.Table, conditions.All.ExceptAzure.More11, ObjProperty.Infos.FilestreamDataspace, 5);
                // The FileTable properties are declared only for table item type 5.
                Add(generator, ObjType.Infos.Table, conditions.All.ExceptAzure.More11, ObjProperty.Infos.FileTableCollateFilename, 5);
                Add(generator, ObjType.Infos.Table, conditions.All.ExceptAzure.More11, ObjProperty.Infos.FileTableDirectory, 5);

                // Body and IsPersisted are declared for column item type 5, and Seed and Increment
                // for item type 6 only.
                Add(generator, ObjType.Infos.Column, conditions.All.All.More8, ObjProperty.Infos.Body, 5);
                Add(generator, ObjType.Infos.Column, conditions.All.All.More9, ObjProperty.Infos.IsPersisted, 5);
                Add(generator, ObjType.Infos.Column, conditions.All.All.More8, ObjProperty.Infos.Seed, 6);
                Add(generator, ObjType.Infos.Column, conditions.All.All.More8, ObjProperty.Infos.Increment, 6);
                // IsNullable and IsReplicated are each split three ways. Item types 3 and 6 (and
                // also 5 for IsReplicated) fall under All.More8, 10 under All.More10, and 9 and 12
                // under ExceptAzure.More10.
                Add(generator, ObjType.Infos.Column, conditions.All.All.More8, ObjProperty.Infos.IsNullable, 3, 6);
                Add(generator, ObjType.Infos.Column, conditions.All.All.More10, ObjProperty.Infos.IsNullable, 10);
                Add(generator, ObjType.Infos.Column, conditions.All.ExceptAzure.More10, ObjProperty.Infos.IsNullable, 9, 12);
                Add(generator, ObjType.Infos.Column, conditions.All.All.More8, ObjProperty.Infos.IsReplicated, 3, 5, 6);
                Add(generator, ObjType.Infos.Column, conditions.All.All.More10, ObjProperty.Infos.IsReplicated, 10);
                Add(generator, ObjType.Infos.Column, conditions.All.ExceptAzure.More10, ObjProperty.Infos.IsReplicated, 9, 12);

                // NativeType, Type and IsNullable cover all of 387, 389 and 645 under More8.
                // AuthorizationPrincipal needs More9 for those item types and More10 for 646,
                // which gets no other property in this method.
                Add(generator, ObjType.Infos.Type, conditions.All.All.More8, ObjProperty.Infos.NativeType, 387, 389, 645);
                Add(generator, ObjType.Infos.Type, conditions.All.All.More8, ObjProperty.Infos.Type, 387, 389, 645);
                Add(generator, ObjType.Infos.Type, conditions.All.All.More8, ObjProperty.Infos.IsNullable, 387, 389, 645);
                Add(generator, ObjType.Infos.Type, conditions.All.All.More9, ObjProperty.Infos.AuthorizationPrincipal, 387, 389, 645);
                Add(generator, ObjType.Infos.Type, conditions.All.All.More10, ObjProperty.Infos.AuthorizationPrincipal, 646);

                // IsClustered includes index item type 3, but IsUnique and IgnoreDupKey do not.
                // IndexFilter is only for item type 5, from More10.
                Add(generator, ObjType.Infos.Index, conditions.All.All.More8, ObjProperty.Infos.IsClustered, 3, 5, 6, 9);
                Add(generator, ObjType.Infos.Index, conditions.All.All.More8, ObjProperty.Infos.IsUnique, 5, 6, 9);
                Add(generator, ObjType.Infos.Index, conditions.All.All.More8, ObjProperty.Infos.IgnoreDupKey, 5, 6, 9);
                Add(generator, ObjType.Infos.Index, conditions.All.All.More10, ObjProperty.Infos.IndexFilter, 5);
                // Index item type 12 gets the XML index properties on ExceptAzure.More9.
                Add(generator, ObjType.Infos.Index, conditions.All.ExceptAzure.More9, ObjProperty.Infos.PrimaryXmlIndex, 12);
                Add(generator, ObjType.Infos.Index, conditions.All.ExceptAzure.More9, ObjProperty.Infos.XmlSecondaryIndexType, 12);
                // The bounding-box coordinates are only for item type 18. CellsPerObject,
                // TessellationScheme and the grid levels cover both 17 and 18.
                Add(generator, ObjType.Infos.Index, conditions.All.ExceptAzure.More10, ObjProperty.Infos.BoundingBoxXMax, 18);
                Add(generator, ObjType.Infos.Index, conditions.All.ExceptAzure.More10, ObjProperty.Infos.BoundingBoxXMin, 18);
                Add(generator, ObjType.Infos.Index, conditions.All.ExceptAzure.More10, ObjProperty.Infos.BoundingBoxYMax, 18);
                Add(generator, ObjType.Infos.Index, conditions.All.ExceptAzure.More10, ObjProperty.Infos.BoundingBoxYMin, 18);
                Add(generator, ObjType.Infos.Index, conditions.All.ExceptAzure.More10, ObjProperty.Infos.CellsPerObject, 17, 18);
                Add(generator, ObjType.Infos.Index, conditions.All.ExceptAzure.More10, ObjProperty.Infos.TessellationScheme, 17, 18);
                Add(generator, ObjType.Infos.Index, conditions.All.ExceptAzure.More10, ObjProperty.Infos.Level1Grid, 17, 18);
                Add(generator, ObjType.Infos.Index, conditions.All.ExceptAzure.More10, ObjProperty.Infos.Level2Grid, 17, 18);
                Add(generator, ObjType.Infos.Index, conditions.All.ExceptAzure.More10, ObjProperty.Infos.Level3Grid, 17, 18);
                Add(generator, ObjType.Infos.Index, conditions.All.ExceptAzure.More10, ObjProperty.Infos.Level4Grid, 17, 18);

                // Procedures and functions share five declarations for item types 131 and 133. The
                // loop issues the same calls for each main type: four under More8 and
                // ExecutePrincipalType under More9.
                foreach (var module in new[] { ObjType.Infos.Procedure, ObjType.Infos.Function })
                {
                    Add(generator, module, conditions.All.All.More8, ObjProperty.Infos.Body, 131, 133);
                    Add(generator, module, conditions.All.All.More8, ObjProperty.Infos.AnsiNulls, 131, 133);
                    Add(generator, module, conditions.All.All.More8, ObjProperty.Infos.QuotedIdentifier, 131, 133);
                    Add(generator, module, conditions.All.All.More8, ObjProperty.Infos.Encrypted, 131, 133);
                    Add(generator, module, conditions.All.All.More9, ObjProperty.Infos.ExecutePrincipalType, 131, 133);
                }
                // Inline and Schemabound are function-only and come from More8. NullOnNullInput
                // needs More9.
                Add(generator, ObjType.Infos.Function, conditions.All.All.More8, ObjProperty.Infos.Inline, 131, 133);
                Add(generator, ObjType.Infos.Function, conditions.All.All.More8, ObjProperty.Infos.Schemabound, 131, 133);
                Add(generator, ObjType.Infos.Function, conditions.All.All.More9, ObjProperty.Infos.NullOnNullInput, 131, 133);
                // Both trigger kinds get the same properties for item type 128, but the condition
                // differs by kind.
                foreach (var trigger in new[] { ObjType.Infos.DMLTrigger, ObjType.Infos.DDLTrigger })
                {
                    // Picks All.All.More8 for DML triggers and All.All.More9 for DDL triggers. For
                    // example, Body on a DDL trigger of item type 128 lands under More9.
                    var condition = trigger == ObjType.Infos.DMLTrigger ? conditions.All.All.More8 : conditions.All.All.More9;
                    Add(generator, trigger, condition, ObjProperty.Infos.Body, 128);
                    Add(generator, trigger, condition, ObjProperty.Infos.AnsiNulls, 128);
                    Add(generator, trigger, condition, ObjProperty.Infos.QuotedIdentifier, 128);
                    Add(generator, trigger, condition, ObjProperty.Infos.Encrypted, 128);
                    Add(generator, trigger, condition, ObjProperty.Infos.IsDisabled, 128);
                    // ExecutePrincipalType ignores the chosen condition and uses More9 for both
                    // trigger kinds.
                    Add(generator, trigger, conditions.All.All.More9, ObjProperty.Infos.ExecutePrincipalType, 128);
                }
                // IsNotForReplication and TriggerExecuteType for item type 128 apply to DML
                // triggers only.
                Add(generator, ObjType.Infos.DMLTrigger, conditions.All.All.More8, ObjProperty.Infos.IsNotForReplication, 128);
                Add(generator, ObjType.Infos.DMLTrigger, conditions.All.All.More8, ObjProperty.Infos.TriggerExecuteType, 128);
                // NativeType, Type and OrderIndex cover parameter item type 9 as well as 3, 5 and
                // 6.
                Add(generator, ObjType.Infos.Parameter, conditions.All.All.More8, ObjProperty.Infos.NativeType, 3, 5, 6, 9);
                Add(generator, ObjType.Infos.Parameter, conditions.All.All.More8, ObjProperty.Infos.Type, 3, 5, 6, 9);
                Add(generator, ObjType.Infos.Parameter, conditions.All.All.More8, ObjProperty.Infos.OrderIndex, 3, 5, 6, 9);

                // AssemblyFile gets its Name only for item type 3, on ExceptAzure.More9.
                Add(generator, ObjType.Infos.AssemblyFile, conditions.All.ExceptAzure.More9, ObjProperty.Infos.Name, 3);
                // Type item types 581 and 325 differ in condition. 581 always uses
                // ExceptAzure.More9. 325 uses More10: on All for NativeType and
                // AuthorizationPrincipal, and on ExceptAzure for Assembly, Class, IsBinaryOrdered
                // and IsFixedLength.
                Add(generator, ObjType.Infos.Type, conditions.All.ExceptAzure.More9, ObjProperty.Infos.NativeType, 581);
                Add(generator, ObjType.Infos.Type, conditions.All.All.More10, ObjProperty.Infos.NativeType, 325);
                Add(generator, ObjType.Infos.Type, conditions.All.ExceptAzure.More9, ObjProperty.Infos.AuthorizationPrincipal, 581);
                Add(generator, ObjType.Infos.Type, conditions.All.All.More10, ObjProperty.Infos.AuthorizationPrincipal, 325);
                Add(generator, ObjType.Infos.Type, conditions.All.ExceptAzure.More9, ObjProperty.Infos.Assembly, 581);
                Add(generator, ObjType.Infos.Type, conditions.All.ExceptAzure.More10, ObjProperty.Infos.Assembly, 325);
                // Assembly and Class go to function item types 67 and 69, to procedure item type
                // 67, and to item type 64 of both trigger kinds, all under ExceptAzure.More9.
                Add(generator, ObjType.Infos.Function, conditions.All.ExceptAzure.More9, ObjProperty.Infos.Assembly, 67, 69);
                Add(generator, ObjType.Infos.Procedure, conditions.All.ExceptAzure.More9, ObjProperty.Infos.Assembly, 67);
                Add(generator, ObjType.Infos.DMLTrigger, conditions.All.ExceptAzure.More9, ObjProperty.Infos.Assembly, 64);
                Add(generator, ObjType.Infos.DDLTrigger, conditions.All.ExceptAzure.More9, ObjProperty.Infos.Assembly, 64);
                Add(generator, ObjType.Infos.Type, conditions.All.ExceptAzure.More9, ObjProperty.Infos.Class, 581);
                Add(generator, ObjType.Infos.Type, conditions.All.ExceptAzure.More10, ObjProperty.Infos.Class, 325);
                Add(generator, ObjType.Infos.Function, conditions.All.ExceptAzure.More9, ObjProperty.Infos.Class, 67, 69);
                Add(generator, ObjType.Infos.Procedure, conditions.All.ExceptAzure.More9, ObjProperty.Infos.Class, 67);
                Add(generator, ObjType.Infos.DMLTrigger, conditions.All.ExceptAzure.More9, ObjProperty.Infos.Class, 64);
                Add(generator, ObjType.Infos.DDLTrigger, conditions.All.ExceptAzure.More9, ObjProperty.Infos.Class, 64);
                Add(generator, ObjType.Infos.Type, conditions.All.ExceptAzure.More9, ObjProperty.Infos.IsBinaryOrdered, 581);
                Add(generator, ObjType.Infos.Type, conditions.All.ExceptAzure.More10, ObjProperty.Infos.IsBinaryOrdered, 325);
                Add(generator, ObjType.Infos.Type, conditions.All.ExceptAzure.More9, ObjProperty.Infos.IsFixedLength, 581);
                Add(generator, ObjType.Infos.Type, conditions.All.ExceptAzure.More10, ObjProperty.Infos.IsFixedLength, 325);
                // Method and ExecutePrincipalType follow the same item types. NullOnNullInput for
                // functions 67 and 69 sits beside the More9 declaration for 131 and 133 above.
                Add(generator, ObjType.Infos.Function, conditions.All.ExceptAzure.More9, ObjProperty.Infos.Method, 67, 69);
                Add(generator, ObjType.Infos.Function, conditions.All.ExceptAzure.More9, ObjProperty.Infos.ExecutePrincipalType, 67, 69);
                Add(generator, ObjType.Infos.Function, conditions.All.ExceptAzure.More9, ObjProperty.Infos.NullOnNullInput, 67, 69);
                Add(generator, ObjType.Infos.Procedure, conditions.All.ExceptAzure.More9, ObjProperty.Infos.Method, 67);
                Add(generator, ObjType.Infos.Procedure, conditions.All.ExceptAzure.More9, ObjProperty.Infos.ExecutePrincipalType, 67);
                // DML triggers of item type 64 get IsDisabled, IsNotForReplication and
                // TriggerExecuteType, while DDL triggers of item type 64 get only IsDisabled. This
                // matches the split for item type 128 above.
                Add(generator, ObjType.Infos.DMLTrigger, conditions.All.ExceptAzure.More9, ObjProperty.Infos.Method, 64);
                Add(generator, ObjType.Infos.DMLTrigger, conditions.All.ExceptAzure.More9, ObjProperty.Infos.ExecutePrincipalType, 64);
                Add(generator, ObjType.Infos.DMLTrigger, conditions.All.ExceptAzure.More9, ObjProperty.Infos.IsDisabled, 64);
                Add(generator, ObjType.Infos.DMLTrigger, conditions.All.ExceptAzure.More9, ObjProperty.Infos.IsNotForReplication, 64);
                Add(generator, ObjType.Infos.DMLTrigger, conditions.All.ExceptAzure.More9, ObjProperty.Infos.TriggerExecuteType, 64);
                Add(generator, ObjType.Infos.DDLTrigger, conditions.All.ExceptAzure.More9, ObjProperty.Infos.Method, 64);
                Add(generator, ObjType.Infos.DDLTrigger, conditions.All.ExceptAzure.More9, ObjProperty.Infos.ExecutePrincipalType, 64);
                Add(generator, ObjType.Infos.DDLTrigger, conditions.All.ExceptAzure.More9, ObjProperty.Infos.IsDisabled, 64);
            }

            /// <summary>Declares a property of some item types of a main type.</summary>
            private static void Add<TDvsr, T>(IPropertyTypeSetGenerator<TDvsr> generator, TypeInfo type, Condition<TDvsr> condition, PropertyInfo<T> property, params int[] itemTypes)
            {
                // Each listed item type gets its own setter from the generator and its own
                // AddProperty call, with the same condition and property. An empty itemTypes array
                // declares nothing. T is taken from the property, so one Add serves properties of
                // any type.
                foreach (var itemType in itemTypes)
                    generator.GetItemTypeSetter(type, itemType).AddProperty(condition, property);
            }
        }
    }
}
