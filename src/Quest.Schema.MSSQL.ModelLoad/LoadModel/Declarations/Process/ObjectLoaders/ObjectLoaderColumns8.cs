/*
 * Finishes loading a column on top of the common loader: the base class builds the object, then
 * the column gets its position among siblings and its default is resolved. A Default property
 * holding search levels is looked up in the model. When that object exists, the column's Default
 * is replaced by the object's search link, and a default of the DefaultDRI kind gets a
 * ReferencedColumn link back to the column.
 */
using System;
using Quest.Schema.Common.Interfaces;
using Quest.Schema.Common.Interfaces.ObjectProperties.PropertyValues;
using Quest.Schema.Common.Interfaces.Snapshot;
using Quest.Schema.Common.Interfaces.Snapshot.Data;
using Quest.Schema.Common.ModelLoad.Declarations.ObjectLoaders;
using Quest.Schema.Common.ModelLoad.Declarations.ParentSearchers;
using Quest.Schema.Common.Interfaces.Model;
using Quest.Schema.MSSQL.Interfaces;
using Quest.Schema.MSSQL.Snapshot;

namespace Quest.Schema.MSSQL.ModelLoad.LoadModel.Declarations.Process.ObjectLoaders
{
    using CommonObjectLoaderWithExtension = Quest.Schema.Common.ModelLoad.Declarations.ObjectLoaders.CommonObjectLoaderWithExtension<
        TwoPartDivisor<IntervalDivisor<System.Version>, TwoPartDivisor<ArrayDivisor<ServerEngineEditions>, ArrayDivisor<SnapshotLoadTypes>>>,
        TwoPartDivisor<IntervalDivisor<System.Version>, ArrayDivisor<ServerEngineEditions>>,
        PropertyHolderContext, FieldIndexes, LoadContext>;

    /// <summary>
    /// Loads column. Saves order index. Links the column with its default object
    /// </summary>
    internal class ObjectLoaderColumns8: CommonObjectLoaderWithExtension
    {
        /// <summary>
        /// Loads part of the object
        /// </summary>
        /// <param name="reader">Source of the information</param>
        /// <param name="context">Load context</param>
        /// <param name="searchContext">Parent search context</param>
        /// <returns>Part of the object</returns>
        public override ILoadModelObject LoadObject(DataReader<FieldIndexes> reader, LoadContext context,
                                                    ParentSearchContext searchContext)
        {
            // Every step below works on properties the base loader has already filled, so the base
            // call must come first.
            ILoadModelObject result = base.LoadObject(reader, context, searchContext);
            // The position comes from the parent search context, not from the row, so it follows
            // the order in which loaded rows reach this parent.
            result.Properties.SetProperty(ObjProperty.Infos.OrderIndex, searchContext.GetNextOrderIndexForParent());
            IPropertyValue<Common.Interfaces.Tree.Search.SearchLevels> defaultDefinition;
            // Only a non-null Default is resolved; otherwise the column keeps whatever the base
            // loader set.
            if (result.Properties.TryGetNotNullProperty(ObjProperty.Infos.Default, out defaultDefinition))
            {
                var defaultObject = context.Model.GetObject(defaultDefinition.Value);
                // If the model has no such object, Default keeps its raw search levels instead of
                // a search link.
                if (!ReferenceEquals(defaultObject, null))
                {
                    result.Properties.SetProperty(ObjProperty.Infos.Default,
                                                  defaultObject.GetSearchLink());
                    // Only defaults whose type index carries the DefaultDRI bit are linked back to
                    // the column.
                    if (BitWorker.ContainsBitMask(defaultObject.TypeIndex, ObjType.Infos.DefaultDRI.Index))
                    {
                        defaultObject.Properties.SetProperty(ObjProperty.Infos.ReferencedColumn,
                                                      result.GetSearchLink());
                        // The back-link changes an object that was loaded earlier, so its
                        // properties are saved again here.
                        defaultObject.SaveProperties();
                    }
                }
            }
            return result;
        }
    }
}
