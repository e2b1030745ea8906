/*
 * Resolves the name of a role membership by finding the database principal whose id is in the row.
 * It returns that object's Index as the name, or null when no such principal has been loaded.
 */
using System;
using Quest.Schema.Common.Interfaces;
using Quest.Schema.Common.Interfaces.Scripts;
using Quest.Schema.Common.Interfaces.Snapshot.Data;
using Quest.Schema.Common.ModelLoad.Declarations.NameLoaders;
using Quest.Schema.Common.ModelLoad.Declarations.ParentSearchers;
using Quest.Schema.MSSQL.Interfaces;
using Quest.Schema.MSSQL.Snapshot;

namespace Quest.Schema.MSSQL.ModelLoad.LoadModel.Declarations.Process.NameLoaders
{
    internal sealed class NameRoleMemberLoader : NameLoader<
        TwoPartDivisor<IntervalDivisor<Version>, ArrayDivisor<ServerEngineEditions>>,
        PropertyHolderContext, FieldIndexes, LoadContext>
    {
        /// <summary>
        /// Role members are looked up among the database principal objects.
        /// </summary>
        private const int RoleMemberType = ObjType.Id.DatabasePrincipal;

        public override string GetName(DataReader<FieldIndexes> reader, LoadContext context, ScriptInfo info, ParentSearchContext parentContext)
        {
            // The lookup key is a one-element array that holds only the member's id.
            var rm = context.GetObjectById(RoleMemberType, new[] { reader.GetValue<int>(Fields.RoleMembers.id) });
            // A null result lets the caller see that the member could not be resolved.
            return rm != null ? rm.Index : null;
        }
    }
}
