/*
 * Builds two fixed fillers, Before and After, each of which registers fill methods from
 * ExtraObjectsFillMethods under a load condition through AddMethod. The private constructor passes
 * Conditions.All.All.More8 to the base class, so both instances carry that same base condition. No
 * other instances can be created, so callers use only these two static fields.
 */
using System ;
using Quest.Schema.Common.ModelLoad.Load.Declarations.ExtraObjects ;
using Quest.Schema.Common.Interfaces ;
using Quest.Schema.Common.Interfaces.Declarations ;
using Quest.Schema.MSSQL.Interfaces ;
using Quest.Schema.MSSQL.Interfaces.Divisors ;
using static Quest.Schema.MSSQL.Interfaces.Divisors.LoadDivisors;
using LoadCondition = Quest.Schema.Common.Interfaces.TwoPartDivisor<Quest.Schema.Common.Interfaces.IntervalDivisor<System.Version>, Quest.Schema.Common.Interfaces.TwoPartDivisor<Quest.Schema.Common.Interfaces.ArrayDivisor<Quest.Schema.MSSQL.Interfaces.ServerEngineEditions>, Quest.Schema.Common.Interfaces.ArrayDivisor<Quest.Schema.Common.Interfaces.Snapshot.SnapshotLoadTypes>>>;
using Condition = Quest.Schema.Common.Interfaces.TwoPartDivisor<Quest.Schema.Common.Interfaces.IntervalDivisor<System.Version>, Quest.Schema.Common.Interfaces.ArrayDivisor<Quest.Schema.MSSQL.Interfaces.ServerEngineEditions>>;

namespace Quest.Schema.MSSQL.ModelLoad.LoadModel.Declarations.ExtraObjects
{
	////////////////////////////////////////////////////////////////////////////////////////////////////
	internal sealed class ExtraObjectsFiller : ExtraObjectsFiller<LoadCondition, Condition, PropertyHolderContext, LoadContext>
	{
		/// <summary>
		/// Holds FillSystemFulltextStopList and FillSysOwner, and is fully set up by the static
		/// constructor before any code can read it.
		/// </summary>
		public static readonly ExtraObjectsFiller Before ;
		/// <summary>
		/// Holds only FillFileTableConstraintNames, and is set up in the same static constructor as
		/// Before.
		/// </summary>
		public static readonly ExtraObjectsFiller After ;
		
		/////////////////////////////////////////////////////////////////////////////////////////
		static ExtraObjectsFiller()
		{
			Before = new ExtraObjectsFiller() ;
			// The condition is taken from the FullLoad branch, so this method is tied to FullLoad,
			// ExceptAzure and More10 together.
			Before.AddMethod(Conditions.FullLoad.ExceptAzure.More10, ExtraObjectsFillMethods.FillSystemFulltextStopList) ;
			// This method uses the FullLoad.All.Only8 condition instead, which differs from the
			// More10 condition of the stop list method.
			Before.AddMethod(Conditions.FullLoad.All.Only8, ExtraObjectsFillMethods.FillSysOwner) ;
			
			After = new ExtraObjectsFiller() ;
			// Unlike the Before entries, this condition comes from Conditions.All rather than
			// Conditions.FullLoad.
			After.AddMethod(Conditions.All.ExceptAzure.More11, ExtraObjectsFillMethods.FillFileTableConstraintNames) ;
		}

		/////////////////////////////////////////////////////////////////////////////////////////
		private ExtraObjectsFiller()
			: base(Conditions.All.All.More8)
		{
		}
	}
}
