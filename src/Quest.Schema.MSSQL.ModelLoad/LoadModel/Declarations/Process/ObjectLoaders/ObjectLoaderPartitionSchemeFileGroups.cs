/*
 * Builds the FileGroups property of a partition scheme from its multi-row data. The generic base
 * receives the per-row values of type T that the multiline base collected through LoadValue,
 * converts each into a SearchLevels filegroup reference, stores the list and saves the properties.
 * The two concrete loaders differ only in what a row holds: one reads a numeric filegroup_id, the
 * granular one reads the filegroup name as text and forwards the sub-type to the lookup.
 */
using System.Collections.Generic;
using Quest.Schema.Common.Interfaces;
using Quest.Schema.Common.Interfaces.Model;
using Quest.Schema.Common.Interfaces.Scripts;
using Quest.Schema.Common.Interfaces.Snapshot;
using Quest.Schema.Common.Interfaces.Snapshot.Data;
using Quest.Schema.Common.Interfaces.Tree.Search;
using Quest.Schema.Common.ModelLoad;
using Quest.Schema.Common.ModelLoad.Declarations.ObjectLoaders;
using Quest.Schema.Common.ModelLoad.Declarations.ParentSearchers;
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


namespace Quest.Schema.MSSQL.ModelLoad.LoadModel.Declarations.Process.ObjectLoaders {
    /// <summary>
    /// <see cref="IObjectLoader{X,Y,Z,W,T,U}"/> to load PartitionSchemeFileGroups objects
    /// </summary>
    internal abstract class ObjectLoaderPartitionSchemeFileGroups<T>
        : ObjectLoaderMultilinePropertyBase<T, MsSqlObjectLoadDivisor, MsSqlPropertyDivisor,
        PropertyHolderContext,
        FieldIndexes, LoadContext> {
        /// <summary>
        /// Turns one collected value into a filegroup search reference; the caller below always
        /// passes 3 as subType.
        /// </summary>
        protected abstract SearchLevels GetSimpleFilegroup(LoadContext context, T value, int subType);

        /// <summary>
        /// Receives all values collected for one object; the property keeps their list order with
        /// one reference per value, and an empty list yields an empty property list.
        /// </summary>
        protected override void FillObjectMultiLineProperties(ILoadModelObject obj, List<T> list,
             DataReader<FieldIndexes> reader, LoadContext context, ScriptInfo script) {
            // Pre-sized to the value count because exactly one reference is added per value.
            var res = new List<SearchLevels>(list.Count);
            foreach (var part in list) {
                res.Add(GetSimpleFilegroup(context, part, 3));
            }
            // The whole list is assigned at once, after every value has been converted.
            obj.Properties.SetProperty(ObjProperty.Infos.FileGroups, res);
            // Properties are saved once per object, after FileGroups is set, rather than once per
            // row.
            obj.SaveProperties();
        }
    }

    /// <summary>
    /// Variant for rows that identify a filegroup by its numeric id.
    /// </summary>
    internal class ObjectLoaderPartitionSchemeFileGroups
        : ObjectLoaderPartitionSchemeFileGroups<int> {

        protected override int LoadValue(ParentSearchContext parentContext, DataReader<FieldIndexes> reader,
            LoadContext context, ScriptInfo scriptInfo) {
            return reader.GetValue<int>(Fields.PartitionSchemesFileGroups.filegroup_id);
        }

        /// <summary>
        /// subType is ignored here; the lookup goes by id alone.
        /// </summary>
        protected override SearchLevels GetSimpleFilegroup(LoadContext context, int value, int subType) {
            return LoadMethods.GetSimpleFilegroup(context, value);
        }
    }

    /// <summary>
    /// Variant for rows that carry the filegroup name as text; this lookup does receive subType.
    /// </summary>
    internal class ObjectLoaderPartitionSchemeFileGroupsGranular
        : ObjectLoaderPartitionSchemeFileGroups<string> {

        protected override string LoadValue(ParentSearchContext parentContext, DataReader<FieldIndexes> reader,
            LoadContext context, ScriptInfo scriptInfo) {
            return reader.GetValue<string>(Fields.PartitionSchemesFileGroups.filegroup);
        }

        protected override SearchLevels GetSimpleFilegroup(LoadContext context, string value, int subType) {
            return LoadMethods.GetSimpleFilegroup(context, value, subType);
        }
    }
}
