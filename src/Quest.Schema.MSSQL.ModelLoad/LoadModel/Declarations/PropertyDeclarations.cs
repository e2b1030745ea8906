/*
 * Builds a fixed catalogue of per-object-type property declarations by walking through a list of
 * object type infos in sequence. For each one it asks the generator for that type's main setter.
 * It then calls AddProperty once per property, supplying three things: the CLR type of the value
 * as the generic argument, a condition object read from conditions.All, and the ObjProperty.Infos
 * member being declared. The method keeps no state of its own. The single local typeSetter is
 * reassigned before each block, so every call lands on whichever setter was fetched most recently.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Quest.Schema.Common.Interfaces.Tree.Search;
using Quest.Schema.Common.Types.Interfaces.Properties.Common.Generators;
using Quest.Schema.Common.Types.Interfaces.Properties.Common.Setters;
using Quest.Schema.MSSQL.Interfaces;
using Quest.Schema.MSSQL.Interfaces.Divisors;
using Quest.Schema.MSSQL.Interfaces.Enums;
using Quest.Schema.MSSQL.Interfaces.Utils;
using Languages = Quest.Schema.MSSQL.Interfaces.Utils.Languages;
using Quest.Shared.MSSQL.Types;

namespace Quest.Schema.MSSQL.ModelLoad.LoadModel.Declarations
{
    public static partial class PropertyDeclarations
    {
        public static partial class ModelLoader
        {
            /// <summary>
            /// Neither argument is checked for null here. The same TDvsr ties the condition set to
            /// the generator, so the conditions passed to AddProperty match what the setters
            /// accept.
            /// </summary>
            public static void FillMainTypes<TDvsr>(ILoadDivisorConditions<TDvsr> conditions, IPropertyTypeSetGenerator<TDvsr> generator)
            {
                // typeSetter is overwritten at the start of each block. A new AddProperty line
                // must sit after the GetMainTypeSetter call for its own object type and before the
                // next reassignment, or it will be declared on the wrong type.
                var typeSetter = generator.GetMainTypeSetter(ObjType.Infos.Aggregate);
                // Properties such as Assembly, AuthorizationPrincipal and RefTable are declared
                // with SearchLevels, not string. The generic argument, not the property info, is
                // what fixes the value type handed to the setter.
                typeSetter.AddProperty<SearchLevels>(conditions.All.ExceptAzure.More9, ObjProperty.Infos.Assembly);
                typeSetter.AddProperty<SearchLevels>(conditions.All.ExceptAzure.More9, ObjProperty.Infos.AuthorizationPrincipal);
                typeSetter.AddProperty<string>(conditions.All.ExceptAzure.More9, ObjProperty.Infos.Class);
     
                // Assembly takes six declarations. Five use All.All.More9, while DllFile alone
                // uses ExceptAzure.More9, so one object type can carry properties under different
                // conditions.
                typeSetter = generator.GetMainTypeSetter(ObjType.Infos.Assembly);
                typeSetter.AddProperty<SearchLevels>(conditions.All.All.More9, ObjProperty.Infos.AuthorizationPrincipal);
                typeSetter.AddProperty<string>(conditions.All.All.More9, ObjProperty.Infos.CLRName);
                typeSetter.AddProperty<SearchLevels>(conditions.All.ExceptAzure.More9, ObjProperty.Infos.DllFile);
                typeSetter.AddProperty<bool>(conditions.All.All.More9, ObjProperty.Infos.IsVisible);
                typeSetter.AddProperty<PermissionSetTypes>(conditions.All.All.More9, ObjProperty.Infos.PermissionSet);
                typeSetter.AddProperty<int>(conditions.All.All.More9, ObjProperty.Infos.Define);
     
                // Content is declared as a raw byte[], like PublicKey, SHACash and SID elsewhere
                // in this method.
                typeSetter = generator.GetMainTypeSetter(ObjType.Infos.AssemblyFile);
                typeSetter.AddProperty<byte[]>(conditions.All.ExceptAzure.More9, ObjProperty.Infos.Content);
                typeSetter.AddProperty<int>(conditions.All.ExceptAzure.More9, ObjProperty.Infos.SubType);
     
                // Every AsymmetricKey property uses the same ExceptAzure.More9 condition. Algoritm
                // and PvtKeyEncryptionType take their own enum types rather than int.
                typeSetter = generator.GetMainTypeSetter(ObjType.Infos.AsymmetricKey);
                typeSetter.AddProperty<AsymmetricKeyAlgorithms>(conditions.All.ExceptAzure.More9, ObjProperty.Infos.Algoritm);
                typeSetter.AddProperty<SearchLevels>(conditions.All.ExceptAzure.More9, ObjProperty.Infos.AuthorizationPrincipal);
                typeSetter.AddProperty<int>(conditions.All.ExceptAzure.More9, ObjProperty.Infos.KeyLength);
                typeSetter.AddProperty<byte[]>(conditions.All.ExceptAzure.More9, ObjProperty.Infos.PublicKey);
                typeSetter.AddProperty<EncryptTypes>(conditions.All.ExceptAzure.More9, ObjProperty.Infos.PvtKeyEncryptionType);
                typeSetter.AddProperty<byte[]>(conditions.All.ExceptAzure.More9, ObjProperty.Infos.SHACash);
  
                // Certificate has nine declarations, all under ExceptAzure.More9. ExpiryDate and
                // StartDate are DateTime values, and PvtKeyEncryptionType and SHACash repeat the
                // types used for AsymmetricKey.
                typeSetter = generator.GetMainTypeSetter(ObjType.Infos.Certificate);
                typeSetter.AddProperty<SearchLevels>(conditions.All.ExceptAzure.More9, ObjProperty.Infos.AuthorizationPrincipal);
                typeSetter.AddProperty<string>(conditions.All.ExceptAzure.More9, ObjProperty.Infos.CertSerialNumber);
                typeSetter.AddProperty<DateTime>(conditions.All.ExceptAzure.More9, ObjProperty.Infos.ExpiryDate);
                typeSetter.AddProperty<bool>(conditions.All.ExceptAzure.More9, ObjProperty.Infos.IsActiveForBeginDialog);
                typeSetter.AddProperty<string>(conditions.All.ExceptAzure.More9, ObjProperty.Infos.IssuerName);
                typeSetter.AddProperty<EncryptTypes>(conditions.All.ExceptAzure.More9, ObjProperty.Infos.PvtKeyEncryptionType);
                typeSetter.AddProperty<byte[]>(conditions.All.ExceptAzure.More9, ObjProperty.Infos.SHACash);
                typeSetter.AddProperty<DateTime>(conditions.All.ExceptAzure.More9, ObjProperty.Infos.StartDate);
                typeSetter.AddProperty<string>(conditions.All.ExceptAzure.More9, ObjProperty.Infos.Subject);
  
                // Check mixes three conditions. Body, IsDisabled, IsNotTrusted and IsSystemNamed
                // use All.All.More8, IsNotForReplication uses ExceptAzure.More8, and
                // IsFileTableConstraint uses ExceptAzure.More11. ForeignKey below repeats the same
                // pattern.
                typeSetter = generator.GetMainTypeSetter(ObjType.Infos.Check);
                typeSetter.AddProperty<string>(conditions.All.All.More8, ObjProperty.Infos.Body);
                typeSetter.AddProperty<bool>(conditions.All.All.More8, ObjProperty.Infos.IsDisabled);
                typeSetter.AddProperty<bool>(conditions.All.ExceptAzure.More11, ObjProperty.Infos.IsFileTableConstraint);
                typeSetter.AddProperty<bool>(conditions.All.ExceptAzure.More8, ObjProperty.Infos.IsNotForReplication);
                typeSetter.AddProperty<bool>(conditions.All.All.More8, ObjProperty.Infos.IsNotTrusted);
                typeSetter.AddProperty<bool>(conditions.All.All.More8, ObjProperty.Infos.IsSystemNamed);
  
                // NativeType uses the NativeTypes enum and Type uses SearchLevels. Sequence and
                // FederationDistribution declare the same pair with the same value types.
                typeSetter = generator.GetMainTypeSetter(ObjType.Infos.Column);
                typeSetter.AddProperty<NativeTypes>(conditions.All.All.More8, ObjProperty.Infos.NativeType);
                typeSetter.AddProperty<int>(conditions.All.All.More8, ObjProperty.Infos.OrderIndex);
                // Within this method SubType is always declared as int, on every object type that
                // has it. A new entry should keep int so the shared property info is not given two
                // value types.
                typeSetter.AddProperty<int>(conditions.All.All.More8, ObjProperty.Infos.SubType);
                typeSetter.AddProperty<SearchLevels>(conditions.All.All.More8, ObjProperty.Infos.Type);
 
                // Database gets a single declaration, SubType.
                typeSetter = generator.GetMainTypeSetter(ObjType.Infos.Database);
                typeSetter.AddProperty<int>(conditions.All.All.More8, ObjProperty.Infos.SubType);
  
                // Define is declared as int everywhere it appears in this method.
                typeSetter = generator.GetMainTypeSetter(ObjType.Infos.DatabasePrincipal);
                typeSetter.AddProperty<int>(conditions.All.All.More8, ObjProperty.Infos.SubType);
                typeSetter.AddProperty<int>(conditions.All.All.More8, ObjProperty.Infos.Define);
   
                // Only8To9 is used only by these three declarations and by FullTextCatalog's Path.
                typeSetter = generator.GetMainTypeSetter(ObjType.Infos.DatabasePrincipalAlias);
                typeSetter.AddProperty<SearchLevels>(conditions.All.All.Only8To9, ObjProperty.Infos.AliasedUser);
                typeSetter.AddProperty<SearchLevels>(conditions.All.All.Only8To9, ObjProperty.Infos.ReferencedLogin);
                typeSetter.AddProperty<int>(conditions.All.All.Only8To9, ObjProperty.Infos.SubType);       
  
                // DDLTrigger and DMLTrigger declare the same two properties with the same value
                // types. They differ only in the range: More9 here and More8 for DMLTrigger.
                typeSetter = generator.GetMainTypeSetter(ObjType.Infos.DDLTrigger);
                typeSetter.AddProperty<List<TriggerEvent>>(conditions.All.All.More9, ObjProperty.Infos.TriggerEvents);
                typeSetter.AddProperty<int>(conditions.All.All.More9, ObjProperty.Infos.Language);
  
                // Default, NumberedProcedure and Rule each declare the same AnsiNulls, Body and
                // QuotedIdentifier trio under ExceptAzure.More8.
                typeSetter = generator.GetMainTypeSetter(ObjType.Infos.Default);
                typeSetter.AddProperty<bool>(conditions.All.ExceptAzure.More8, ObjProperty.Infos.AnsiNulls);
                typeSetter.AddProperty<string>(conditions.All.ExceptAzure.More8, ObjProperty.Infos.Body);
                typeSetter.AddProperty<bool>(conditions.All.ExceptAzure.More8, ObjProperty.Infos.QuotedIdentifier);
  
                // DefaultDRI declares Body and IsSystemNamed under All.All.More8 but
                // IsFileTableConstraint under ExceptAzure.More11, matching Check and Key.
                typeSetter = generator.GetMainTypeSetter(ObjType.Infos.DefaultDRI);
                typeSetter.AddProperty<string>(conditions.All.All.More8, ObjProperty.Infos.Body);
                typeSetter.AddProperty<bool>(conditions.All.ExceptAzure.More11, ObjProperty.Infos.IsFileTableConstraint);
                typeSetter.AddProperty<bool>(conditions.All.All.More8, ObjProperty.Infos.IsSystemNamed);
                typeSetter.AddProperty<SearchLevels>(conditions.All.All.More8, ObjProperty.Infos.ReferencedColumn);

                // Trigger events are declared as List<TriggerEvent>, so one property holds several
                // events.
                typeSetter = generator.GetMainTypeSetter(ObjType.Infos.DMLTrigger);
                typeSetter.AddProperty<List<TriggerEvent>>(conditions.All.All.More8, ObjProperty.Infos.TriggerEvents);
                typeSetter.AddProperty<int>(conditions.All.All.More8, ObjProperty.Infos.Language);
  
                // ExtendedProperty has one string-typed Value, declared under ExceptAzure.More8.
                typeSetter = generator.GetMainTypeSetter(ObjType.Infos.ExtendedProperty);
                typeSetter.AddProperty<string>(conditions.All.ExceptAzure.More8, ObjProperty.Infos.Value);
  
                // All four FileGroup properties use ExceptAzure.More8.
                typeSetter = generator.GetMainTypeSetter(ObjType.Infos.FileGroup);
                typeSetter.AddProperty<bool>(conditions.All.ExceptAzure.More8, ObjProperty.Infos.IsDefault);
                typeSetter.AddProperty<bool>(conditions.All.ExceptAzure.More8, ObjProperty.Infos.IsReadOnly);
                typeSetter.AddProperty<int>(conditions.All.ExceptAzure.More8, ObjProperty.Infos.SubType);
                typeSetter.AddProperty<int>(conditions.All.ExceptAzure.More8, ObjProperty.Infos.Define);
    
                // ForeignKey has eleven declarations. Columns and RefColumns are both
                // List<SearchLevels>, DeleteRefAction and UpdateRefAction share FKActionTypes, and
                // ReferencedIndex and RefTable are single SearchLevels.
                typeSetter = generator.GetMainTypeSetter(ObjType.Infos.ForeignKey);
                typeSetter.AddProperty<List<SearchLevels>>(conditions.All.All.More8, ObjProperty.Infos.Columns);
                typeSetter.AddProperty<FKActionTypes>(conditions.All.All.More8, ObjProperty.Infos.DeleteRefAction);
                typeSetter.AddProperty<bool>(conditions.All.All.More8, ObjProperty.Infos.IsDisabled);
                typeSetter.AddProperty<bool>(conditions.All.ExceptAzure.More11, ObjProperty.Infos.IsFileTableConstraint);
                typeSetter.AddProperty<bool>(conditions.All.ExceptAzure.More8, ObjProperty.Infos.IsNotForReplication);
                typeSetter.AddProperty<bool>(conditions.All.All.More8, ObjProperty.Infos.IsNotTrusted);
                typeSetter.AddProperty<bool>(conditions.All.All.More8, ObjProperty.Infos.IsSystemNamed);
                typeSetter.AddProperty<List<SearchLevels>>(conditions.All.All.More8, ObjProperty.Infos.RefColumns);
                typeSetter.AddProperty<SearchLevels>(conditions.All.All.More8, ObjProperty.Infos.ReferencedIndex);
                typeSetter.AddProperty<SearchLevels>(conditions.All.All.More8, ObjProperty.Infos.RefTable);
                typeSetter.AddProperty<FKActionTypes>(conditions.All.All.More8, ObjProperty.Infos.UpdateRefAction);
    
                // FullTextCatalog is the only type to use Only9, which applies to Dataspace. Path
                // uses All.All.Only8To9, and the other three properties use ExceptAzure.More9.
                typeSetter = generator.GetMainTypeSetter(ObjType.Infos.FullTextCatalog);
                typeSetter.AddProperty<bool>(conditions.All.ExceptAzure.More9, ObjProperty.Infos.AccentSensitivity);
                typeSetter.AddProperty<SearchLevels>(conditions.All.ExceptAzure.More9, ObjProperty.Infos.AuthorizationPrincipal);
                typeSetter.AddProperty<SearchLevels>(conditions.All.All.Only9, ObjProperty.Infos.Dataspace);
                typeSetter.AddProperty<bool>(conditions.All.ExceptAzure.More9, ObjProperty.Infos.IsDefault);
                typeSetter.AddProperty<string>(conditions.All.All.Only8To9, ObjProperty.Infos.Path);
  
                // Dataspace and FullTextStopList need ExceptAzure.More10. The remaining
                // FullTextIndex properties use ExceptAzure.More8.
                typeSetter = generator.GetMainTypeSetter(ObjType.Infos.FullTextIndex);
                typeSetter.AddProperty<bool>(conditions.All.ExceptAzure.More8, ObjProperty.Infos.BackgroundUpdateFullTextIndex);
                typeSetter.AddProperty<ChangeTrackingTypes>(conditions.All.ExceptAzure.More8, ObjProperty.Infos.ChangeTracking);
                typeSetter.AddProperty<SearchLevels>(conditions.All.ExceptAzure.More10, ObjProperty.Infos.Dataspace);
                typeSetter.AddProperty<SearchLevels>(conditions.All.ExceptAzure.More8, ObjProperty.Infos.FullTextCatalog);
                typeSetter.AddProperty<SearchLevels>(conditions.All.ExceptAzure.More10, ObjProperty.Infos.FullTextStopList);
                typeSetter.AddProperty<bool>(conditions.All.ExceptAzure.More8, ObjProperty.Infos.IsDisabled);
                typeSetter.AddProperty<SearchLevels>(conditions.All.ExceptAzure.More8, ObjProperty.Infos.ReferencedIndex);
  
                // LanguageLocalize uses the aliased LanguageLCID type, as ServerPrincipal does.
                // StatisticalSemantics alone needs More11.
                typeSetter = generator.GetMainTypeSetter(ObjType.Infos.FullTextIndexColumn);
                typeSetter.AddProperty<Languages.LanguageLCID>(conditions.All.ExceptAzure.More8, ObjProperty.Infos.LanguageLocalize);
                typeSetter.AddProperty<bool>(conditions.All.ExceptAzure.More11, ObjProperty.Infos.StatisticalSemantics);
                typeSetter.AddProperty<SearchLevels>(conditions.All.ExceptAzure.More8, ObjProperty.Infos.TypeColumn);
  
                // FullTextStopList declares only AuthorizationPrincipal and Define, both under
                // ExceptAzure.More10.
                typeSetter = generator.GetMainTypeSetter(ObjType.Infos.FullTextStopList);
                typeSetter.AddProperty<SearchLevels>(conditions.All.ExceptAzure.More10, ObjProperty.Infos.AuthorizationPrincipal);
                typeSetter.AddProperty<int>(conditions.All.ExceptAzure.More10, ObjProperty.Infos.Define);
     
                // Function, Procedure and Type all declare SubType and Language as int under
                // All.All.More8, and Type adds Define.
                typeSetter = generator.GetMainTypeSetter(ObjType.Infos.Function);
                typeSetter.AddProperty<int>(conditions.All.All.More8, ObjProperty.Infos.SubType);
                typeSetter.AddProperty<int>(conditions.All.All.More8, ObjProperty.Infos.Language);

                // Index has eleven declarations. IndexedColumns is a List<IndexColumn>, while
                // IncludedColumns is a List<SearchLevels> under More9. FillFactor is a byte, and
                // PartitionColumn also needs More9.
                typeSetter = generator.GetMainTypeSetter(ObjType.Infos.Index);
                typeSetter.AddProperty<bool>(conditions.All.ExceptAzure.More8, ObjProperty.Infos.AllowPageLocks);
                typeSetter.AddProperty<bool>(conditions.All.ExceptAzure.More8, ObjProperty.Infos.AllowRowLocks);
                typeSetter.AddProperty<SearchLevels>(conditions.All.All.More8, ObjProperty.Infos.DependedKey);
                typeSetter.AddProperty<byte>(conditions.All.ExceptAzure.More8, ObjProperty.Infos.FillFactor);
                typeSetter.AddProperty<List<SearchLevels>>(conditions.All.All.More9, ObjProperty.Infos.IncludedColumns);
                typeSetter.AddProperty<List<IndexColumn>>(conditions.All.All.More8, ObjProperty.Infos.IndexedColumns);
                typeSetter.AddProperty<bool>(conditions.All.All.More8, ObjProperty.Infos.IsDisabled);
                typeSetter.AddProperty<bool>(conditions.All.ExceptAzure.More8, ObjProperty.Infos.IsPadded);
                typeSetter.AddProperty<bool>(conditions.All.All.More8, ObjProperty.Infos.NoStatsRecompute);
                typeSetter.AddProperty<SearchLevels>(conditions.All.All.More9, ObjProperty.Infos.PartitionColumn);
                typeSetter.AddProperty<int>(conditions.All.All.More8, ObjProperty.Infos.SubType);
  
                // Key declares the same IsFileTableConstraint and IsSystemNamed pair as Check and
                // DefaultDRI, and adds ReferencedIndex and SubType.
                typeSetter = generator.GetMainTypeSetter(ObjType.Infos.Key);
                typeSetter.AddProperty<bool>(conditions.All.ExceptAzure.More11, ObjProperty.Infos.IsFileTableConstraint);
                typeSetter.AddProperty<bool>(conditions.All.All.More8, ObjProperty.Infos.IsSystemNamed);
                typeSetter.AddProperty<SearchLevels>(conditions.All.All.More8, ObjProperty.Infos.ReferencedIndex);
                typeSetter.AddProperty<int>(conditions.All.All.More8, ObjProperty.Infos.SubType);
     
                // NumberedProcedure repeats the Default trio and adds Encrypted, with all four
                // under ExceptAzure.More8.
                typeSetter = generator.GetMainTypeSetter(ObjType.Infos.NumberedProcedure);
                typeSetter.AddProperty<bool>(conditions.All.ExceptAzure.More8, ObjProperty.Infos.AnsiNulls);
                typeSetter.AddProperty<string>(conditions.All.ExceptAzure.More8, ObjProperty.Infos.Body);
                typeSetter.AddProperty<bool>(conditions.All.ExceptAzure.More8, ObjProperty.Infos.Encrypted);
                typeSetter.AddProperty<bool>(conditions.All.ExceptAzure.More8, ObjProperty.Infos.QuotedIdentifier);

                // Owner holds one SearchLevels property, OwnerHolder.
                typeSetter = generator.GetMainTypeSetter(ObjType.Infos.Owner);
                typeSetter.AddProperty<SearchLevels>(conditions.All.All.More8, ObjProperty.Infos.OwnerHolder);

                // Parameter declares only SubType.
                typeSetter = generator.GetMainTypeSetter(ObjType.Infos.Parameter);
                typeSetter.AddProperty<int>(conditions.All.All.More8, ObjProperty.Infos.SubType);
  
                // PartitionFunction's three properties all use ExceptAzure.More9, and SideBoundary
                // has its own enum type.
                typeSetter = generator.GetMainTypeSetter(ObjType.Infos.PartitionFunction);
                typeSetter.AddProperty<int>(conditions.All.ExceptAzure.More9, ObjProperty.Infos.CountCreatedPartition);
                typeSetter.AddProperty<SideBoundaryTypes>(conditions.All.ExceptAzure.More9, ObjProperty.Infos.SideBoundary);
                typeSetter.AddProperty<int>(conditions.All.ExceptAzure.More9, ObjProperty.Infos.SubType);
       
                // Length is a short, while Precision and Scale are bytes. Sequence and
                // FederationDistribution use the same value types for these properties.
                typeSetter = generator.GetMainTypeSetter(ObjType.Infos.PartitionParameter);
                typeSetter.AddProperty<string>(conditions.All.ExceptAzure.More9, ObjProperty.Infos.Collation);
                typeSetter.AddProperty<short>(conditions.All.ExceptAzure.More9, ObjProperty.Infos.Length);
                typeSetter.AddProperty<NativeTypes>(conditions.All.ExceptAzure.More9, ObjProperty.Infos.NativeType);
                typeSetter.AddProperty<int>(conditions.All.ExceptAzure.More9, ObjProperty.Infos.OrderIndex);
                typeSetter.AddProperty<byte>(conditions.All.ExceptAzure.More9, ObjProperty.Infos.Precision);
                typeSetter.AddProperty<byte>(conditions.All.ExceptAzure.More9, ObjProperty.Infos.Scale);
 
                // FileGroups is a List<SearchLevels> and Function a single SearchLevels, both
                // under ExceptAzure.More9.
                typeSetter = generator.GetMainTypeSetter(ObjType.Infos.PartitionScheme);
                typeSetter.AddProperty<List<SearchLevels>>(conditions.All.ExceptAzure.More9, ObjProperty.Infos.FileGroups);
                typeSetter.AddProperty<SearchLevels>(conditions.All.ExceptAzure.More9, ObjProperty.Infos.Function);
    
                // PermissionAction pairs a SearchLevels Grantor with a PermissionTypes value and
                // an int SubType.
                typeSetter = generator.GetMainTypeSetter(ObjType.Infos.PermissionAction);
                typeSetter.AddProperty<SearchLevels>(conditions.All.All.More8, ObjProperty.Infos.Grantor);
                typeSetter.AddProperty<PermissionTypes>(conditions.All.All.More8, ObjProperty.Infos.Permission);
                typeSetter.AddProperty<int>(conditions.All.All.More8, ObjProperty.Infos.SubType);
    
                // Procedure declares the same two int properties as Function.
                typeSetter = generator.GetMainTypeSetter(ObjType.Infos.Procedure);
                typeSetter.AddProperty<int>(conditions.All.All.More8, ObjProperty.Infos.SubType);
                typeSetter.AddProperty<int>(conditions.All.All.More8, ObjProperty.Infos.Language);
 
                // RoleMember has one SearchLevels property, ReferencedPrincipal.
                typeSetter = generator.GetMainTypeSetter(ObjType.Infos.RoleMember);
                typeSetter.AddProperty<SearchLevels>(conditions.All.All.More8, ObjProperty.Infos.ReferencedPrincipal);
     
                // Rule repeats exactly the Default trio and its condition.
                typeSetter = generator.GetMainTypeSetter(ObjType.Infos.Rule);
                typeSetter.AddProperty<bool>(conditions.All.ExceptAzure.More8, ObjProperty.Infos.AnsiNulls);
                typeSetter.AddProperty<string>(conditions.All.ExceptAzure.More8, ObjProperty.Infos.Body);
                typeSetter.AddProperty<bool>(conditions.All.ExceptAzure.More8, ObjProperty.Infos.QuotedIdentifier);
     
                // Schema uses All.All.More9 for both AuthorizationPrincipal and Define.
                typeSetter = generator.GetMainTypeSetter(ObjType.Infos.Schema);
                typeSetter.AddProperty<SearchLevels>(conditions.All.All.More9, ObjProperty.Infos.AuthorizationPrincipal);
                typeSetter.AddProperty<int>(conditions.All.All.More9, ObjProperty.Infos.Define);

                // Sequence has thirteen declarations, all under ExceptAzure.More11.
                typeSetter = generator.GetMainTypeSetter(ObjType.Infos.Sequence);
                typeSetter.AddProperty<SearchLevels>(conditions.All.ExceptAzure.More11, ObjProperty.Infos.AuthorizationPrincipal);
                typeSetter.AddProperty<bool>(conditions.All.ExceptAzure.More11, ObjProperty.Infos.Cache);
                typeSetter.AddProperty<int>(conditions.All.ExceptAzure.More11, ObjProperty.Infos.CacheSize);
                // CurrentValue, MaxValue, MinValue, SequenceCurrentValue and SequenceIncrementBy
                // are declared as object. The setter therefore receives no narrower value type for
                // them, even though NativeType, Precision and Scale are declared alongside.
                typeSetter.AddProperty<object>(conditions.All.ExceptAzure.More11, ObjProperty.Infos.CurrentValue);
                typeSetter.AddProperty<bool>(conditions.All.ExceptAzure.More11, ObjProperty.Infos.Cycle);
                typeSetter.AddProperty<object>(conditions.All.ExceptAzure.More11, ObjProperty.Infos.MaxValue);
                typeSetter.AddProperty<object>(conditions.All.ExceptAzure.More11, ObjProperty.Infos.MinValue);
                typeSetter.AddProperty<NativeTypes>(conditions.All.ExceptAzure.More11, ObjProperty.Infos.NativeType);
                typeSetter.AddProperty<byte>(conditions.All.ExceptAzure.More11, ObjProperty.Infos.Precision);
                typeSetter.AddProperty<byte>(conditions.All.ExceptAzure.More11, ObjProperty.Infos.Scale);
                typeSetter.AddProperty<object>(conditions.All.ExceptAzure.More11, ObjProperty.Infos.SequenceCurrentValue);
                typeSetter.AddProperty<object>(conditions.All.ExceptAzure.More11, ObjProperty.Infos.SequenceIncrementBy);
                typeSetter.AddProperty<SearchLevels>(conditions.All.ExceptAzure.More11, ObjProperty.Infos.Type);
      
                // ServerPrincipal's IsDisabled and IsLocked use ExceptAzure.More9. Its other six
                // properties use All.All.More8.
                typeSetter = generator.GetMainTypeSetter(ObjType.Infos.ServerPrincipal);
                typeSetter.AddProperty<string>(conditions.All.All.More8, ObjProperty.Infos.DefaultDatabase);
                typeSetter.AddProperty<bool>(conditions.All.All.More8, ObjProperty.Infos.HasAccess);
                typeSetter.AddProperty<bool>(conditions.All.ExceptAzure.More9, ObjProperty.Infos.IsDisabled);
                typeSetter.AddProperty<bool>(conditions.All.ExceptAzure.More9, ObjProperty.Infos.IsLocked);
                typeSetter.AddProperty<Languages.LanguageLCID>(conditions.All.All.More8, ObjProperty.Infos.LanguageLocalize);
                typeSetter.AddProperty<byte[]>(conditions.All.All.More8, ObjProperty.Infos.SID);
                typeSetter.AddProperty<int>(conditions.All.All.More8, ObjProperty.Infos.SubType);
                typeSetter.AddProperty<int>(conditions.All.All.More8, ObjProperty.Infos.Define);

                // Statistic declares Columns and NoStatsRecompute under More8, while
                // StatisticFilter needs All.All.More10.
                typeSetter = generator.GetMainTypeSetter(ObjType.Infos.Statistic);
                typeSetter.AddProperty<List<SearchLevels>>(conditions.All.All.More8, ObjProperty.Infos.Columns);
                typeSetter.AddProperty<bool>(conditions.All.All.More8, ObjProperty.Infos.NoStatsRecompute);
                typeSetter.AddProperty<string>(conditions.All.All.More10, ObjProperty.Infos.StatisticFilter);
      
                // BaseObjectSearchLevels is the only declaration here that uses the generic
                // SearchLevels<string> instead of plain SearchLevels.
                typeSetter = generator.GetMainTypeSetter(ObjType.Infos.Synonym);
                typeSetter.AddProperty<SearchLevels>(conditions.All.All.More9, ObjProperty.Infos.AuthorizationPrincipal);
                typeSetter.AddProperty<SearchLevels<string>>(conditions.All.All.More9, ObjProperty.Infos.BaseObjectSearchLevels);
   
                // Table's AuthorizationPrincipal needs More9, while DataspaceIndex and SubType use
                // More8.
                typeSetter = generator.GetMainTypeSetter(ObjType.Infos.Table);
                typeSetter.AddProperty<SearchLevels>(conditions.All.All.More9, ObjProperty.Infos.AuthorizationPrincipal);
                typeSetter.AddProperty<SearchLevels>(conditions.All.All.More8, ObjProperty.Infos.DataspaceIndex);
                typeSetter.AddProperty<int>(conditions.All.All.More8, ObjProperty.Infos.SubType);
    
                // Type declares SubType, Define and Language, all as int under All.All.More8.
                typeSetter = generator.GetMainTypeSetter(ObjType.Infos.Type);
                typeSetter.AddProperty<int>(conditions.All.All.More8, ObjProperty.Infos.SubType);
                typeSetter.AddProperty<int>(conditions.All.All.More8, ObjProperty.Infos.Define);
                typeSetter.AddProperty<int>(conditions.All.All.More8, ObjProperty.Infos.Language);
     
                // View's Encrypted alone uses ExceptAzure, and AuthorizationPrincipal needs More9.
                // The other four View properties use All.All.More8.
                typeSetter = generator.GetMainTypeSetter(ObjType.Infos.View);
                typeSetter.AddProperty<bool>(conditions.All.All.More8, ObjProperty.Infos.AnsiNulls);
                typeSetter.AddProperty<SearchLevels>(conditions.All.All.More9, ObjProperty.Infos.AuthorizationPrincipal);
                typeSetter.AddProperty<string>(conditions.All.All.More8, ObjProperty.Infos.Body);
                typeSetter.AddProperty<bool>(conditions.All.ExceptAzure.More8, ObjProperty.Infos.Encrypted);
                typeSetter.AddProperty<bool>(conditions.All.All.More8, ObjProperty.Infos.QuotedIdentifier);
                typeSetter.AddProperty<bool>(conditions.All.All.More8, ObjProperty.Infos.Schemabound);

                // XmlSchemaCollection declares AuthorizationPrincipal and a string Body under
                // ExceptAzure.More9.
                typeSetter = generator.GetMainTypeSetter(ObjType.Infos.XmlSchemaCollection);
                typeSetter.AddProperty<SearchLevels>(conditions.All.ExceptAzure.More9, ObjProperty.Infos.AuthorizationPrincipal);
                typeSetter.AddProperty<string>(conditions.All.ExceptAzure.More9, ObjProperty.Infos.Body);

                // FederationDistribution is the only type declared through the SQLAzure branch,
                // with all four properties using SQLAzure.More11. This is also the last setter
                // fetched, so the method ends once these four calls are done.
                typeSetter = generator.GetMainTypeSetter(ObjType.Infos.FederationDistribution);
                typeSetter.AddProperty<int>(conditions.All.SQLAzure.More11, ObjProperty.Infos.SubType);
                typeSetter.AddProperty<SearchLevels>(conditions.All.SQLAzure.More11, ObjProperty.Infos.Type);
                typeSetter.AddProperty<short>(conditions.All.SQLAzure.More11, ObjProperty.Infos.Length);
                typeSetter.AddProperty<NativeTypes>(conditions.All.SQLAzure.More11, ObjProperty.Infos.NativeType);
            }
        }
    }
}
