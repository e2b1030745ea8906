/*
 * Loads CLR objects through the common extension-aware loader, then checks that each loaded object
 * refers to an assembly. After the base class reads the row and builds the object, the override
 * looks for a non-null Assembly property that holds a non-null value. If it finds none, it marks
 * the object Suspect instead of rejecting it. The object is returned in either case.
 */
using System;
using Quest.Schema.Common.Interfaces.Snapshot.Data;
using Quest.Schema.MSSQL.Interfaces;
using Quest.Schema.Common.Interfaces.ObjectProperties.PropertyValues;
using Quest.Schema.Common.Interfaces.Model;
using Quest.Schema.Common.Interfaces.Tree;
using Quest.Schema.Common.Interfaces.Tree.Search;
using Quest.Schema.MSSQL.Snapshot;
using Quest.Schema.Common.ModelLoad.Declarations.ParentSearchers;
using Quest.Schema.Common.ModelLoad.Declarations.ObjectLoaders;
using Quest.Schema.Common.Interfaces;

namespace Quest.Schema.MSSQL.ModelLoad.LoadModel.Declarations.Process.ObjectLoaders
{
    internal sealed class ObjectLoaderCLRObjectWithExtension :
        CommonObjectLoaderWithExtension<TwoPartDivisor<IntervalDivisor<Version>, TwoPartDivisor<ArrayDivisor<ServerEngineEditions>, ArrayDivisor<Common.Interfaces.Snapshot.SnapshotLoadTypes>>>,
        TwoPartDivisor<IntervalDivisor<Version>, ArrayDivisor<ServerEngineEditions>>,
        PropertyHolderContext, FieldIndexes, LoadContext>
    {
        #region Методы: LoadObject()

        public override ILoadModelObject LoadObject(DataReader<FieldIndexes> reader, LoadContext context, ParentSearchContext searchContext)
        {
            // All reading and building is done by the base class. This override only adjusts the
            // status of the result.
            ILoadModelObject iloadModelObject = base.LoadObject(reader, context, searchContext);

            // The status is set to Suspect if the property is missing or null, or if it holds a
            // null SearchLevels. The object stays in the result so that it can still be loaded.
            IPropertyValue<SearchLevels> value;

            // Т.к. CLR-объект не может быть без зборки
            if (!iloadModelObject.Properties.TryGetNotNullProperty(ObjProperty.Infos.Assembly, out value) || (value.Value == null))
                iloadModelObject.TreeItemStatus = TreeItemStatus.Suspect;

            return iloadModelObject;
        }

        #endregion
    }
}
