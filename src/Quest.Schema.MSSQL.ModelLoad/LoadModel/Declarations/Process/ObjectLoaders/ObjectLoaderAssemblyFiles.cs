/*
 * Loads assembly file objects through the base loader. When the loaded object's type index matches
 * a bit mask, it also records a link to that file on the parent object, in the parent's DllFile
 * property. The object is returned in both cases.
 */
using System;
using Quest.Schema.Common.Interfaces;
using Quest.Schema.Common.Interfaces.Model;
using Quest.Schema.Common.Interfaces.Snapshot;
using Quest.Schema.Common.Interfaces.Snapshot.Data;
using Quest.Schema.Common.Interfaces.Tree.Search;
using Quest.Schema.Common.ModelLoad.Declarations.ObjectLoaders;
using Quest.Schema.Common.ModelLoad.Declarations.ParentSearchers;
using Quest.Schema.MSSQL.Interfaces;
using Quest.Schema.MSSQL.Snapshot;

namespace Quest.Schema.MSSQL.ModelLoad.LoadModel.Declarations.Process.ObjectLoaders
{
    internal sealed class ObjectLoaderAssemblyFiles : CommonObjectLoaderWithExtension<
        TwoPartDivisor<IntervalDivisor<Version>, TwoPartDivisor<ArrayDivisor<ServerEngineEditions>, ArrayDivisor<SnapshotLoadTypes>>>,
        TwoPartDivisor<IntervalDivisor<Version>, ArrayDivisor<ServerEngineEditions>>,
        PropertyHolderContext, FieldIndexes, LoadContext>
    {
        /// <summary>
        /// Bit mask that is tested against the loaded object's type index; only matching files
        /// update their parent.
        /// </summary>
        private const int AssemblySourceMask = 786435;

        public override ILoadModelObject LoadObject(DataReader<FieldIndexes> reader, LoadContext context, ParentSearchContext searchContext)
        {
            var obj = base.LoadObject(reader, context, searchContext);
            if (obj.TypeIndex.ContainsBitMask(AssemblySourceMask))
            {
                // The parent is fetched from the model by the search context, after the base
                // loader has created the child.
                var parent = context.Model.GetObject(searchContext.Parent);
                parent.Properties.SetProperty<SearchLevels>(ObjProperty.Infos.DllFile, obj.GetSearchLink());
                // SaveProperties is called after the property change, the same order the index
                // column loaders use.
                parent.SaveProperties();
            }
            return obj;
        }
    }
}
