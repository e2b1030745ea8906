/*
 * Resolves an object's owner parent by matching the row's parent field against Owner objects
 * through the granular by-fields base, constructed with 4. When the base finds no match it calls
 * HandleMissedGranularParent, which creates the owner in the model with CreateMissedOwner; that
 * method is public and static, so it can also be called without an instance.
 */
using System.Linq;
using Quest.Schema.Common.Interfaces;
using Quest.Schema.Common.Interfaces.Model;
using Quest.Schema.Common.Interfaces.Tree;
using Quest.Schema.Common.Interfaces.Tree.Search;
using Quest.Schema.Common.ModelLoad;
using Quest.Schema.Common.ModelLoad.Load.Declarations.ParentSearchers;
using Quest.Schema.Common.Snapshot.Structure;
using Quest.Schema.MSSQL.Interfaces;
using Quest.Schema.MSSQL.Snapshot;
using MsSqlObjectLoadDivisor = Quest.Schema.Common.Interfaces.TwoPartDivisor<
    Quest.Schema.Common.Interfaces.IntervalDivisor<System.Version>,
    Quest.Schema.Common.Interfaces.TwoPartDivisor<
        Quest.Schema.Common.Interfaces.ArrayDivisor<Quest.Schema.MSSQL.Interfaces.ServerEngineEditions>,
        Quest.Schema.Common.Interfaces.ArrayDivisor<Quest.Schema.Common.Interfaces.Snapshot.SnapshotLoadTypes>>>;
using MsSqlPropertyDivisor = Quest.Schema.Common.Interfaces.TwoPartDivisor<
    Quest.Schema.Common.Interfaces.IntervalDivisor<System.Version>,
    Quest.Schema.Common.Interfaces.ArrayDivisor<Quest.Schema.MSSQL.Interfaces.ServerEngineEditions>>;
using PropertyHolderContext = Quest.Schema.MSSQL.Interfaces.PropertyHolderContext;


namespace Quest.Schema.MSSQL.ModelLoad.LoadModel.Declarations.Process.ParentSearchers {
    /// <summary>
    /// Class to lookup user defined types parent
    /// </summary>
    internal sealed class ParentSearcherOwnerGranular : ParentSearcherByFieldsGranular<MsSqlPropertyDivisor, PropertyHolderContext, FieldIndexes, LoadContext>
        {
        /// <summary>
        /// Creates the missing owner from the search path, links it to its holder and returns its
        /// tree item.
        /// </summary>
        public static ITreeItem<string> CreateMissedOwner(SearchLevels<string> levels, LoadContext context) {
            // The new Owner is named after the last level of the search path.
            var group = context.Model.Add(3, ObjType.Infos.Owner.Index, levels.LastLevel.Index);

            // OwnerHolder is set to a search link for a one-level path made of the new group's
            // name and context.OwnerType.
            group.Properties.SetProperty(ObjProperty.Infos.OwnerHolder, context.Model.GetSearchLink(new SearchLevels<string>(
                4,
                new[] {new SearchLevel<string>(@group.Name, context.OwnerType)}
            ), true));

            // Saved only after OwnerHolder is set, so the stored properties include the holder
            // link.
            group.SaveProperties();

            // The tree item, not the group, is returned so the base can use it directly as the
            // parent.
            return group.Item;
        }

        /// <summary>
        /// One field mapping only: the row's parent field is matched against Owner objects.
        /// </summary>
        public ParentSearcherOwnerGranular(IFieldIndexesWithParent<FieldIndexes> fields)
            : base(4) {
            Add(fields.parent, ObjType.Infos.Owner.Index);
        }

        /// <summary>
        /// Called by the base when no owner matches; a new owner is created instead of the search
        /// failing.
        /// </summary>
        protected override ITreeItem<string> HandleMissedGranularParent(SearchLevels<string> levels,
            LoadContext context) {
            return CreateMissedOwner(levels, context);
        }
    }
}
