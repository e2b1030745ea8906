/*
 * Builds, per load divisor, the ordered list of scripts to load, each paired with an initialized
 * object loader. Scripts and loader declarations are registered under conditions. GetSet selects
 * the scripts and declarations whose conditions hold for the divisor and checks that every
 * selected script has exactly one loader. It then initializes each loader against the divisor's
 * property set from the PropertyLoaderTypeSetGenerator, and caches the result. Loading a snapshot
 * means enumerating the set and calling Load on each ScriptLoader in order.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Quest.Schema.Common.Interfaces.Declarations;
using Quest.Schema.Common.Interfaces.Scripts;
using Quest.Schema.Common.Interfaces.Snapshot;
using Quest.Schema.Common.Interfaces.Snapshot.Data;
using Quest.Schema.Common.Interfaces.Types;
using Quest.Schema.Common.ModelLoad.Declarations.IdLoaders;
using Quest.Schema.Common.ModelLoad.Declarations.NameLoaders;
using Quest.Schema.Common.ModelLoad.Declarations.ObjectLoaders;
using Quest.Schema.Common.ModelLoad.Declarations.PropertyLoaders;
using Quest.Schema.Common.ModelLoad.Load.Declarations.ParentSearchers;
using Quest.Shared.Processing;

namespace Quest.Schema.Common.ModelLoad.Declarations.ScriptLoaders
{
    /// <summary>What a script loader set is generated with: the property loaders of the divisor.</summary>
    public sealed class ScriptLoaderContext<TLoadDivisor, TDivisor, THolderContext, TFieldIndexes, TContext>
        where TContext : LoadContext<TDivisor, THolderContext>
    {
        public ScriptLoaderContext(PropertyLoaderTypeSetGenerator<TLoadDivisor, TDivisor, THolderContext, TFieldIndexes, TContext> propertyGenerator)
        {
            PropertyGenerator = propertyGenerator;
        }

        public PropertyLoaderTypeSetGenerator<TLoadDivisor, TDivisor, THolderContext, TFieldIndexes, TContext> PropertyGenerator { get; }
    }

    /// <summary>A script with the object loader that loads its rows.</summary>
    public sealed class ScriptLoader<TLoadDivisor, TDivisor, THolderContext, TFieldIndexes, TContext>
        where TContext : LoadContext<TDivisor, THolderContext>
    {
        internal ScriptLoader(ScriptInfo index, ObjectLoader<TLoadDivisor, TDivisor, THolderContext, TFieldIndexes, TContext> objectLoader)
        {
            Index = index;
            ObjectLoader = objectLoader;
        }

        public ScriptInfo Index { get; }

        public ObjectLoader<TLoadDivisor, TDivisor, THolderContext, TFieldIndexes, TContext> ObjectLoader { get; }

        /// <summary>Loads the script's rows of the snapshot.</summary>
        public void Load(ICanceling cancel, SchemaSnapshot snapshot, TContext context)
        {
            // Rows are looked up in the snapshot by the script's name and wrapped in a fresh
            // DataReader for each call.
            ObjectLoader.LoadObjects(cancel, new DataReader<TFieldIndexes>(snapshot.GetRows(Index.Name)), context);
        }
    }

    /// <summary>The script loaders of one divisor, in load order.</summary>
    public sealed class ScriptLoaderSet<TLoadDivisor, TDivisor, THolderContext, TFieldIndexes, TContext> : IEnumerable<ScriptLoader<TLoadDivisor, TDivisor, THolderContext, TFieldIndexes, TContext>>
        where TContext : LoadContext<TDivisor, THolderContext>
    {
        private readonly List<ScriptLoader<TLoadDivisor, TDivisor, THolderContext, TFieldIndexes, TContext>> m_loaders;

        internal ScriptLoaderSet(IEnumerable<ScriptLoader<TLoadDivisor, TDivisor, THolderContext, TFieldIndexes, TContext>> loaders)
        {
            // Copied into a list, so the set's order and content are fixed when it is built.
            m_loaders = loaders.ToList();
        }

        public IEnumerator<ScriptLoader<TLoadDivisor, TDivisor, THolderContext, TFieldIndexes, TContext>> GetEnumerator()
        {
            return m_loaders.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }

    /// <summary>
    /// Generates the script loaders of a load divisor from the declarations: the scripts, in order, each under a condition,
    /// and for each script, under conditions, its object loader, main type, id and name loaders, parent searcher and extra bits.
    /// </summary>
    public sealed class ScriptLoaderSetGenerator<TLoadDivisor, TDivisor, THolderContext, TFieldIndexes, TContext>
        where TContext : LoadContext<TDivisor, THolderContext>
    {
        private readonly ScriptLoaderContext<TLoadDivisor, TDivisor, THolderContext, TFieldIndexes, TContext> m_context;
        /// <summary>
        /// Kept in a list, not a dictionary, because the insertion order is the load order.
        /// </summary>
        private readonly List<KeyValuePair<Condition<TLoadDivisor>, ScriptInfo>> m_scripts = new List<KeyValuePair<Condition<TLoadDivisor>, ScriptInfo>>();
        /// <summary>
        /// Loader declarations, matched to scripts in Generate; a script may have several, each
        /// under a different condition.
        /// </summary>
        private readonly List<LoaderDeclaration> m_loaders = new List<LoaderDeclaration>();
        /// <summary>
        /// Generated sets per divisor, built once under the lock in GetSet.
        /// </summary>
        private readonly Dictionary<TLoadDivisor, ScriptLoaderSet<TLoadDivisor, TDivisor, THolderContext, TFieldIndexes, TContext>> m_sets =
            new Dictionary<TLoadDivisor, ScriptLoaderSet<TLoadDivisor, TDivisor, THolderContext, TFieldIndexes, TContext>>();

        public ScriptLoaderSetGenerator(ScriptLoaderContext<TLoadDivisor, TDivisor, THolderContext, TFieldIndexes, TContext> context)
        {
            m_context = context;
        }

        /// <summary>Adds a script; scripts load in the order they are added.</summary>
        public void AddScript(Condition<TLoadDivisor> condition, ScriptInfo script)
        {
            m_scripts.Add(new KeyValuePair<Condition<TLoadDivisor>, ScriptInfo>(condition, script));
        }

        /// <summary>Declares how a script loads for the divisors of the condition.</summary>
        public void AddLoader(Condition<TLoadDivisor> condition, ScriptInfo script, Func<ObjectLoader<TLoadDivisor, TDivisor, THolderContext, TFieldIndexes, TContext>> objectLoader,
            TypeInfo objectType, ParentSearcher<TDivisor, THolderContext, TFieldIndexes, TContext> parentSearcher,
            NameLoader<TDivisor, THolderContext, TFieldIndexes, TContext> nameLoader = null, IdLoader<TDivisor, THolderContext, TFieldIndexes, TContext> idLoader = null,
            int extraExtension = 0)
        {
            // The object loader is stored as a factory, so each divisor's set gets its own loader
            // instance.
            m_loaders.Add(new LoaderDeclaration
            {
                Condition = condition, Script = script, ObjectLoader = objectLoader, ObjectType = objectType, ParentSearcher = parentSearcher,
                NameLoader = nameLoader, IdLoader = idLoader, ExtraExtension = extraExtension
            });
        }

        /// <summary>
        /// The loaders of the divisor's scripts (made once); fails when a script has no loader or several for the divisor,
        /// or a loader is declared for a script the divisor does not load.
        /// </summary>
        public ScriptLoaderSet<TLoadDivisor, TDivisor, THolderContext, TFieldIndexes, TContext> GetSet(TLoadDivisor divisor)
        {
            // Generation takes this lock and then, through the property generator's GetSet, that
            // generator's own lock. The two locks are always taken in this order.
            lock (m_sets)
            {
                ScriptLoaderSet<TLoadDivisor, TDivisor, THolderContext, TFieldIndexes, TContext> set;
                if (!m_sets.TryGetValue(divisor, out set))
                {
                    set = Generate(divisor);
                    m_sets.Add(divisor, set);
                }
                return set;
            }
        }

        private ScriptLoaderSet<TLoadDivisor, TDivisor, THolderContext, TFieldIndexes, TContext> Generate(TLoadDivisor divisor)
        {
            // The property set comes first; any declaration error it finds fails this generation
            // before scripts are looked at.
            var propertySet = m_context.PropertyGenerator.GetSet(divisor);
            // Only scripts whose condition holds are kept. A script added twice is kept once.
            var scripts = m_scripts.Where(pair => pair.Key.IsTrue(divisor)).Select(pair => pair.Value).Distinct().ToList();
            var loaders = m_loaders.Where(loader => loader.Condition.IsTrue(divisor)).ToList();
            // A selected loader whose script is not loaded for this divisor is an error, even if
            // that script has another valid loader setup.
            foreach (var loader in loaders.Where(loader => !scripts.Contains(loader.Script)))
                throw new InvalidOperationException(string.Format("A loader is declared for {0}, which {1} does not load", loader.Script, divisor));
            var result = new List<ScriptLoader<TLoadDivisor, TDivisor, THolderContext, TFieldIndexes, TContext>>();
            foreach (var script in scripts)
            {
                var declarations = loaders.Where(loader => loader.Script == script).ToList();
                // Exactly one loader must apply per script. For example, zero, or two declarations
                // whose conditions both hold for the divisor, throw.
                if (declarations.Count != 1)
                    throw new InvalidOperationException(string.Format("{0} has {1} loaders for {2}", script, declarations.Count, divisor));
                var declaration = declarations[0];
                // A new object loader for every script of every divisor, so loaders are never
                // shared between sets.
                var objectLoader = declaration.ObjectLoader();
                // The loader receives the same divisor's property set, and the optional id and
                // name loaders exactly as declared, which may be null.
                objectLoader.Initialize(script, declaration.ObjectType, propertySet, declaration.IdLoader, declaration.NameLoader, declaration.ParentSearcher, declaration.ExtraExtension);
                result.Add(new ScriptLoader<TLoadDivisor, TDivisor, THolderContext, TFieldIndexes, TContext>(script, objectLoader));
            }
            return new ScriptLoaderSet<TLoadDivisor, TDivisor, THolderContext, TFieldIndexes, TContext>(result);
        }

        /// <summary>
        /// A plain record of one AddLoader call, read only by Generate.
        /// </summary>
        private sealed class LoaderDeclaration
        {
            public Condition<TLoadDivisor> Condition;
            public ScriptInfo Script;
            public Func<ObjectLoader<TLoadDivisor, TDivisor, THolderContext, TFieldIndexes, TContext>> ObjectLoader;
            public TypeInfo ObjectType;
            public ParentSearcher<TDivisor, THolderContext, TFieldIndexes, TContext> ParentSearcher;
            public NameLoader<TDivisor, THolderContext, TFieldIndexes, TContext> NameLoader;
            public IdLoader<TDivisor, THolderContext, TFieldIndexes, TContext> IdLoader;
            public int ExtraExtension;
        }
    }
}
