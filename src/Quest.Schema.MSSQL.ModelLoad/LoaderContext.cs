/*
 * Drives the SQL Server side of model loading. It turns a snapshot's divisor into a script loader
 * set and a load context, and seeds the model with the server and database read from the snapshot
 * header. It runs extra-object fillers before and after the scripts load. After loading it can
 * check foreign keys against their referenced columns and drop the ones that fail, and it lists
 * scripts to skip based on load options. Comparers chosen from the collations decide whether names
 * under the server and the database match case-sensitively.
 */
using System;
using System.Collections.Generic;

using Quest.Schema.MSSQL;
using Quest.Schema.MSSQL.Interfaces;
using Quest.Schema.Common.Interfaces;
using Quest.Schema.Common.Interfaces.Model;
using Quest.Schema.Common.Interfaces.Tree;
using Quest.Schema.Common.Interfaces.Tree.Search;
using Quest.Schema.Common.Interfaces.Scripts;
using Quest.Schema.Common.Interfaces.Snapshot;
using Quest.Schema.Common.Interfaces.Options;
using Quest.Schema.Common.Interfaces.Messaging;
using Quest.Schema.Common.Interfaces.ObjectProperties;
using Quest.Schema.Common.Interfaces.ObjectProperties.PropertyValues;
using Quest.Schema.MSSQL.Interfaces.Dependencies;
using Quest.Schema.Common.Interfaces.Snapshot.Data;
using Quest.Schema.Common.ModelLoad;
using Quest.Schema.Common.ModelLoad.Declarations.ParentSearchers;
using Quest.Schema.Common.ModelLoad.Declarations.ScriptLoaders;
using Quest.Schema.Common.Model;
using Quest.Schema.MSSQL.Interfaces.Messages;
using Quest.Schema.MSSQL.Interfaces.Divisors;

using Quest.Schema.MSSQL.Declarations.Model;
using Quest.Schema.MSSQL.Snapshot;
using Quest.Schema.MSSQL.ModelLoad.LoadModel.Declarations.ExtraObjects;
using static Quest.Schema.MSSQL.ModelLoad.LoadModel.Declarations.SetGenerators;

using Quest.Shared.MSSQL.Helper;

using DatabaseContainment = Quest.Schema.MSSQL.Interfaces.Enums.DatabaseContainment;
using Header = Quest.Schema.MSSQL.Interfaces.Options.Snapshot.Header;
using LoadOptions = Quest.Schema.MSSQL.Interfaces.Options.Model.Load;
using CommonLoadOptions = Quest.Schema.Common.Interfaces.CommonOptions.Model.Load;
using LoadScriptsAliases = Quest.Schema.MSSQL.Snapshot.Declarations.LoadScripts.Infos;

namespace Quest.Schema.MSSQL.ModelLoad
{
    /// <summary>
    /// Only one instance exists, exposed through Instance, since the constructor is private.
    /// </summary>
    internal sealed class LoaderContext : LoaderContext<
        TwoPartDivisor<IntervalDivisor<Version>, TwoPartDivisor<ArrayDivisor<ServerEngineEditions>,
        ArrayDivisor<SnapshotLoadTypes>>>,
        TwoPartDivisor<IntervalDivisor<Version>, TwoPartDivisor<ArrayDivisor<ServerEngineEditions>,
        ArrayDivisor<DependLoadTypes>>>,
        TwoPartDivisor<IntervalDivisor<Version>, ArrayDivisor<ServerEngineEditions>>, PropertyHolderContext, FieldIndexes,
        LoadModel.LoadContext>
    {
        /// <summary>
        /// Picks invariant-culture comparison, case-sensitive when caseSensetivity is true; with
        /// false, "Orders" and "ORDERS" compare as equal.
        /// </summary>
        public static StringComparer GetComparer(bool caseSensetivity)
        {
            return caseSensetivity ? StringComparer.InvariantCulture : StringComparer.InvariantCultureIgnoreCase;
        }

        private LoaderContext()
        { }

        public override TwoPartDivisor<IntervalDivisor<Version>, TwoPartDivisor<ArrayDivisor<ServerEngineEditions>, ArrayDivisor<SnapshotLoadTypes>>>
            GetLoadDivisor(SchemaSnapshot snapshot)
        {
            return snapshot.GetLoadDivisor();
        }

        public override ScriptLoaderSet<TwoPartDivisor<IntervalDivisor<Version>, TwoPartDivisor<ArrayDivisor<ServerEngineEditions>,
            ArrayDivisor<SnapshotLoadTypes>>>,
            TwoPartDivisor<IntervalDivisor<Version>, ArrayDivisor<ServerEngineEditions>>, PropertyHolderContext, FieldIndexes,
            LoadModel.LoadContext>
            GetSet(TwoPartDivisor<IntervalDivisor<Version>,
            TwoPartDivisor<ArrayDivisor<ServerEngineEditions>, ArrayDivisor<SnapshotLoadTypes>>> divisor)
        {
            return ScriptLoaderGenerator.Value.GetSet(divisor);
        }

        public override LoadModel.LoadContext GenerateLoadContext(TwoPartDivisor<IntervalDivisor<Version>,
            TwoPartDivisor<ArrayDivisor<ServerEngineEditions>, ArrayDivisor<SnapshotLoadTypes>>> loadDivisor, FriendlyName friendlyName,
            OptionsStorage options)
        {
            // The load divisor carries version, editions and snapshot load types;
            // LoadDivisors.GetDivisor reduces it to the version-and-editions server divisor, which
            // then feeds the property holder context and the dependency divisor.
            var serverDivisor = LoadDivisors.GetDivisor(loadDivisor);
            // The dependency divisor combines the server divisor with the LoadDependType option,
            // and StoreInMemory is passed to the model; the same options object is also kept on
            // the load context for later lookups such as those in AfterLoad and GetIgnoredScripts.
            return new LoadModel.LoadContext(new SingleModel<TwoPartDivisor<IntervalDivisor<Version>, ArrayDivisor<ServerEngineEditions>>,
                TwoPartDivisor<IntervalDivisor<Version>, TwoPartDivisor<ArrayDivisor<ServerEngineEditions>, ArrayDivisor<DependLoadTypes>>>,
                PropertyHolderContext>(serverDivisor, DependDivisors.GetDivisor(serverDivisor, options.Get<DependLoadTypes>(LoadOptions.LoadDependType)),
                friendlyName, SingleModelContext.Instance, new PropertyHolderContext(serverDivisor), options.Get<bool>(CommonLoadOptions.StoreInMemory)), options);
        }

        public override void LoadMainObjects(TwoPartDivisor<IntervalDivisor<Version>,
            TwoPartDivisor<ArrayDivisor<ServerEngineEditions>, ArrayDivisor<SnapshotLoadTypes>>> loadDivisor,
            SchemaSnapshot snapshot, LoadModel.LoadContext context)
        {
            // The server collation decides case sensitivity for the server's names, while the
            // database gets its own comparer from the database collation, so the two can differ.
            var serverComparer = GetComparer(SQLServerHelper.CheckCollationForCaseSensetive(snapshot.Metadata.Get<string>(Header.ServerCollation)));

            var server = context.Model.Add(1, ObjType.Infos.Server.Index, snapshot.Metadata.Get<string>(Header.Server),
                serverComparer);
            // Each top object is marked current for its level right after it is added.
            server.SetCurrentForLevel();

            var databaseComparer = GetComparer(SQLServerHelper.CheckCollationForCaseSensetive(snapshot.Metadata.Get<string>(Header.DatabaseCollation)));
            int typeIndex = ObjType.Infos.Database.Index;
            // The containment setting chooses which bits are OR'd into the database type index; a
            // value outside the three cases leaves the plain database index.
            switch (snapshot.Metadata.Get<DatabaseContainment>(Header.DatabaseContainment))
            {
                case DatabaseContainment.None:
                    typeIndex |= 3;
                    break;

                case DatabaseContainment.Partial:
                    typeIndex |= 5;
                    break;

                case DatabaseContainment.Full:
                    typeIndex |= 6;
                    break;
            }

            var database = context.Model.Add(2, typeIndex,
                snapshot.Metadata.Get<string>(Header.Database), databaseComparer);
            database.SetCurrentForLevel();
        }

        public override void BeforeLoad(TwoPartDivisor<IntervalDivisor<Version>, TwoPartDivisor<ArrayDivisor<ServerEngineEditions>,
            ArrayDivisor<SnapshotLoadTypes>>> loadDivisor, LoadModel.LoadContext context)
        {
            ExtraObjectsFiller.Before.Load(loadDivisor, context);
        }

        public override void AfterLoad(TwoPartDivisor<IntervalDivisor<Version>, TwoPartDivisor<ArrayDivisor<ServerEngineEditions>,
            ArrayDivisor<SnapshotLoadTypes>>> loadDivisor, LoadModel.LoadContext context)
        {
            // The after-load filler runs first, so any changes it makes to the model are in place
            // before the foreign key check.
            ExtraObjectsFiller.After.Load(loadDivisor, context);

            // Link ids of failing keys are only collected here and dropped after the loop, so the
            // model is not changed while GetAllItems is being walked.
            var removeModels = new List<int>();
            if (context.Options.Get<bool>(LoadOptions.CheckForeignKeysColumns))
            {
                // Walks each foreign key found under a table under an owner.
                foreach (var tree in context.Model.GetAllItems(3, new ItemsIndex(ObjTreeGroups.Owners,
                    ObjType.Infos.Owner.Index), new ItemsIndex(ObjTreeGroups.Objects, ObjType.Infos.Table.Index),
                    new ItemsIndex(ObjTreeGroups.Constraints, ObjType.Infos.ForeignKey.Index)))
                {
                    var obj = context.Model.GetObject(tree);

                    // A key whose referenced table cannot be found is skipped and kept, with no
                    // message.
                    var reftree = context.Model.GetObject(obj.Properties.GetProperty(ObjProperty.Infos.RefTable).Value);
                    if (reftree == null)
                    {
                        continue;
                    }

                    bool fail = false;

                    var columns = obj.Properties.GetProperty(ObjProperty.Infos.Columns).Value;
                    var refcolumns = obj.Properties.GetProperty(ObjProperty.Infos.RefColumns).Value;
                    // Keys with differing column counts fail at once; otherwise columns are
                    // compared pairwise by position and the first mismatch stops the loop.
                    if (columns.Count != refcolumns.Count)
                    {
                        fail = true;
                    }
                    else
                    {
                        // проверка типов
                        for (int i = 0; i < columns.Count; i++)
                        {
                            var ctree = columns[i];
                            // A column that cannot be found on either side also fails the key.
                            var col = context.Model.GetTreeItem(ctree);
                            if (col == null)
                            {
                                fail = true;
                                break;
                            }

                            var rtree = refcolumns[i];
                            var refcol = context.Model.GetObject(rtree);
                            if (refcol == null)
                            {
                                fail = true;
                                break;
                            }

                            var column = context.Model.GetObject(col);
                            // A pair matches only if native type, length, precision, scale and
                            // collation all agree under Equals below; for example, two columns
                            // whose Length values are 50 and 100 fail.
                            if (!Equals(column, refcol, ObjProperty.Infos.NativeType) || !Equals(column, refcol, ObjProperty.Infos.Length)
                                || !Equals(column, refcol, ObjProperty.Infos.Precision) || !Equals(column, refcol, ObjProperty.Infos.Scale)
                                || !Equals(column, refcol, ObjProperty.Infos.Collation))
                            {
                                fail = true;
                                break;
                            }
                        }
                    }

                    if (fail)
                    {
                        // The failing key's link id is queued for removal and a load message
                        // naming the key by its search levels is added to the model.
                        removeModels.Add(tree.Content.LinkId);
                        var message = new Message(SourcesLoader.CheckFKFailedKeyRemoved);
                        message.Add(CommonMsgArguments.Obj, tree.GetSearchLevels());
                        context.Model.AddLoadMessage(message);
                    }
                }
            }

            foreach (var modelId in removeModels)
            {
                // Each failing key is removed from the model by its link id.
                context.Model.DropByLink(modelId);
            }
        }

        public override List<ScriptInfo> GetIgnoredScripts(LoadModel.LoadContext context)
        {
            // Each enabled option adds the scripts to skip, so with no option set the list is
            // empty; ignoring statistics skips both the statistics and the statistic-column
            // scripts.
            var scripts = new List<ScriptInfo>();
            if (context.Options.Get<bool>(LoadOptions.IgnoreExtendedProperties))
            {
                scripts.Add(LoadScriptsAliases.ExtendedProperties);
            }

            if (context.Options.Get<bool>(LoadOptions.IgnorePermissions))
            {
                scripts.Add(LoadScriptsAliases.Permissions);
            }

            if (context.Options.Get<bool>(LoadOptions.IgnorePartitions))
            {
                scripts.Add(LoadScriptsAliases.Partitions);
            }

            if (context.Options.Get<bool>(LoadOptions.IgnoreStatistics))
            {
                scripts.Add(LoadScriptsAliases.Statistics);
                scripts.Add(LoadScriptsAliases.StatisticColumns);
            }
            return scripts;
        }

        public override void PreProcessBrokenObject(ITreeItem<string> brokenObject, LoadModel.LoadContext context)
        {
            // The mask test matches any type index that contains all DefaultDRI bits, not only an
            // exact match.
            if ((brokenObject.TypeIndex & ObjType.Infos.DefaultDRI.Index) == ObjType.Infos.DefaultDRI.Index)
            {
                var defaultDri = context.Model.GetObject(brokenObject);
                // For a broken DRI default, the Default property is removed from the column it
                // references and that column's properties are then saved.
                var tree = defaultDri.Properties.GetProperty(ObjProperty.Infos.ReferencedColumn).Value;
                var column = context.Model.GetObject(tree);
                column.Properties.RemoveProperty(ObjProperty.Infos.Default);
                column.SaveProperties();
            }
        }

        public override bool DebugStop(ScriptLoader<TwoPartDivisor<IntervalDivisor<Version>,
            TwoPartDivisor<ArrayDivisor<ServerEngineEditions>, ArrayDivisor<SnapshotLoadTypes>>>,
            TwoPartDivisor<IntervalDivisor<Version>, ArrayDivisor<ServerEngineEditions>>, PropertyHolderContext, FieldIndexes,
            LoadModel.LoadContext> loader)
        {
            // Only the loader named DRIDefaults makes this return true.
            return loader.Index.Name == "DRIDefaults";
        }

        /// <summary>
        /// A property counts as equal when both objects lack it, unequal when only one has it, and
        /// otherwise the two values are compared with object.Equals, so two null values also count
        /// as equal; for example, Scale missing on both columns passes.
        /// </summary>
        private static bool Equals<T>(ILoadModelObject one, ILoadModelObject other, PropertyInfo<T> property)
        {
            IPropertyValue<T> oneValue;
            bool oneFound = one.Properties.TryGetProperty(property, out oneValue);

            IPropertyValue<T> otherValue;
            bool otherFound = other.Properties.TryGetProperty(property, out otherValue);

            if (!oneFound && !otherFound)
            {
                return true;
            }

            if (!oneFound || !otherFound)
            {
                return false;
            }

            return object.Equals(oneValue.Value, otherValue.Value);
        }

        public static readonly LoaderContext Instance = new LoaderContext();
    }
}
