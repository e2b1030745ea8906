/*
 * Helpers that build in-memory schema snapshots from field and value pairs, load them through the
 * MSSQL model load service and navigate the resulting tree. A test first calls Snapshot to set the
 * header metadata, chains With to add rows per script, and passes the result to Load. It then
 * reads the model with Find, Value and Target. Find starts from Database, which depends on Server,
 * so each lookup expects exactly one server with exactly one database under it.
 */
using System.Collections.Generic;
using System.Linq;
using Quest.Schema.Common.Interfaces;
using Quest.Schema.Common.Interfaces.Model;
using Quest.Schema.Common.Interfaces.Options;
using Quest.Schema.Common.Interfaces.Snapshot;
using Quest.Schema.Common.Interfaces.Tree;
using Quest.Schema.Common.Interfaces.Tree.Search;
using Quest.Schema.Common.Interfaces.Types;
using Quest.Schema.Common.ModelLoad;
using Quest.Schema.MSSQL.Interfaces;
using Quest.Schema.MSSQL.ModelLoad;
using Quest.Shared;
using Header = Quest.Schema.MSSQL.Interfaces.Options.Snapshot.Header;

namespace Quest.Schema.MSSQL.ModelLoad.Tests
{
    /// <summary>Loads snapshots the way the example (the host) does: through the service registered for MSSQL.</summary>
    internal static class TestLoad
    {
        /// <summary>
        /// Reports that the load is never aborted, so every load runs to completion.
        /// </summary>
        private sealed class Callback : ICallBack
        {
            public bool IsAborted
            {
                get { return false; }
            }
        }

        /// <summary>
        /// Creates an empty snapshot carrying only header metadata. "SRV" and "DB" are the server
        /// and database names that tests see as the first parts of rendered paths such as
        /// "[SRV].[DB].[dbo]".
        /// </summary>
        public static SchemaSnapshot Snapshot(string version = "10.50.1600", ServerEngineEditions edition = ServerEngineEditions.Enterprise,
            SnapshotLoadTypes loadType = SnapshotLoadTypes.FullLoad, string serverCollation = "SQL_Latin1_General_CP1_CI_AS",
            string databaseCollation = "SQL_Latin1_General_CP1_CI_AS")
        {
            var snapshot = new SchemaSnapshot();
            snapshot.Metadata.Set(Header.Server, "SRV");
            snapshot.Metadata.Set(Header.Database, "DB");
            snapshot.Metadata.Set(Header.ServerCollation, serverCollation);
            snapshot.Metadata.Set(Header.DatabaseCollation, databaseCollation);
            snapshot.Metadata.Set(Header.ServerVersion, version);
            snapshot.Metadata.Set(Header.EngineEdition, edition);
            snapshot.Metadata.Set(Header.LoadType, loadType);
            return snapshot;
        }

        /// <summary>A row as field/value pairs.</summary>
        public static object[] Row(params object[] values)
        {
            // Returns the same array, so a row written as Row("id", 1, "name", "x") can later be
            // split into pairs by With.
            return values;
        }

        /// <summary>The value of a property of the item's object.</summary>
        public static T Value<T>(ISingleModel model, ITreeItem<string> item, Common.Interfaces.ObjectProperties.PropertyInfo<T> property)
        {
            // The item must belong to this model, because the object is fetched through the
            // model's GetObject.
            return model.GetObject(item).Properties.GetProperty(property).Value;
        }

        /// <summary>Adds a script's rows, each given as field/value pairs.</summary>
        public static SchemaSnapshot With(this SchemaSnapshot snapshot, string script, params object[][] rows)
        {
            // Each row is split into pairs, with even positions giving field names and odd
            // positions giving values. For example, Row("id", 1, "name", "x") becomes {id: 1,
            // name: "x"}. An odd trailing element is ignored because Length / 2 rounds down. A
            // repeated field name throws from ToDictionary, and a null value such as a null body
            // is kept.
            snapshot.SetRows(script, rows.Select(row => (IDictionary<string, object>)Enumerable.Range(0, row.Length / 2)
                .ToDictionary(i => (string)row[2 * i], i => row[2 * i + 1])).ToList());
            return snapshot;
        }

        public static ISingleModel Load(SchemaSnapshot snapshot, OptionsStorage options = null)
        {
            // Dependency injection and the MSSQL pre-initialization service are run before the
            // load service is requested, on every call.
            DependencyInjectionInitializer.Initialize();
            GlobalServices.Get<PreInitializationService>(ProviderPlatforms.MSSQL).Run(null);
            // The model is built from this single snapshot. Options default to an empty
            // OptionsStorage when none are given.
            return GlobalServices.Get<ModelLoadService>(ProviderPlatforms.MSSQL)
                .Create(new Callback(), new FriendlyName("test"), new[] { snapshot }, null, options ?? new OptionsStorage());
        }

        public static ITreeItem<string> Server(this ISingleModel model)
        {
            // Single throws unless the tree root has exactly one child, the server.
            return model.Tree.Children.Single();
        }

        public static ITreeItem<string> Database(this ISingleModel model)
        {
            // The database is the server's one child whose main type, after masking, is Database,
            // which skips logins and other server-level items.
            return model.Server().Children.Single(item => (item.TypeIndex & TypeInfo.MainTypeMask) == ObjType.Infos.Database.Index);
        }

        /// <summary>The item a reference property names.</summary>
        public static ITreeItem<string> Target(this ISingleModel model, SearchLevels levels)
        {
            // The cast requires the model to implement ILoadModel, and resolution of the search
            // levels is left to that model's GetTreeItem.
            return ((ILoadModel<PropertyHolderContext>)model).GetTreeItem(levels);
        }

        /// <summary>The child of the item with the name and type (or search type).</summary>
        public static ITreeItem<string> Child(ITreeItem<string> parent, string name, int type)
        {
            // Searches only the direct children of the parent, matching name and type in one step.
            return parent.Children.FindItem(new SearchLevel<string>(name, type));
        }

        /// <summary>The item of the path under the database (names, each of the given type or search type).</summary>
        public static ITreeItem<string> Find(this ISingleModel model, params object[] path)
        {
            // The path alternates name and type, starting under the database. For example,
            // Find("dbo", Owner, "Customers", Object) goes database, then owner dbo, then object
            // Customers. A miss at any step stops the walk and returns null, and a path of odd
            // length throws when it reads past the end of the array.
            var item = model.Database();
            for (int i = 0; item != null && i < path.Length; i += 2)
                item = item.Children.FindItem(new SearchLevel<string>((string)path[i], (int)path[i + 1]));
            return item;
        }
    }
}
