using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using Quest.Schema.Common.Interfaces;
using Quest.Schema.Common.Interfaces.Model;
using Quest.Schema.Common.Interfaces.Options;
using Quest.Schema.Common.Interfaces.Scripts;
using Quest.Schema.Common.Interfaces.Snapshot;
using Quest.Schema.Common.Interfaces.Tree;
using Quest.Schema.Common.Model;
using Quest.Schema.Common.ModelLoad.Declarations.ScriptLoaders;
using Quest.Schema.Common.ModelLoad.Dependencies;
using Quest.Shared;

namespace Quest.Schema.Common.ModelLoad
{
    /// <summary>The model load service of a platform: builds a model from snapshots.</summary>
    public abstract class ModelLoadService
    {
        public abstract ISingleModel Create(ICallBack callback, FriendlyName friendlyName, SchemaSnapshot[] snapshots, ISingleModel model, OptionsStorage options);
    }

    /// <summary>Work a platform registers to be done before its first load (such as generating its declaration sets).</summary>
    public sealed class PreInitializationService
    {
        private readonly List<Action<object>> m_initializers = new List<Action<object>>();

        public void Register(params Action<object>[] initializers)
        {
            lock (m_initializers)
                m_initializers.AddRange(initializers);
        }

        /// <summary>Runs the registered work.</summary>
        public void Run(object divisor)
        {
            List<Action<object>> initializers;
            lock (m_initializers)
                initializers = m_initializers.ToList();
            foreach (var initializer in initializers)
                initializer(divisor);
        }
    }

    /// <summary>The base of a platform's script loader declarations (the platform's part is generated).</summary>
    public class ScriptLoaderDeclarations<TLoadDivisor, TDivisor, THolderContext, TFieldIndexes, TContext>
        where TContext : LoadContext<TDivisor, THolderContext>
    {
    }

    /// <summary>The platform's hooks of a load: divisors, contexts, the main objects, the scripts and what comes before and after them.</summary>
    public abstract class LoaderContext<TLoadDivisor, TDependDivisor, TDivisor, THolderContext, TFieldIndexes, TContext>
        where TContext : LoadContext<TDivisor, THolderContext>
    {
        /// <summary>The load divisor a snapshot is loaded with (server version, engine edition, load type).</summary>
        public abstract TLoadDivisor GetLoadDivisor(SchemaSnapshot snapshot);

        /// <summary>The script loaders of the divisor, in load order.</summary>
        public abstract ScriptLoaderSet<TLoadDivisor, TDivisor, THolderContext, TFieldIndexes, TContext> GetSet(TLoadDivisor divisor);

        /// <summary>A new model and the context of its load.</summary>
        public abstract TContext GenerateLoadContext(TLoadDivisor loadDivisor, FriendlyName friendlyName, OptionsStorage options);

        /// <summary>Adds the items the snapshot header gives (server, database).</summary>
        public abstract void LoadMainObjects(TLoadDivisor loadDivisor, SchemaSnapshot snapshot, TContext context);

        public virtual void BeforeLoad(TLoadDivisor loadDivisor, TContext context)
        {
        }

        public virtual void AfterLoad(TLoadDivisor loadDivisor, TContext context)
        {
        }

        /// <summary>The scripts the options leave out.</summary>
        public virtual List<ScriptInfo> GetIgnoredScripts(TContext context)
        {
            return new List<ScriptInfo>();
        }

        /// <summary>Undoes what refers to a broken object before it is dropped.</summary>
        public virtual void PreProcessBrokenObject(ITreeItem<string> brokenObject, TContext context)
        {
        }

        /// <summary>True for the script loaders to break at when a debugger is attached.</summary>
        public virtual bool DebugStop(ScriptLoader<TLoadDivisor, TDivisor, THolderContext, TFieldIndexes, TContext> loader)
        {
            return false;
        }
    }

    /// <summary>
    /// Runs a load: for each snapshot, the main objects, the extra objects before, each script not left out, the actions
    /// deferred until the scripts are loaded, the broken objects, the extra objects after; then the dependency pass.
    /// </summary>
    public abstract class ModelLoadManager<TLoadDivisor, TDependDivisor, TDivisor, THolderContext, TFieldIndexes, TContext, TDependContext>
        where TContext : LoadContext<TDivisor, THolderContext>
        where TDependContext : DependLoadContext<THolderContext, TDependContext>
    {
        public abstract LoaderContext<TLoadDivisor, TDependDivisor, TDivisor, THolderContext, TFieldIndexes, TContext> LoaderContext { get; }

        public abstract ProviderPlatforms Platform { get; }

        public abstract TDependContext GetDependContext(SingleModel<TDivisor, TDependDivisor, THolderContext> model);

        /// <summary>
        /// Loads the snapshots into a new model (the first snapshot's divisor makes it) and returns it; null when the host
        /// aborts the load. A model the host hands in is not loaded into: the load always makes its own.
        /// </summary>
        public ISingleModel CreateInstance(ICallBack callback, FriendlyName friendlyName, SchemaSnapshot[] snapshots,
            SingleModel<TDivisor, TDependDivisor, THolderContext> model, OptionsStorage options)
        {
            TContext context = null;
            foreach (var snapshot in snapshots)
            {
                var loadDivisor = LoaderContext.GetLoadDivisor(snapshot);
                if (context == null)
                    context = LoaderContext.GenerateLoadContext(loadDivisor, friendlyName, options);
                Load(callback, loadDivisor, snapshot, context);
                if (callback.IsAborted)
                    return null;
            }
            if (context == null)
                return null;
            var result = (SingleModel<TDivisor, TDependDivisor, THolderContext>)context.Model;
            GetDependContext(result).Load(callback);
            return callback.IsAborted ? null : result;
        }

        private void Load(ICallBack callback, TLoadDivisor loadDivisor, SchemaSnapshot snapshot, TContext context)
        {
            LoaderContext.LoadMainObjects(loadDivisor, snapshot, context);
            LoaderContext.BeforeLoad(loadDivisor, context);
            var ignored = LoaderContext.GetIgnoredScripts(context);
            foreach (var loader in LoaderContext.GetSet(loadDivisor))
            {
                if (callback.IsAborted)
                    return;
                if (ignored.Contains(loader.Index))
                    continue;
                if (LoaderContext.DebugStop(loader) && Debugger.IsAttached)
                    Debugger.Break();
                loader.Load(callback, snapshot, context);
            }
            context.RunAfterScriptLoad();
            foreach (var broken in context.TakeBrokenObjects())
            {
                LoaderContext.PreProcessBrokenObject(broken, context);
                context.Model.DropByLink(broken.Content.LinkId);
            }
            LoaderContext.AfterLoad(loadDivisor, context);
        }
    }
}
