/*
 * Builds the condition trees that decide which declarations apply to a divisor. A divisor is a
 * tuple of server version, engine edition and, for snapshot loads or the dependency pass, a load
 * type. DivisorConditions turns three selector delegates (version, edition, restriction) into
 * edition branches, each holding ranges over the major version. LoadDivisors and DependDivisors
 * build one tree per load type by changing only the restriction, and they convert between divisor
 * shapes by reusing the version and edition parts. NormalizedValues enumerates one load divisor
 * per case that can differ.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Quest.Schema.Common.Interfaces;
using Quest.Schema.Common.Interfaces.Declarations;
using Quest.Schema.Common.Interfaces.Snapshot;
using Quest.Schema.MSSQL.Interfaces.Dependencies;
using LoadConditions = Quest.Schema.Common.Interfaces.TwoPartDivisor<Quest.Schema.Common.Interfaces.IntervalDivisor<System.Version>, Quest.Schema.Common.Interfaces.TwoPartDivisor<Quest.Schema.Common.Interfaces.ArrayDivisor<Quest.Schema.MSSQL.Interfaces.ServerEngineEditions>, Quest.Schema.Common.Interfaces.ArrayDivisor<Quest.Schema.Common.Interfaces.Snapshot.SnapshotLoadTypes>>>;
using ModelConditions = Quest.Schema.Common.Interfaces.TwoPartDivisor<Quest.Schema.Common.Interfaces.IntervalDivisor<System.Version>, Quest.Schema.Common.Interfaces.ArrayDivisor<Quest.Schema.MSSQL.Interfaces.ServerEngineEditions>>;
using DependConditions = Quest.Schema.Common.Interfaces.TwoPartDivisor<Quest.Schema.Common.Interfaces.IntervalDivisor<System.Version>, Quest.Schema.Common.Interfaces.TwoPartDivisor<Quest.Schema.Common.Interfaces.ArrayDivisor<Quest.Schema.MSSQL.Interfaces.ServerEngineEditions>, Quest.Schema.Common.Interfaces.ArrayDivisor<Quest.Schema.MSSQL.Interfaces.Dependencies.DependLoadTypes>>>;

namespace Quest.Schema.MSSQL.Interfaces.Divisors
{
    /// <summary>The conditions on the server version: from a version on (MoreN) or only some versions (8 = 2000, 9 = 2005, 10 = 2008, 11 = 2012 and later).</summary>
    public interface IVersionConditions<TDvsr>
    {
        /// <summary>
        /// The More conditions have no upper bound: More8 holds for a major version of 8 or any
        /// higher one.
        /// </summary>
        Condition<TDvsr> More8 { get; }
        Condition<TDvsr> More9 { get; }
        Condition<TDvsr> More10 { get; }
        Condition<TDvsr> More11 { get; }
        /// <summary>
        /// The Only conditions include both named versions: Only8To9 holds for majors 8 and 9,
        /// Only9To10 for 9 and 10, and Only8 for 8 alone.
        /// </summary>
        Condition<TDvsr> Only8 { get; }
        Condition<TDvsr> Only9 { get; }
        Condition<TDvsr> Only8To9 { get; }
        Condition<TDvsr> Only8To10 { get; }
        Condition<TDvsr> Only9To10 { get; }
    }

    /// <summary>The conditions on the engine edition, then on the version.</summary>
    public interface IDivisorConditions<TDvsr>
    {
        IVersionConditions<TDvsr> All { get; }
        IVersionConditions<TDvsr> ExceptAzure { get; }
        IVersionConditions<TDvsr> SQLAzure { get; }
        IVersionConditions<TDvsr> SQLAzureFederation { get; }
    }

    /// <summary>The conditions on the load type (full: objects referred to by ids; granular: by names), then on the edition and version.</summary>
    public interface ILoadDivisorConditions<TDvsr>
    {
        IDivisorConditions<TDvsr> All { get; }
        IDivisorConditions<TDvsr> FullLoad { get; }
        IDivisorConditions<TDvsr> GranularLoad { get; }
    }

    /// <summary>The condition tree of a divisor type, from the version and edition each divisor has, within a restriction.</summary>
    public sealed class DivisorConditions<TDvsr> : IDivisorConditions<TDvsr>
    {
        /// <summary>
        /// The three delegates read parts of the divisor tuple. The restriction is folded into
        /// every branch, so a tree built with a load-type restriction answers false for every
        /// divisor of another load type.
        /// </summary>
        internal DivisorConditions(Func<TDvsr, Version> version, Func<TDvsr, ServerEngineEditions> edition, Func<TDvsr, bool> restriction)
        {
            Restriction = new Condition<TDvsr>(restriction);
            // All tests only the restriction, so it matches every edition, Azure included.
            All = new VersionConditions(version, divisor => restriction(divisor));
            ExceptAzure = new VersionConditions(version, divisor => restriction(divisor) && !IsAzure(edition(divisor)));
            // SQLAzure goes through IsAzure, so it matches federation servers too, while
            // SQLAzureFederation below matches only them.
            SQLAzure = new VersionConditions(version, divisor => restriction(divisor) && IsAzure(edition(divisor)));
            SQLAzureFederation = new VersionConditions(version, divisor => restriction(divisor) && edition(divisor) == ServerEngineEditions.SQLAzureFederation);
        }

        /// <summary>The condition the whole tree is within.</summary>
        public Condition<TDvsr> Restriction { get; }

        public IVersionConditions<TDvsr> All { get; }
        public IVersionConditions<TDvsr> ExceptAzure { get; }
        public IVersionConditions<TDvsr> SQLAzure { get; }
        public IVersionConditions<TDvsr> SQLAzureFederation { get; }

        /// <summary>
        /// Both Azure editions count as Azure, which is why ExceptAzure leaves out federation
        /// servers as well.
        /// </summary>
        private static bool IsAzure(ServerEngineEditions edition)
        {
            return edition == ServerEngineEditions.SQLAzure || edition == ServerEngineEditions.SQLAzureFederation;
        }

        private sealed class VersionConditions : IVersionConditions<TDvsr>
        {
            public VersionConditions(Func<TDvsr, Version> version, Func<TDvsr, bool> edition)
            {
                // create(from, to) tests from <= major < to, a half-open range. The edition
                // predicate runs first, so the version selector is only called for divisors whose
                // edition matches. For version 10.50 (major 10), More8, More9, More10, Only8To10
                // and Only9To10 are true; More11, Only8, Only9 and Only8To9 are false.
                Func<int, int, Condition<TDvsr>> create = (from, to) => new Condition<TDvsr>(divisor =>
                {
                    if (!edition(divisor))
                        return false;
                    // Only the major part counts, so 10.0 and 10.50 fall into the same ranges.
                    int major = version(divisor).Major;
                    return major >= from && major < to;
                });
                // int.MaxValue as the exclusive upper bound is what leaves the More conditions
                // open-ended.
                More8 = create(8, int.MaxValue);
                More9 = create(9, int.MaxValue);
                More10 = create(10, int.MaxValue);
                More11 = create(11, int.MaxValue);
                Only8 = create(8, 9);
                Only9 = create(9, 10);
                // Only8To9 is create(8, 10), not create(8, 9), because the upper bound is
                // exclusive.
                Only8To9 = create(8, 10);
                Only8To10 = create(8, 11);
                Only9To10 = create(9, 11);
            }

            public Condition<TDvsr> More8 { get; }
            public Condition<TDvsr> More9 { get; }
            public Condition<TDvsr> More10 { get; }
            public Condition<TDvsr> More11 { get; }
            public Condition<TDvsr> Only8 { get; }
            public Condition<TDvsr> Only9 { get; }
            public Condition<TDvsr> Only8To9 { get; }
            public Condition<TDvsr> Only8To10 { get; }
            public Condition<TDvsr> Only9To10 { get; }
        }
    }

    /// <summary>
    /// Holds one tree per load-type slot without combining them; ForAnyLoadType puts the same tree
    /// in all three slots.
    /// </summary>
    internal sealed class LoadDivisorConditions<TDvsr> : ILoadDivisorConditions<TDvsr>
    {
        public LoadDivisorConditions(IDivisorConditions<TDvsr> all, IDivisorConditions<TDvsr> fullLoad, IDivisorConditions<TDvsr> granularLoad)
        {
            All = all;
            FullLoad = fullLoad;
            GranularLoad = granularLoad;
        }

        public IDivisorConditions<TDvsr> All { get; }
        public IDivisorConditions<TDvsr> FullLoad { get; }
        public IDivisorConditions<TDvsr> GranularLoad { get; }
    }

    /// <summary>The divisors of the model: server version and engine edition.</summary>
    public static class Divisors
    {
        /// <summary>
        /// Model divisors carry no load type, so the restriction always passes. The tree tests only
        /// the version (First) and the edition (Second).
        /// </summary>
        public static readonly IDivisorConditions<ModelConditions> Conditions =
            new DivisorConditions<ModelConditions>(divisor => divisor.First.Value, divisor => divisor.Second.Value, divisor => true);
    }

    /// <summary>The divisors of a snapshot load: server version, engine edition and load type.</summary>
    public static class LoadDivisors
    {
        /// <summary>
        /// Builds three trees over the same divisor shape. They differ only in the restriction on
        /// the load type in Second.Second; All accepts any load type.
        /// </summary>
        public static readonly ILoadDivisorConditions<LoadConditions> Conditions = new LoadDivisorConditions<LoadConditions>(
            Create(divisor => true),
            Create(divisor => divisor.Second.Second.Value == SnapshotLoadTypes.FullLoad),
            Create(divisor => divisor.Second.Second.Value == SnapshotLoadTypes.GranularLoad));

        private static IDivisorConditions<LoadConditions> Create(Func<LoadConditions, bool> restriction)
        {
            // A load divisor nests the edition one level deeper than a model divisor: the edition
            // is Second.First and the load type is Second.Second.
            return new DivisorConditions<LoadConditions>(divisor => divisor.First.Value, divisor => divisor.Second.First.Value, restriction);
        }

        /// <summary>The conditions of a divisor without a load type, as load conditions whatever the load type.</summary>
        public static ILoadDivisorConditions<TDvsr> ForAnyLoadType<TDvsr>(IDivisorConditions<TDvsr> conditions)
        {
            // Whichever of All, FullLoad or GranularLoad a caller picks, it gets conditions that
            // ignore the load type. This is how ModelDeclarations hands model conditions to code
            // that expects load conditions.
            return new LoadDivisorConditions<TDvsr>(conditions, conditions, conditions);
        }

        /// <summary>The model divisor of a load divisor.</summary>
        public static ModelConditions GetDivisor(LoadConditions loadDivisor)
        {
            // Keeps the version part and the edition part as they are and drops the load type. Two
            // load divisors that differ only in load type therefore give model divisors with equal
            // parts.
            return new ModelConditions(loadDivisor.First, loadDivisor.Second.First);
        }

        /// <summary>A load divisor for each set of declarations that can differ: each version an on-premise edition and, from 11 on, Azure.</summary>
        public static class NormalizedValues
        {
            /// <summary>
            /// Built once, when the class is first used, and materialized with ToList so the
            /// iterator runs a single time.
            /// </summary>
            public static readonly IReadOnlyList<LoadConditions> List = Create().ToList();

            private static IEnumerable<LoadConditions> Create()
            {
                // Enterprise is the on-premise edition listed, from version 8 on. Both Azure
                // editions start at 11, the highest version the loop reaches.
                var editions = new[]
                {
                    new { Edition = ServerEngineEditions.Enterprise, From = 8 },
                    new { Edition = ServerEngineEditions.SQLAzure, From = 11 },
                    new { Edition = ServerEngineEditions.SQLAzureFederation, From = 11 }
                };
                // Versions run from each edition's From up to 11, with one divisor per
                // SnapshotLoadTypes value. Enterprise gets versions 8, 9, 10 and 11, and each
                // Azure edition gets only 11, so the list holds 6 times the number of load-type
                // values. Version 11.0 stands for 11 and later, since the More conditions are open
                // and no Only range goes past 10.
                foreach (var edition in editions)
                    for (int version = edition.From; version <= 11; version++)
                        foreach (SnapshotLoadTypes loadType in Enum.GetValues(typeof(SnapshotLoadTypes)))
                            yield return new LoadConditions(new IntervalDivisor<Version>(new Version(version, 0)),
                                new TwoPartDivisor<ArrayDivisor<ServerEngineEditions>, ArrayDivisor<SnapshotLoadTypes>>(
                                    new ArrayDivisor<ServerEngineEditions>(edition.Edition), new ArrayDivisor<SnapshotLoadTypes>(loadType)));
            }
        }
    }

    /// <summary>The divisors of the dependency pass: server version, engine edition and what the pass leaves out.</summary>
    public static class DependDivisors
    {
        /// <summary>
        /// One shared instance, created with the DependDivisors type, holds the dependency-pass
        /// trees.
        /// </summary>
        public static readonly DependDivisorConditions Conditions = new DependDivisorConditions();

        public sealed class DependDivisorConditions
        {
            /// <summary>
            /// Builds five trees over the dependency divisor shape. Every tree except All passes
            /// only one DependLoadTypes value, read from Second.Second.
            /// </summary>
            internal DependDivisorConditions()
            {
                All = Create(divisor => true);
                NoLimitation = Create(divisor => divisor.Second.Second.Value == DependLoadTypes.NoLimitation);
                WithoutParseBodies = Create(divisor => divisor.Second.Second.Value == DependLoadTypes.WithoutParseBodies);
                WithoutSystem = Create(divisor => divisor.Second.Second.Value == DependLoadTypes.WithoutSystem);
                WithoutSystemAndParseBodies = Create(divisor => divisor.Second.Second.Value == DependLoadTypes.WithoutSystemAndParseBodies);
            }

            public IDivisorConditions<DependConditions> All { get; }
            public IDivisorConditions<DependConditions> NoLimitation { get; }
            public IDivisorConditions<DependConditions> WithoutParseBodies { get; }
            public IDivisorConditions<DependConditions> WithoutSystem { get; }
            public IDivisorConditions<DependConditions> WithoutSystemAndParseBodies { get; }

            private static IDivisorConditions<DependConditions> Create(Func<DependConditions, bool> restriction)
            {
                // Uses the same part layout as a load divisor: version in First, edition in
                // Second.First.
                return new DivisorConditions<DependConditions>(divisor => divisor.First.Value, divisor => divisor.Second.First.Value, restriction);
            }
        }

        public static DependConditions GetDivisor(ModelConditions serverDivisor, DependLoadTypes dependLoadType)
        {
            // Copies the model divisor's version and edition parts and adds the dependency load
            // type as the third part. That is the shape the DependDivisorConditions trees read.
            return new DependConditions(serverDivisor.First,
                new TwoPartDivisor<ArrayDivisor<ServerEngineEditions>, ArrayDivisor<DependLoadTypes>>(serverDivisor.Second, new ArrayDivisor<DependLoadTypes>(dependLoadType)));
        }

        /// <summary>The condition within the restriction of a depend condition tree (such as one depend load type).</summary>
        public static Condition<TDvsr> ConvertCondition<TDvsr>(Condition<TDvsr> condition, IDivisorConditions<DependConditions> conditions)
        {
            // The cast requires the conditions to be a DivisorConditions<DependConditions>, as
            // every tree of DependDivisorConditions is. Any other IDivisorConditions
            // implementation throws InvalidCastException here.
            var restriction = ((DivisorConditions<DependConditions>)conditions).Restriction;
            // True only when the condition holds and the divisor, cast through object, passes the
            // restriction; TDvsr must be DependConditions at run time or the cast throws. Because
            // of &&, the restriction is tested only after the condition holds. For example, with
            // WithoutSystem, a divisor whose load type is NoLimitation gives false even where the
            // condition is true.
            return new Condition<TDvsr>(divisor => condition.IsTrue(divisor) && restriction.IsTrue((DependConditions)(object)divisor));
        }
    }
}
