using System;
using Quest.Schema.Common.Interfaces;
using Quest.Schema.Common.Interfaces.ObjectProperties.PropertyValues;
using Quest.Schema.Common.Interfaces.Scripts;
using Quest.Schema.Common.Interfaces.Snapshot.Data;
using Quest.Schema.Common.Interfaces.Tree.Search;
using Quest.Schema.MSSQL.Interfaces;
using Quest.Schema.MSSQL.Interfaces.Enums;
using Quest.Schema.MSSQL.Snapshot;
#if SCHEMA
using LoadContext = Quest.Schema.Load.LoadContext;
#endif


namespace Quest.Schema.MSSQL.ModelLoad.LoadModel.Declarations
{
    #region class LoadMethods

    internal abstract partial class LoadMethods : Quest.Schema.Common.ModelLoad.Load.Declarations.PropertyLoadMethods.LoadMethods<
        TwoPartDivisor<IntervalDivisor<Version>, ArrayDivisor<ServerEngineEditions>>,
        PropertyHolderContext, FieldIndexes, LoadContext>
    {
    }

    #endregion
}
