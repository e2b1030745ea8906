/*
 * Collects partition-scheme filegroups as integer ids and stores them on a model object as its
 * FileGroups property. LoadValue pulls one filegroup_id from the current reader row.
 * FillObjectMultiLineProperties takes a list of such ids, resolves each one through
 * LoadMethods.GetSimpleFilegroup, and writes the whole result in a single step.
 */
using System;
using System.Collections.Generic;
using Quest.Schema.Common.Interfaces;
using Quest.Schema.Common.Interfaces.Model;
using Quest.Schema.Common.Interfaces.Scripts;
using Quest.Schema.Common.Interfaces.Snapshot;
using Quest.Schema.Common.Interfaces.Snapshot.Data;
using Quest.Schema.Common.Interfaces.Tree.Search;
using Quest.Schema.Common.ModelLoad.Declarations.ObjectLoaders;
using Quest.Schema.Common.ModelLoad.Declarations.ParentSearchers;
using Quest.Schema.MSSQL.Interfaces;
using Quest.Schema.MSSQL.Snapshot;
using Quest.Schema.MSSQL.Snapshot.Fields;

namespace Quest.Schema.MSSQL.ModelLoad.LoadModel.Declarations.Process.ObjectLoaders
{

    /// <summary>
    /// >= 10
    /// </summary>
    internal class ObjectLoaderPartitionSchemeFileGroupsMore10 :
        ObjectLoaderMultilinePropertyBase<int,
        TwoPartDivisor<IntervalDivisor<Version>, TwoPartDivisor<ArrayDivisor<ServerEngineEditions>, ArrayDivisor<SnapshotLoadTypes>>>,
        TwoPartDivisor<IntervalDivisor<Version>, ArrayDivisor<ServerEngineEditions>>,
        PropertyHolderContext, FieldIndexes, LoadContext>
    {
        #region Protected Methods

        protected override int LoadValue(ParentSearchContext parentContext,
            DataReader<FieldIndexes> reader,
            LoadContext context, ScriptInfo scriptInfo)
        {
            // Reads the id as int, which is the element type of the List<int> that
            // FillObjectMultiLineProperties receives.
            return reader.GetValue<int>(PartitionSchemesFileGroups.filegroup_id);
        }

        protected override void FillObjectMultiLineProperties(ILoadModelObject obj, List<int> list, DataReader<FieldIndexes> reader, LoadContext context,
            ScriptInfo script)
        {
            // Capacity is preset to list.Count because exactly one entry is added per id, in list
            // order; an empty list stores an empty FileGroups list.
            var result = new List<SearchLevels>(list.Count);
            foreach (var id in list)
                result.Add(LoadMethods.GetSimpleFilegroup(context, id));
            // SaveProperties follows SetProperty, so the complete resolved list is already in
            // place when the object saves its properties.
            obj.Properties.SetProperty(ObjProperty.Infos.FileGroups, result);
            obj.SaveProperties();
        }

        #endregion
    }
}
