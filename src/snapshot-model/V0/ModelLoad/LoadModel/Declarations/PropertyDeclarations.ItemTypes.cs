using System;
using System.Collections.Generic;
using Quest.Schema.Common.Interfaces.Tree.Search;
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
                var typeSetter = generator.GetItemTypeSetter(ObjType.Infos.Column, 5);
                typeSetter.AddProperty<string>(conditions.All.All.More8, ObjProperty.Infos.Collation);
                typeSetter.AddProperty<bool>(conditions.All.All.More9, ObjProperty.Infos.IsNullable);
                typeSetter.AddProperty<short>(conditions.All.All.More8, ObjProperty.Infos.Length);
                typeSetter.AddProperty<byte>(conditions.All.All.More8, ObjProperty.Infos.Precision);
                typeSetter.AddProperty<byte>(conditions.All.All.More8, ObjProperty.Infos.Scale);

                typeSetter = generator.GetItemTypeSetter(ObjType.Infos.Column, 12);
                typeSetter.AddProperty<SearchLevels>(conditions.All.ExceptAzure.More10, ObjProperty.Infos.Default);
                typeSetter.AddProperty<short>(conditions.All.ExceptAzure.More10, ObjProperty.Infos.Length);

                typeSetter = generator.GetItemTypeSetter(ObjType.Infos.Column, 6);
                typeSetter.AddProperty<string>(conditions.All.All.More8, ObjProperty.Infos.Collation);
                typeSetter.AddProperty<short>(conditions.All.All.More8, ObjProperty.Infos.Length);
                typeSetter.AddProperty<byte>(conditions.All.All.More8, ObjProperty.Infos.Precision);
                typeSetter.AddProperty<SearchLevels>(conditions.All.ExceptAzure.More8, ObjProperty.Infos.Rule);
                typeSetter.AddProperty<byte>(conditions.All.All.More8, ObjProperty.Infos.Scale);

                typeSetter = generator.GetItemTypeSetter(ObjType.Infos.Column, 3);
                typeSetter.AddProperty<string>(conditions.All.All.More8, ObjProperty.Infos.Collation);
                typeSetter.AddProperty<SearchLevels>(conditions.All.All.More8, ObjProperty.Infos.Default);
                typeSetter.AddProperty<bool>(conditions.All.ExceptAzure.More8, ObjProperty.Infos.IsRowGUID);
                typeSetter.AddProperty<bool>(conditions.All.ExceptAzure.More9, ObjProperty.Infos.IsXMLDocument);
                typeSetter.AddProperty<short>(conditions.All.All.More8, ObjProperty.Infos.Length);
                typeSetter.AddProperty<byte>(conditions.All.All.More8, ObjProperty.Infos.Precision);
                typeSetter.AddProperty<SearchLevels>(conditions.All.ExceptAzure.More8, ObjProperty.Infos.Rule);
                typeSetter.AddProperty<byte>(conditions.All.All.More8, ObjProperty.Infos.Scale);
                typeSetter.AddProperty<SearchLevels>(conditions.All.ExceptAzure.More9, ObjProperty.Infos.XmlCollection);

                typeSetter = generator.GetItemTypeSetter(ObjType.Infos.Column, 9);
                typeSetter.AddProperty<string>(conditions.All.ExceptAzure.More10, ObjProperty.Infos.Collation);
                typeSetter.AddProperty<bool>(conditions.All.ExceptAzure.More10, ObjProperty.Infos.IsXMLDocument);
                typeSetter.AddProperty<short>(conditions.All.ExceptAzure.More10, ObjProperty.Infos.Length);
                typeSetter.AddProperty<byte>(conditions.All.ExceptAzure.More10, ObjProperty.Infos.Precision);
                typeSetter.AddProperty<byte>(conditions.All.ExceptAzure.More10, ObjProperty.Infos.Scale);
                typeSetter.AddProperty<SearchLevels>(conditions.All.ExceptAzure.More10, ObjProperty.Infos.XmlCollection);

                typeSetter = generator.GetItemTypeSetter(ObjType.Infos.DDLTrigger, 64);
                typeSetter.AddProperty<SearchLevels>(conditions.All.ExceptAzure.More9, ObjProperty.Infos.ExecutePrincipal);

                typeSetter = generator.GetItemTypeSetter(ObjType.Infos.DDLTrigger, 128);
                typeSetter.AddProperty<SearchLevels>(conditions.All.All.More9, ObjProperty.Infos.ExecutePrincipal);

                typeSetter = generator.GetItemTypeSetter(ObjType.Infos.DMLTrigger, 64);
                typeSetter.AddProperty<SearchLevels>(conditions.All.ExceptAzure.More9, ObjProperty.Infos.ExecutePrincipal);

                typeSetter = generator.GetItemTypeSetter(ObjType.Infos.DMLTrigger, 128);
                typeSetter.AddProperty<SearchLevels>(conditions.All.All.More9, ObjProperty.Infos.ExecutePrincipal);

                typeSetter = generator.GetItemTypeSetter(ObjType.Infos.Function, 69);
                typeSetter.AddProperty<SearchLevels>(conditions.All.ExceptAzure.More9, ObjProperty.Infos.AuthorizationPrincipal);
                typeSetter.AddProperty<SearchLevels>(conditions.All.ExceptAzure.More9, ObjProperty.Infos.ExecutePrincipal);

                typeSetter = generator.GetItemTypeSetter(ObjType.Infos.Function, 67);
                typeSetter.AddProperty<SearchLevels>(conditions.All.ExceptAzure.More9, ObjProperty.Infos.AuthorizationPrincipal);
                typeSetter.AddProperty<SearchLevels>(conditions.All.ExceptAzure.More9, ObjProperty.Infos.ExecutePrincipal);

                typeSetter = generator.GetItemTypeSetter(ObjType.Infos.Function, 133);
                typeSetter.AddProperty<SearchLevels>(conditions.All.All.More9, ObjProperty.Infos.AuthorizationPrincipal);
                typeSetter.AddProperty<SearchLevels>(conditions.All.All.More9, ObjProperty.Infos.ExecutePrincipal);

                typeSetter = generator.GetItemTypeSetter(ObjType.Infos.Function, 131);
                typeSetter.AddProperty<SearchLevels>(conditions.All.All.More9, ObjProperty.Infos.AuthorizationPrincipal);
                typeSetter.AddProperty<SearchLevels>(conditions.All.All.More9, ObjProperty.Infos.ExecutePrincipal);

                typeSetter = generator.GetItemTypeSetter(ObjType.Infos.Index, 20);
                typeSetter.AddProperty<SearchLevels>(conditions.All.ExceptAzure.More11, ObjProperty.Infos.Dataspace);

                typeSetter = generator.GetItemTypeSetter(ObjType.Infos.Index, 3);
                typeSetter.AddProperty<SearchLevels>(conditions.All.ExceptAzure.More8, ObjProperty.Infos.Dataspace);

                typeSetter = generator.GetItemTypeSetter(ObjType.Infos.Index, 6);
                typeSetter.AddProperty<SearchLevels>(conditions.All.ExceptAzure.More8, ObjProperty.Infos.Dataspace);

                typeSetter = generator.GetItemTypeSetter(ObjType.Infos.Index, 18);
                typeSetter.AddProperty<SearchLevels>(conditions.All.ExceptAzure.More10, ObjProperty.Infos.Dataspace);
                typeSetter.AddProperty<SpatialGridDensities>(conditions.All.ExceptAzure.More11, ObjProperty.Infos.Level1Grid);
                typeSetter.AddProperty<SpatialGridDensities>(conditions.All.ExceptAzure.More11, ObjProperty.Infos.Level2Grid);
                typeSetter.AddProperty<SpatialGridDensities>(conditions.All.ExceptAzure.More11, ObjProperty.Infos.Level3Grid);
                typeSetter.AddProperty<SpatialGridDensities>(conditions.All.ExceptAzure.More11, ObjProperty.Infos.Level4Grid);

                typeSetter = generator.GetItemTypeSetter(ObjType.Infos.Index, 17);
                typeSetter.AddProperty<SearchLevels>(conditions.All.ExceptAzure.More10, ObjProperty.Infos.Dataspace);
                typeSetter.AddProperty<SpatialGridDensities>(conditions.All.ExceptAzure.More11, ObjProperty.Infos.Level1Grid);
                typeSetter.AddProperty<SpatialGridDensities>(conditions.All.ExceptAzure.More11, ObjProperty.Infos.Level2Grid);
                typeSetter.AddProperty<SpatialGridDensities>(conditions.All.ExceptAzure.More11, ObjProperty.Infos.Level3Grid);
                typeSetter.AddProperty<SpatialGridDensities>(conditions.All.ExceptAzure.More11, ObjProperty.Infos.Level4Grid);

                typeSetter = generator.GetItemTypeSetter(ObjType.Infos.Index, 9);
                typeSetter.AddProperty<SearchLevels>(conditions.All.ExceptAzure.More8, ObjProperty.Infos.Dataspace);

                typeSetter = generator.GetItemTypeSetter(ObjType.Infos.Index, 5);
                typeSetter.AddProperty<SearchLevels>(conditions.All.ExceptAzure.More8, ObjProperty.Infos.Dataspace);

                typeSetter = generator.GetItemTypeSetter(ObjType.Infos.Parameter, 6);
                typeSetter.AddProperty<bool>(conditions.All.ExceptAzure.More9, ObjProperty.Infos.IsXMLDocument);
                typeSetter.AddProperty<short>(conditions.All.All.More8, ObjProperty.Infos.Length);
                typeSetter.AddProperty<byte>(conditions.All.All.More8, ObjProperty.Infos.Precision);
                typeSetter.AddProperty<byte>(conditions.All.All.More8, ObjProperty.Infos.Scale);
                typeSetter.AddProperty<SearchLevels>(conditions.All.ExceptAzure.More9, ObjProperty.Infos.XmlCollection);

                typeSetter = generator.GetItemTypeSetter(ObjType.Infos.Parameter, 3);
                typeSetter.AddProperty<string>(conditions.All.All.More9, ObjProperty.Infos.DefaultValue);
                typeSetter.AddProperty<bool>(conditions.All.ExceptAzure.More9, ObjProperty.Infos.IsXMLDocument);
                typeSetter.AddProperty<short>(conditions.All.All.More8, ObjProperty.Infos.Length);
                typeSetter.AddProperty<byte>(conditions.All.All.More8, ObjProperty.Infos.Precision);
                typeSetter.AddProperty<byte>(conditions.All.All.More8, ObjProperty.Infos.Scale);
                typeSetter.AddProperty<SearchLevels>(conditions.All.ExceptAzure.More9, ObjProperty.Infos.XmlCollection);

                typeSetter = generator.GetItemTypeSetter(ObjType.Infos.Parameter, 5);
                typeSetter.AddProperty<bool>(conditions.All.ExceptAzure.More9, ObjProperty.Infos.IsXMLDocument);
                typeSetter.AddProperty<short>(conditions.All.All.More8, ObjProperty.Infos.Length);
                typeSetter.AddProperty<byte>(conditions.All.All.More8, ObjProperty.Infos.Precision);
                typeSetter.AddProperty<byte>(conditions.All.All.More8, ObjProperty.Infos.Scale);
                typeSetter.AddProperty<SearchLevels>(conditions.All.ExceptAzure.More9, ObjProperty.Infos.XmlCollection);

                typeSetter = generator.GetItemTypeSetter(ObjType.Infos.Procedure, 67);
                typeSetter.AddProperty<SearchLevels>(conditions.All.ExceptAzure.More9, ObjProperty.Infos.AuthorizationPrincipal);
                typeSetter.AddProperty<SearchLevels>(conditions.All.ExceptAzure.More9, ObjProperty.Infos.ExecutePrincipal);

                typeSetter = generator.GetItemTypeSetter(ObjType.Infos.Procedure, 131);
                typeSetter.AddProperty<SearchLevels>(conditions.All.All.More9, ObjProperty.Infos.AuthorizationPrincipal);
                typeSetter.AddProperty<SearchLevels>(conditions.All.All.More9, ObjProperty.Infos.ExecutePrincipal);

                typeSetter = generator.GetItemTypeSetter(ObjType.Infos.Procedure, 133);
                typeSetter.AddProperty<SearchLevels>(conditions.All.All.More9, ObjProperty.Infos.AuthorizationPrincipal);
                typeSetter.AddProperty<SearchLevels>(conditions.All.All.More9, ObjProperty.Infos.ExecutePrincipal);

                typeSetter = generator.GetItemTypeSetter(ObjType.Infos.ServerPrincipal, 259);
                typeSetter.AddProperty<bool>(conditions.All.ExceptAzure.More9, ObjProperty.Infos.IsPasswordExpired);

                typeSetter = generator.GetItemTypeSetter(ObjType.Infos.ServerPrincipal, 515);
                typeSetter.AddProperty<bool>(conditions.All.ExceptAzure.More9, ObjProperty.Infos.IsPasswordExpired);

                typeSetter = generator.GetItemTypeSetter(ObjType.Infos.Table, 3);
                typeSetter.AddProperty<SearchLevels>(conditions.All.ExceptAzure.More10, ObjProperty.Infos.FilestreamDataspace);
                typeSetter.AddProperty<bool>(conditions.All.ExceptAzure.More9, ObjProperty.Infos.LargeValueTypesOutOfRow);
                typeSetter.AddProperty<SearchLevels>(conditions.All.ExceptAzure.More8, ObjProperty.Infos.LOBDataspace);
                typeSetter.AddProperty<int>(conditions.All.ExceptAzure.More8, ObjProperty.Infos.TextInRowLimit);
                typeSetter.AddProperty<SearchLevels>(conditions.All.SQLAzureFederation.More11, ObjProperty.Infos.FederatedColumn);
                typeSetter.AddProperty<SearchLevels>(conditions.All.SQLAzureFederation.More11, ObjProperty.Infos.FederatedDistribution);

                typeSetter = generator.GetItemTypeSetter(ObjType.Infos.Type, 389);
                typeSetter.AddProperty<string>(conditions.All.All.More8, ObjProperty.Infos.Collation);
                typeSetter.AddProperty<short>(conditions.All.All.More8, ObjProperty.Infos.Length);
                typeSetter.AddProperty<byte>(conditions.All.All.More8, ObjProperty.Infos.Precision);
                typeSetter.AddProperty<byte>(conditions.All.All.More8, ObjProperty.Infos.Scale);

                typeSetter = generator.GetItemTypeSetter(ObjType.Infos.Type, 645);
                typeSetter.AddProperty<string>(conditions.All.All.More8, ObjProperty.Infos.Collation);
                typeSetter.AddProperty<SearchLevels>(conditions.All.ExceptAzure.More8, ObjProperty.Infos.Default);
                typeSetter.AddProperty<short>(conditions.All.All.More8, ObjProperty.Infos.Length);
                typeSetter.AddProperty<byte>(conditions.All.All.More8, ObjProperty.Infos.Precision);
                typeSetter.AddProperty<SearchLevels>(conditions.All.ExceptAzure.More8, ObjProperty.Infos.Rule);
                typeSetter.AddProperty<byte>(conditions.All.All.More8, ObjProperty.Infos.Scale);

                typeSetter = generator.GetItemTypeSetter(ObjType.Infos.Type, 387);
                typeSetter.AddProperty<string>(conditions.All.All.More8, ObjProperty.Infos.Collation);
            }
        }
    }

    /// <summary>The load method of each property, per condition and item type.</summary>
    internal static class PropertyLoadDeclarations
    {
        public static class ModelLoader
        {
            public static void FillProperties(ILoadDivisorConditions<LoadConditions> conditions,
                PropertyLoaderTypeSetGenerator<LoadConditions, ModelConditions, PropertyHolderContext, FieldIndexes, LoadContext> generator)
            {
            }
        }
    }
}
