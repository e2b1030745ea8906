using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using Quest.Schema.Common.Interfaces.Messaging;
using Quest.Schema.Common.Interfaces.Model;
using Quest.Schema.Common.Interfaces.Options;
using Quest.Schema.Common.Interfaces.Tree;
using Quest.Schema.Common.Interfaces.Tree.Search;
using Quest.Schema.Common.Interfaces.Types;
using Quest.Schema.Common.Model;
using Quest.Schema.Common.ModelLoad.Load.Declarations.ParentSearchers.ParentClasses;
using Quest.Shared;

namespace Quest.Schema.Common.ModelLoad
{
    /// <summary>The key of an object in the snapshot: its type and ids.</summary>
    public sealed class KeyId
    {
        public KeyId(int typeIndex, int[] ids)
        {
            TypeIndex = typeIndex;
            Ids = ids;
        }

        public int TypeIndex { get; }

        public int[] Ids { get; }

        internal static string GetKey(int typeIndex, int[] ids)
        {
            return (typeIndex & TypeInfo.MainTypeMask) + ":" + string.Join(",", ids);
        }
    }

    public static class IdArrayExtensions
    {
        /// <summary>A new array: the ids and one more at the end.</summary>
        public static int[] AddToEnd(this int[] ids, int id)
        {
            var result = new int[ids.Length + 1];
            ids.CopyTo(result, 0);
            result[ids.Length] = id;
            return result;
        }

        /// <summary>A new array: the ids but the last.</summary>
        public static int[] RemoveFromEnd(this int[] ids)
        {
            var result = new int[ids.Length - 1];
            Array.Copy(ids, result, result.Length);
            return result;
        }
    }

    /// <summary>
    /// The state of the load of one model: the model, the options, the snapshot ids of the loaded objects, the object being
    /// filled, the messages, the broken objects and the actions to run when the current script is loaded.
    /// </summary>
    public abstract class LoadContext<TDivisor, THolderContext>
    {
        private readonly Dictionary<string, ITreeItem<string>> m_ids = new Dictionary<string, ITreeItem<string>>();
        private readonly Dictionary<string, KeyId> m_parentIds = new Dictionary<string, KeyId>();
        private readonly List<KeyValuePair<ITreeItem<string>, Message>> m_brokenObjects = new List<KeyValuePair<ITreeItem<string>, Message>>();
        private readonly List<Action<LoadContext<TDivisor, THolderContext>>> m_afterScriptLoad = new List<Action<LoadContext<TDivisor, THolderContext>>>();

        protected LoadContext(ProviderPlatforms platform, SingleModel<TDivisor, THolderContext> model, OptionsStorage options)
        {
            Platform = platform;
            Model = model;
            Options = options;
        }

        public ProviderPlatforms Platform { get; }

        public SingleModel<TDivisor, THolderContext> Model { get; }

        public OptionsStorage Options { get; }

        public THolderContext HolderContext
        {
            get { return Model.HolderContext; }
        }

        /// <summary>The object whose properties are being loaded.</summary>
        public ILoadModelObject CurrentObj { get; set; }

        /// <summary>The classes of securables (database, object, column, schema...) that permissions and extended properties name.</summary>
        public abstract ParentClassInfoDictionary ParentClasses { get; }

        #region Ids

        public void AddObjectToIdDictionary(ITreeItem<string> item, params int[] ids)
        {
            m_ids[KeyId.GetKey(item.TypeIndex, ids)] = item;
        }

        /// <summary>Makes the item found by the ids under another type too.</summary>
        public void AddAliasToIdDictionary(ITreeItem<string> item, int aliasTypeIndex, int[] ids)
        {
            m_ids[KeyId.GetKey(aliasTypeIndex, ids)] = item;
        }

        /// <summary>The item of the type (or of a member of the search type) with the ids; null when none was loaded.</summary>
        public ITreeItem<string> GetObjectById(int typeIndex, params int[] ids)
        {
            foreach (var mainType in TypeInfo.GetMainTypes(typeIndex))
            {
                ITreeItem<string> item;
                if (m_ids.TryGetValue(KeyId.GetKey(mainType, ids), out item))
                    return item;
            }
            return null;
        }

        public ITreeItem<string> GetObjectById(TypeInfo type, params int[] ids)
        {
            return GetObjectById(type.Index, ids);
        }

        /// <summary>Keeps the key of the parent of an object whose own snapshot key does not name it.</summary>
        public void AddParentId(KeyId parent, int childTypeIndex, int[] childIds)
        {
            m_parentIds[KeyId.GetKey(childTypeIndex, childIds)] = parent;
        }

        public KeyId GetParentId(int childTypeIndex, int[] childIds)
        {
            KeyId parent;
            return m_parentIds.TryGetValue(KeyId.GetKey(childTypeIndex, childIds), out parent) ? parent : null;
        }

        #endregion

        #region Messages, broken objects and deferred actions

        public void AddMessage(Message message)
        {
            Model.AddLoadMessage(message);
        }

        /// <summary>Reports an object that can't be loaded whole: it is dropped when the scripts are loaded.</summary>
        public void AddBrokenObject(ITreeItem<string> item, Message message)
        {
            m_brokenObjects.Add(new KeyValuePair<ITreeItem<string>, Message>(item, message));
            Model.AddLoadMessage(message);
        }

        /// <summary>Runs the action when the snapshot's scripts are loaded (for values that name objects of later rows or scripts).</summary>
        public void AddAfterScriptLoad(Action<LoadContext<TDivisor, THolderContext>> action)
        {
            m_afterScriptLoad.Add(action);
        }

        internal void RunAfterScriptLoad()
        {
            var actions = m_afterScriptLoad.ToList();
            m_afterScriptLoad.Clear();
            foreach (var action in actions)
                action(this);
        }

        internal IList<ITreeItem<string>> TakeBrokenObjects()
        {
            var items = m_brokenObjects.Select(pair => pair.Key).Distinct().ToList();
            m_brokenObjects.Clear();
            return items;
        }

        #endregion

        #region Bodies

        /// <summary>The tree level of databases (the server is at 2).</summary>
        private const int DatabaseTreeLevel = 3;

        private static readonly Regex ms_header = new Regex(
            @"^(?<before>(\s|--[^\n]*\n|/\*.*?\*/)*CREATE\s+(PROC(EDURE)?|FUNCTION|VIEW|TRIGGER|DEFAULT|RULE)\s+)(?<name>(\[([^\]]|\]\])+\]|""([^""]|"""")+""|[^\s.;(\[""]+)(\s*\.\s*(\[([^\]]|\]\])+\]|""([^""]|"""")+""|[^\s.;(\[""]+))*)",
            RegexOptions.IgnoreCase | RegexOptions.Singleline);

        /// <summary>
        /// The body of a module as the model keeps it: the name in its CREATE header is the one the object has now (a renamed
        /// module keeps its old name in its text), written with the names of its owner and itself.
        /// </summary>
        public string NormalizeBody(string body, SearchLevels<string> levels)
        {
            if (string.IsNullOrEmpty(body))
                return body;
            // the names under the database: the owner, the object and (a trigger or numbered procedure) the part
            var names = GetNormalizeBodyNames(levels).Skip(DatabaseTreeLevel + 1 - levels.BeginTreeLevel).Select(level => "[" + level[0].Replace("]", "]]") + "]").ToList();
            var match = ms_header.Match(body);
            if (!match.Success || names.Count == 0)
                return body;
            // a part is named in its owner (a DML trigger), but a numbered procedure (CREATE PROCEDURE name;n) by its procedure
            string name = names.Count == 1 ? names[0] : names[0] + "." + (names.Count > 2 && body.Substring(match.Length).TrimStart().StartsWith(";") ? names[1] : names[names.Count - 1]);
            return match.Groups["before"].Value + name + body.Substring(match.Length);
        }

        /// <summary>The names of the object and of those above it, one list per level.</summary>
        protected virtual List<List<string>> GetNormalizeBodyNames(SearchLevels<string> levels)
        {
            return levels.GetNames();
        }

        #endregion
    }
}
