/*
 * Granular counterpart of the integer-id filegroup loader: it collects partition-scheme filegroups
 * by name and adds a filegroup subtype. LoadValue returns a row's filegroup string.
 * CreateMultilineContext reads filegroup_type into a small struct. FillObjectMultiLineProperties
 * then resolves every name with that one subtype and stores the list as FileGroups. The extra type
 * argument of the base class ties that struct to these three methods.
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
    internal class ObjectLoaderPartitionSchemeFileGroupsMore10Granular :
        ObjectLoaderMultilinePropertyBase<string,
        TwoPartDivisor<IntervalDivisor<Version>, TwoPartDivisor<ArrayDivisor<ServerEngineEditions>, ArrayDivisor<SnapshotLoadTypes>>>,
        TwoPartDivisor<IntervalDivisor<Version>, ArrayDivisor<ServerEngineEditions>>,
        PropertyHolderContext, FieldIndexes, LoadContext,
        ObjectLoaderPartitionSchemeFileGroupsMore10GranularMultilineContext>
    {
        #region Protected Methods

        protected override string LoadValue(ParentSearchContext parentContext,
            DataReader<FieldIndexes> reader,
            LoadContext context, ScriptInfo scriptInfo)
        {
            // Names, not ids, are collected here, so the list passed to
            // FillObjectMultiLineProperties holds strings.
            return reader.GetValue<string>(PartitionSchemesFileGroups.filegroup);
        }

        /// <summary>
        /// The subtype is taken from the reader passed in at creation. That same value is applied
        /// to every name in the list rather than being read again for each name.
        /// </summary>
        protected override ObjectLoaderPartitionSchemeFileGroupsMore10GranularMultilineContext CreateMultilineContext(DataReader<FieldIndexes> reader,
            LoadContext context, ScriptInfo scriptInfo)
        {
            return new ObjectLoaderPartitionSchemeFileGroupsMore10GranularMultilineContext()
            {
                SubType = LoadMethods.FileGroup.SubTypeMore10(reader, PartitionSchemesFileGroups.filegroup_type)
            };
        }

        protected override void FillObjectMultiLineProperties(ILoadModelObject obj, List<string> list, DataReader<FieldIndexes> reader, LoadContext context,
            ObjectLoaderPartitionSchemeFileGroupsMore10GranularMultilineContext multilineContext, ScriptInfo script)
        {
            var result = new List<SearchLevels>(list.Count);
            foreach (var id in list)
                result.Add(LoadMethods.GetSimpleFilegroup(context, id, multilineContext.SubType));
            obj.Properties.SetProperty(ObjProperty.Infos.FileGroups, result);
            obj.SaveProperties();
        }

        #endregion
    }

    /// <summary>
    /// Being a struct, it is copied when passed. It carries only the subtype between
    /// CreateMultilineContext and FillObjectMultiLineProperties.
    /// </summary>
    internal struct ObjectLoaderPartitionSchemeFileGroupsMore10GranularMultilineContext
    {
        #region Properties

        /// <summary>
        /// Holds whatever LoadMethods.FileGroup.SubTypeMore10 returned for filegroup_type; if never
        /// set, it is 0.
        /// </summary>
        public int SubType { get; set; }

        #endregion
    }
}
