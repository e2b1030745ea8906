/*
 * Gets the objects referenced by the MSSQL expression text of an object part by wrapping it in a
 * SELECT before the base parsing. A one-part name is looked up first among the items that share
 * the owner's parent, and any other name goes to the base resolution. One lazily created instance
 * is shared through a thread-safe holder.
 */
using Quest.Schema.Common.Interfaces;
using Quest.Schema.Common.Interfaces.Parser;
using Quest.Schema.Common.Interfaces.Tree;
using Quest.Schema.Common.Interfaces.Tree.Search;
using Quest.Schema.Common.ModelLoad.Dependencies.Declarations.BodyParsers;
using Quest.Schema.MSSQL.Interfaces;
using Quest.Shared;
using Quest.Shared.Memorizing;
using System.Collections.Generic;

namespace Quest.Schema.MSSQL.ModelLoad.Dependencies.Declarations.BodyParsers
{
    internal class BodyParserForObjectParts : BodyParser<PropertyHolderContext, DependLoadContext>
    {
        private static readonly ThreadSafeObjectHolder<BodyParserForObjectParts> ms_instance =
            new ThreadSafeObjectHolder<BodyParserForObjectParts>(() => new BodyParserForObjectParts());

        internal static BodyParserForObjectParts Instance
        {
            get
            {
                return ms_instance.Value;
            }
        }

        public BodyParserForObjectParts()
            : base(ProviderPlatforms.MsSql)
        {
        }

        protected override IEnumerable<QName> GetObjectIdentifiers(DependLoadContext context, IPropertyHolder holder, string text)
        {
            // The base parser gets the fragment as the operand of a SELECT; for example, the text
            // "a + b" is parsed as "SELECT (a + b)".
            return base.GetObjectIdentifiers(context, holder, "SELECT (" + text + ")");
        }

        protected override ITreeItem<string> ResolveQName(DependLoadContext context, QName name, int typeIndex)
        {
            ITreeItem<string> item = null;
            // Only a one-part name is searched among the children of the owner's parent, matching
            // both the name and the requested type index.
            if (name.Count == 1)
                item = context.PropertyOwner.Parent.Children.FindItem(new SearchLevel<string>(name[0], typeIndex));
            // A name that is not found locally, or that has more than one part, falls back to the
            // base resolution.
            if (object.ReferenceEquals(item, null))
                item = base.ResolveQName(context, name, typeIndex);
            return item;
        }
    }
}
