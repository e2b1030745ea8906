/*
 * Provides one shared dependency-set generator whose entries are keyed by a version interval,
 * server engine editions and dependency load types, wrapped in a ThreadSafeObjectHolder. The
 * factory lambda given to the holder builds a new generator and fills it in a fixed sequence:
 * common main and item types, then property declarations for main and item types, then dependency
 * methods. Every fill step receives DependDivisors.Conditions.All. Callers reach the holder only
 * through the DependLoaderGenerator property.
 */
using System;
using System.Diagnostics;
using Quest.Schema.Common.Interfaces;
using Quest.Schema.Common.ModelLoad.Dependencies.Declarations.Types;
using Quest.Schema.MSSQL.Declarations;
using Quest.Schema.MSSQL.Interfaces;
using Quest.Schema.MSSQL.Interfaces.Divisors;
using Quest.Shared.Memorizing;

namespace Quest.Schema.MSSQL.ModelLoad.Dependencies
{
    internal static class DependSetGenerators
    {
        /// <summary>
        /// The holder is created once with the class and is shared by every caller, so the
        /// generator it yields must not be filled again elsewhere.
        /// </summary>
        private static readonly ThreadSafeObjectHolder<DependSetGenerator<TwoPartDivisor<IntervalDivisor<Version>,
                TwoPartDivisor<ArrayDivisor<ServerEngineEditions>, ArrayDivisor<Interfaces.Dependencies.DependLoadTypes>>>
                , PropertyHolderContext, DependLoadContext>> ms_dependLoaderGenerator =
            new ThreadSafeObjectHolder<DependSetGenerator<TwoPartDivisor<IntervalDivisor<Version>,
                TwoPartDivisor<ArrayDivisor<ServerEngineEditions>, ArrayDivisor<Interfaces.Dependencies.DependLoadTypes>>>
                , PropertyHolderContext, DependLoadContext>>(() =>
            {
                var generator = new DependSetGenerator<TwoPartDivisor<IntervalDivisor<Version>, TwoPartDivisor<
                    ArrayDivisor<ServerEngineEditions>, ArrayDivisor<Interfaces.Dependencies.DependLoadTypes>>>, PropertyHolderContext, DependLoadContext>();
                TypeDeclarations.Model.FillCommonMainTypes(DependDivisors.Conditions.All, generator);
                TypeDeclarations.Model.FillCommonItemTypes(DependDivisors.Conditions.All, generator);
                PropertyDeclarations.Model.FillMainTypes(
                    DependDivisors.Conditions.All,
                    generator);
                PropertyDeclarations.Model.FillItemTypes(DependDivisors.Conditions.All, generator);

                // Unlike the type and property steps, the method declarations also receive
                // DependDivisors.ConvertCondition along with the conditions.
                DependMethodsDeclarations.Fill(DependDivisors.Conditions.All, DependDivisors.ConvertCondition, generator);
                return generator;
            });

        public static ThreadSafeObjectHolder<DependSetGenerator<TwoPartDivisor<IntervalDivisor<Version>,
            TwoPartDivisor<ArrayDivisor<ServerEngineEditions>, ArrayDivisor<Interfaces.Dependencies.DependLoadTypes>>>
            , PropertyHolderContext, DependLoadContext>> DependLoaderGenerator
        {
            // The debugger skips this trivial getter when stepping.
            [DebuggerStepThrough]
            get { return ms_dependLoaderGenerator; }
        }
    }
}
