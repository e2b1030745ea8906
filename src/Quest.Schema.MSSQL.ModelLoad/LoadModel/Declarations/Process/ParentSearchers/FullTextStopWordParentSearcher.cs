/*
 * Finds the parent of a full-text stop word, which is a language node placed under a stop list.
 * The parent is built from two row fields, a language LCID and a stop list id. InternalGetParent
 * looks up the stop list object by id, then CreateLanguage adds a language child under it, named
 * from the LCID, with the LCID stored as its LanguageLocalize property.
 */
using System;
using Quest.Schema.Common.Interfaces;
using Quest.Schema.Common.Interfaces.Model;
using Quest.Schema.Common.Interfaces.Tree;
using Quest.Schema.Common.Interfaces.Tree.Search;
using Quest.Schema.Common.ModelLoad;
using Quest.Schema.Common.ModelLoad.Declarations.ParentSearchers;
using Quest.Schema.Common.ModelLoad.Load.Declarations.ParentSearchers;
using Quest.Schema.Common.Model;
using Quest.Schema.MSSQL.Interfaces;
using Quest.Schema.MSSQL.Interfaces.Enums;
using Quest.Schema.MSSQL.Interfaces.Utils;
using Quest.Schema.MSSQL.Interfaces.Utils.Languages;
using Quest.Schema.MSSQL.Snapshot;
using Quest.Shared;

namespace Quest.Schema.MSSQL.ModelLoad.LoadModel.Declarations.Process.ParentSearchers
{
    internal sealed class FullTextStopWordParentSearcher : ParentSearcherByFields<TwoPartDivisor<IntervalDivisor<Version>, ArrayDivisor<ServerEngineEditions>>, PropertyHolderContext, FieldIndexes, LoadContext>
    {
        public static ILoadModelObject CreateLanguage(LoadContext context, int lcid, ITreeItem<string> parent)
        {
            LanguageLCID lanId = (LanguageLCID) lcid;
            string lang = Converters.GetFullTextStopLanguageName(lanId);
            // The child's name comes from converting the LCID, and the comparer passed here orders
            // or matches the stop list's language children.
            ILoadModelObject language = context.Model.Add(parent, ObjType.Infos.FullTextStopLanguage.Index, lang, CustomCollectionComparers.FullTextStopLanguageChildrenStringComparer);
            language.Properties.SetProperty(ObjProperty.Infos.LanguageLocalize, lanId);
            language.SaveProperties();
            return language;
        }

        public FullTextStopWordParentSearcher()
            : base(ObjType.Infos.FullTextStopLanguage)
        {
            // The order of these two calls must match the reads in InternalGetParent:
            // language_lcid comes in as indexes[0] and parent_id as indexes[1].
            AddFieldIndex(Fields.FullTextStopWords.language_lcid);
            AddFieldIndex(Fields.FullTextStopWords.parent_id);
        }

        protected override ITreeItem<string> InternalGetParent(LoadContext context, int[] indexes)
        {
            // indexes[1] is treated as the FullTextStopList id, and that stop list becomes the
            // parent of the language node created here.
            int lcid = indexes[0];
            int stopListId = indexes[1];
            var stopList = context.GetObjectById(ObjType.Infos.FullTextStopList.Index, stopListId);
            var language = CreateLanguage(context, lcid, stopList);
            return language.Item;
        }
    }
}
