/*
 * Registers MSSQL object kinds and their numeric item codes into generator objects supplied by the
 * caller, for any divisor type TDvsr. Each registration is gated by a condition read from
 * ILoadDivisorConditions. FillCommonMainTypes hands each Infos kind to an ICommonObjectContainer
 * together with its condition. FillCommonItemTypes fetches each kind's container through
 * GetMainType and adds codes to it, each with its own condition. Both methods walk the same 52
 * kinds in the same order, so their two lists line up one to one. Neither method keeps state;
 * every result lives in the generators passed in.
 */
using Quest.Schema.Common.Interfaces.Declarations;
using Quest.Schema.Common.Interfaces.Types;
using Quest.Schema.Common.Types.Interfaces.Types;
using Quest.Schema.MSSQL.Interfaces.Divisors;
using Infos = Quest.Schema.MSSQL.Interfaces.ObjType.Infos;

namespace Quest.Schema.MSSQL.ModelLoad.LoadModel.Declarations
{
  /// <summary>
  /// Acts only as an outer container; the nested ModelLoader holds both registration methods.
  /// </summary>
  public static class TypeDeclarations
  {
    public static class ModelLoader
    {
      /// <summary>
      /// Each call pairs one condition with one kind, in that argument order. The condition comes
      /// from three property reads off conditions.All: the second read names a platform set (All,
      /// ExceptAzure or SQLAzure), the third a version set (More8, More9, More10, More11 or
      /// Only8To9). A kind added here gets no item codes from this code unless FillCommonItemTypes
      /// also gets a block for it.
      /// </summary>
      public static void FillCommonMainTypes<TDvsr>(ILoadDivisorConditions<TDvsr> conditions, ICommonObjectContainer<TDvsr, TypeInfo> generator)
      {
        generator.AddCommonObject(conditions.All.ExceptAzure.More9, Infos.Aggregate);
        generator.AddCommonObject(conditions.All.All.More9, Infos.Assembly);
        generator.AddCommonObject(conditions.All.ExceptAzure.More9, Infos.AssemblyFile);
        generator.AddCommonObject(conditions.All.ExceptAzure.More9, Infos.AsymmetricKey);
        generator.AddCommonObject(conditions.All.ExceptAzure.More9, Infos.Certificate);
        generator.AddCommonObject(conditions.All.All.More8, Infos.Check);
        generator.AddCommonObject(conditions.All.All.More8, Infos.Column);
        generator.AddCommonObject(conditions.All.ExceptAzure.More9, Infos.Credential);
        generator.AddCommonObject(conditions.All.All.More8, Infos.Database);
        generator.AddCommonObject(conditions.All.All.More8, Infos.DatabasePrincipal);
        // DatabasePrincipalAlias is the only kind gated by Only8To9 rather than by a More level;
        // its item codes use the same condition.
        generator.AddCommonObject(conditions.All.All.Only8To9, Infos.DatabasePrincipalAlias);
        generator.AddCommonObject(conditions.All.All.More9, Infos.DDLTrigger);
        generator.AddCommonObject(conditions.All.ExceptAzure.More8, Infos.Default);
        generator.AddCommonObject(conditions.All.All.More8, Infos.DefaultDRI);
        generator.AddCommonObject(conditions.All.All.More8, Infos.DMLTrigger);
        generator.AddCommonObject(conditions.All.ExceptAzure.More8, Infos.ExtendedProperty);
        generator.AddCommonObject(conditions.All.ExceptAzure.More8, Infos.FileGroup);
        generator.AddCommonObject(conditions.All.All.More8, Infos.ForeignKey);
        generator.AddCommonObject(conditions.All.ExceptAzure.More8, Infos.FullTextCatalog);
        generator.AddCommonObject(conditions.All.ExceptAzure.More8, Infos.FullTextIndex);
        generator.AddCommonObject(conditions.All.ExceptAzure.More8, Infos.FullTextIndexColumn);
        // The three full-text stop kinds start at More10 and use ExceptAzure, while the other
        // full-text kinds start at More8.
        generator.AddCommonObject(conditions.All.ExceptAzure.More10, Infos.FullTextStopLanguage);
        generator.AddCommonObject(conditions.All.ExceptAzure.More10, Infos.FullTextStopList);
        generator.AddCommonObject(conditions.All.ExceptAzure.More10, Infos.FullTextStopWord);
        generator.AddCommonObject(conditions.All.All.More8, Infos.Function);
        generator.AddCommonObject(conditions.All.All.More8, Infos.Index);
        generator.AddCommonObject(conditions.All.All.More8, Infos.Key);
        generator.AddCommonObject(conditions.All.ExceptAzure.More8, Infos.NumberedProcedure);
        generator.AddCommonObject(conditions.All.All.More8, Infos.Owner);
        generator.AddCommonObject(conditions.All.All.More8, Infos.Parameter);
        generator.AddCommonObject(conditions.All.ExceptAzure.More9, Infos.PartitionFunction);
        generator.AddCommonObject(conditions.All.ExceptAzure.More9, Infos.PartitionParameter);
        generator.AddCommonObject(conditions.All.ExceptAzure.More9, Infos.PartitionScheme);
        generator.AddCommonObject(conditions.All.All.More8, Infos.PermissionAction);
        generator.AddCommonObject(conditions.All.All.More8, Infos.PermissionHolder);
        generator.AddCommonObject(conditions.All.All.More8, Infos.Procedure);
        generator.AddCommonObject(conditions.All.ExceptAzure.More9, Infos.Queue);
        generator.AddCommonObject(conditions.All.All.More8, Infos.RoleMember);
        generator.AddCommonObject(conditions.All.ExceptAzure.More8, Infos.Rule);
        generator.AddCommonObject(conditions.All.All.More9, Infos.Schema);
        // Sequence is the only kind here gated by ExceptAzure.More11.
        generator.AddCommonObject(conditions.All.ExceptAzure.More11, Infos.Sequence);
        generator.AddCommonObject(conditions.All.All.More8, Infos.Server);
        generator.AddCommonObject(conditions.All.All.More8, Infos.ServerPrincipal);
        generator.AddCommonObject(conditions.All.All.More8, Infos.Statistic);
        generator.AddCommonObject(conditions.All.ExceptAzure.More9, Infos.SymmetricKey);
        generator.AddCommonObject(conditions.All.All.More9, Infos.Synonym);
        generator.AddCommonObject(conditions.All.All.More8, Infos.Table);
        generator.AddCommonObject(conditions.All.All.More8, Infos.Type);
        generator.AddCommonObject(conditions.All.All.More8, Infos.View);
        generator.AddCommonObject(conditions.All.ExceptAzure.More9, Infos.XmlSchemaCollection);
        // Federation and FederationDistribution are the only kinds using SQLAzure, in place of the
        // All or ExceptAzure used above; both also need More11.
        generator.AddCommonObject(conditions.All.SQLAzure.More11, Infos.Federation);
        generator.AddCommonObject(conditions.All.SQLAzure.More11, Infos.FederationDistribution);
      }
      
      /// <summary>
      /// Calls GetMainType once per kind and passes each code to the returned container's
      /// AddItemType as a plain integer; what a code means is left to the container. This code
      /// neither deduplicates nor sorts the codes, so reordering, repeating or dropping a line
      /// changes exactly what the container receives.
      /// </summary>
      public static void FillCommonItemTypes<TDvsr>(ILoadDivisorConditions<TDvsr> conditions, ITypeSetGeneratorItemTypeSetter<TDvsr> generator)
      {
        // Reused for every kind: each GetMainType assignment replaces it, so an AddItemType placed
        // before the next GetMainType lands on the previous kind.
        IItemTypeCommonContainer<TDvsr> t;
        t = generator.GetMainType(Infos.Aggregate);
        // Most kinds that get a single code get 0, as here; in this method the exceptions are
        // PartitionFunction and FederationDistribution, which each get 3.
        t.AddItemType(conditions.All.ExceptAzure.More9, 0);

        t = generator.GetMainType(Infos.Assembly);
        // An item condition can be narrower than its kind's own. Assembly is registered under
        // All.All.More9, yet code 256 needs More10 and code 512 uses ExceptAzure. Across this
        // method, every item condition either repeats its kind's condition or swaps ExceptAzure in
        // for All, or a later More level in for an earlier one, and never the reverse.
        t.AddItemType(conditions.All.All.More10, 256);
        t.AddItemType(conditions.All.ExceptAzure.More9, 512);

        t = generator.GetMainType(Infos.AssemblyFile);
        t.AddItemType(conditions.All.ExceptAzure.More9, 3);
        t.AddItemType(conditions.All.ExceptAzure.More9, 5);

        t = generator.GetMainType(Infos.AsymmetricKey);
        t.AddItemType(conditions.All.ExceptAzure.More9, 0);

        t = generator.GetMainType(Infos.Certificate);
        t.AddItemType(conditions.All.ExceptAzure.More9, 0);

        t = generator.GetMainType(Infos.Check);
        t.AddItemType(conditions.All.All.More8, 0);

        // Column's codes are listed out of numeric order (5, 12, 6, 3, 10, 9), and the container
        // receives them in exactly this sequence.
        t = generator.GetMainType(Infos.Column);
        t.AddItemType(conditions.All.All.More8, 5);
        t.AddItemType(conditions.All.ExceptAzure.More10, 12);
        t.AddItemType(conditions.All.All.More8, 6);
        t.AddItemType(conditions.All.All.More8, 3);
        t.AddItemType(conditions.All.All.More10, 10);
        t.AddItemType(conditions.All.ExceptAzure.More10, 9);

        t = generator.GetMainType(Infos.Credential);
        t.AddItemType(conditions.All.ExceptAzure.More9, 0);

        t = generator.GetMainType(Infos.Database);
        t.AddItemType(conditions.All.ExceptAzure.More11, 6);
        t.AddItemType(conditions.All.ExceptAzure.More11, 5);
        t.AddItemType(conditions.All.All.More8, 3);

        // DatabasePrincipal has the longest list, fifteen codes. The first nine use ExceptAzure,
        // starting at More8, More11 or More9; the last six use All from More8.
        t = generator.GetMainType(Infos.DatabasePrincipal);
        t.AddItemType(conditions.All.ExceptAzure.More8, 529);
        t.AddItemType(conditions.All.ExceptAzure.More11, 265);
        t.AddItemType(conditions.All.ExceptAzure.More11, 521);
        t.AddItemType(conditions.All.ExceptAzure.More11, 274);
        t.AddItemType(conditions.All.ExceptAzure.More11, 530);
        t.AddItemType(conditions.All.ExceptAzure.More9, 266);
        t.AddItemType(conditions.All.ExceptAzure.More9, 522);
        t.AddItemType(conditions.All.ExceptAzure.More9, 268);
        t.AddItemType(conditions.All.ExceptAzure.More9, 524);
        t.AddItemType(conditions.All.All.More8, 259);
        t.AddItemType(conditions.All.All.More8, 515);
        t.AddItemType(conditions.All.All.More8, 262);
        t.AddItemType(conditions.All.All.More8, 518);
        t.AddItemType(conditions.All.All.More8, 261);
        t.AddItemType(conditions.All.All.More8, 517);

        // Repeats the Only8To9 gate given to this kind in FillCommonMainTypes.
        t = generator.GetMainType(Infos.DatabasePrincipalAlias);
        t.AddItemType(conditions.All.All.Only8To9, 5);
        t.AddItemType(conditions.All.All.Only8To9, 3);

        // DDLTrigger and DMLTrigger both take codes 64 and 128, with 64 using ExceptAzure.More9 in
        // both. They differ for 128, which starts at More9 here and at More8 for DMLTrigger.
        t = generator.GetMainType(Infos.DDLTrigger);
        t.AddItemType(conditions.All.ExceptAzure.More9, 64);
        t.AddItemType(conditions.All.All.More9, 128);

        t = generator.GetMainType(Infos.Default);
        t.AddItemType(conditions.All.ExceptAzure.More8, 0);

        t = generator.GetMainType(Infos.DefaultDRI);
        t.AddItemType(conditions.All.All.More8, 0);

        t = generator.GetMainType(Infos.DMLTrigger);
        t.AddItemType(conditions.All.ExceptAzure.More9, 64);
        t.AddItemType(conditions.All.All.More8, 128);

        t = generator.GetMainType(Infos.ExtendedProperty);
        t.AddItemType(conditions.All.ExceptAzure.More8, 0);

        t = generator.GetMainType(Infos.FileGroup);
        t.AddItemType(conditions.All.ExceptAzure.More8, 259);
        t.AddItemType(conditions.All.ExceptAzure.More8, 515);
        t.AddItemType(conditions.All.ExceptAzure.More10, 517);

        t = generator.GetMainType(Infos.ForeignKey);
        t.AddItemType(conditions.All.All.More8, 0);

        t = generator.GetMainType(Infos.FullTextCatalog);
        t.AddItemType(conditions.All.ExceptAzure.More8, 0);

        t = generator.GetMainType(Infos.FullTextIndex);
        t.AddItemType(conditions.All.ExceptAzure.More8, 0);

        t = generator.GetMainType(Infos.FullTextIndexColumn);
        t.AddItemType(conditions.All.ExceptAzure.More8, 0);

        t = generator.GetMainType(Infos.FullTextStopLanguage);
        t.AddItemType(conditions.All.ExceptAzure.More10, 0);

        t = generator.GetMainType(Infos.FullTextStopList);
        t.AddItemType(conditions.All.ExceptAzure.More10, 256);
        t.AddItemType(conditions.All.ExceptAzure.More10, 512);

        t = generator.GetMainType(Infos.FullTextStopWord);
        t.AddItemType(conditions.All.ExceptAzure.More10, 0);

        // Function and Procedure share codes 67, 131 and 133 under identical conditions; Function
        // also adds 69, gated by ExceptAzure.More9.
        t = generator.GetMainType(Infos.Function);
        t.AddItemType(conditions.All.ExceptAzure.More9, 69);
        t.AddItemType(conditions.All.All.More8, 133);
        t.AddItemType(conditions.All.ExceptAzure.More9, 67);
        t.AddItemType(conditions.All.All.More8, 131);

        // Index has nine codes: 20 is the only one gated at More11, 17 and 18 use ExceptAzure from
        // More10, and 10 and 12 use ExceptAzure from More9.
        t = generator.GetMainType(Infos.Index);
        t.AddItemType(conditions.All.ExceptAzure.More11, 20);
        t.AddItemType(conditions.All.All.More8, 3);
        t.AddItemType(conditions.All.All.More8, 6);
        t.AddItemType(conditions.All.ExceptAzure.More10, 18);
        t.AddItemType(conditions.All.ExceptAzure.More10, 17);
        t.AddItemType(conditions.All.All.More8, 9);
        t.AddItemType(conditions.All.All.More8, 5);
        t.AddItemType(conditions.All.ExceptAzure.More9, 10);
        t.AddItemType(conditions.All.ExceptAzure.More9, 12);

        t = generator.GetMainType(Infos.Key);
        t.AddItemType(conditions.All.All.More8, 3);
        t.AddItemType(conditions.All.All.More8, 5);

        t = generator.GetMainType(Infos.NumberedProcedure);
        t.AddItemType(conditions.All.ExceptAzure.More8, 0);

        t = generator.GetMainType(Infos.Owner);
        t.AddItemType(conditions.All.All.More8, 0);

        t = generator.GetMainType(Infos.Parameter);
        t.AddItemType(conditions.All.All.More8, 9);
        t.AddItemType(conditions.All.All.More8, 6);
        t.AddItemType(conditions.All.All.More8, 3);
        t.AddItemType(conditions.All.All.More8, 5);

        t = generator.GetMainType(Infos.PartitionFunction);
        t.AddItemType(conditions.All.ExceptAzure.More9, 3);

        t = generator.GetMainType(Infos.PartitionParameter);
        t.AddItemType(conditions.All.ExceptAzure.More9, 0);

        t = generator.GetMainType(Infos.PartitionScheme);
        t.AddItemType(conditions.All.ExceptAzure.More9, 0);

        t = generator.GetMainType(Infos.PermissionAction);
        t.AddItemType(conditions.All.All.More8, 6);
        t.AddItemType(conditions.All.All.More8, 3);
        t.AddItemType(conditions.All.All.More8, 5);
        t.AddItemType(conditions.All.All.More8, 9);

        t = generator.GetMainType(Infos.PermissionHolder);
        t.AddItemType(conditions.All.All.More8, 0);

        t = generator.GetMainType(Infos.Procedure);
        t.AddItemType(conditions.All.ExceptAzure.More9, 67);
        t.AddItemType(conditions.All.All.More8, 131);
        t.AddItemType(conditions.All.All.More8, 133);

        t = generator.GetMainType(Infos.Queue);
        t.AddItemType(conditions.All.ExceptAzure.More9, 0);

        t = generator.GetMainType(Infos.RoleMember);
        t.AddItemType(conditions.All.All.More8, 0);

        t = generator.GetMainType(Infos.Rule);
        t.AddItemType(conditions.All.ExceptAzure.More8, 0);

        t = generator.GetMainType(Infos.Schema);
        t.AddItemType(conditions.All.All.More9, 256);
        t.AddItemType(conditions.All.All.More9, 512);

        t = generator.GetMainType(Infos.Sequence);
        t.AddItemType(conditions.All.ExceptAzure.More11, 0);

        t = generator.GetMainType(Infos.Server);
        t.AddItemType(conditions.All.All.More8, 0);

        // All ten of ServerPrincipal's codes also appear for DatabasePrincipal, some under
        // narrower conditions. For example, 262, 261 and 517 use ExceptAzure here but All there,
        // and 518 needs ExceptAzure.More11 here against All.More8 there.
        t = generator.GetMainType(Infos.ServerPrincipal);
        t.AddItemType(conditions.All.ExceptAzure.More9, 266);
        t.AddItemType(conditions.All.ExceptAzure.More9, 522);
        t.AddItemType(conditions.All.ExceptAzure.More9, 268);
        t.AddItemType(conditions.All.ExceptAzure.More9, 524);
        t.AddItemType(conditions.All.ExceptAzure.More8, 262);
        t.AddItemType(conditions.All.ExceptAzure.More11, 518);
        t.AddItemType(conditions.All.All.More8, 259);
        t.AddItemType(conditions.All.All.More8, 515);
        t.AddItemType(conditions.All.ExceptAzure.More8, 261);
        t.AddItemType(conditions.All.ExceptAzure.More8, 517);

        t = generator.GetMainType(Infos.Statistic);
        t.AddItemType(conditions.All.All.More8, 0);

        t = generator.GetMainType(Infos.SymmetricKey);
        t.AddItemType(conditions.All.ExceptAzure.More9, 0);

        t = generator.GetMainType(Infos.Synonym);
        t.AddItemType(conditions.All.All.More9, 0);

        t = generator.GetMainType(Infos.Table);
        t.AddItemType(conditions.All.ExceptAzure.More11, 5);
        t.AddItemType(conditions.All.All.More8, 3);

        // Type's six codes mix start levels: 325 and 646 need More10, 581 uses ExceptAzure from
        // More9, and 389, 645 and 387 apply from More8 under All.
        t = generator.GetMainType(Infos.Type);
        t.AddItemType(conditions.All.All.More10, 325);
        t.AddItemType(conditions.All.All.More8, 389);
        t.AddItemType(conditions.All.ExceptAzure.More9, 581);
        t.AddItemType(conditions.All.All.More8, 645);
        t.AddItemType(conditions.All.All.More8, 387);
        t.AddItemType(conditions.All.All.More10, 646);

        t = generator.GetMainType(Infos.View);
        t.AddItemType(conditions.All.All.More8, 0);

        t = generator.GetMainType(Infos.XmlSchemaCollection);
        t.AddItemType(conditions.All.ExceptAzure.More9, 0);

        // The two SQLAzure kinds end this list just as they end the one in FillCommonMainTypes,
        // which keeps the two orders aligned.
        t = generator.GetMainType(Infos.Federation);
        t.AddItemType(conditions.All.SQLAzure.More11, 0);

        t = generator.GetMainType(Infos.FederationDistribution);
        t.AddItemType(conditions.All.SQLAzure.More11, 3);}
    }
  }
}
