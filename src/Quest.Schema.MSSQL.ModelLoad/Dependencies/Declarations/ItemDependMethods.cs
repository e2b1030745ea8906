/*
 * Registers dependencies between model objects while the model loads. The Column handlers find the
 * full-text index column item that has the same index as the given item, looking among the
 * children of the item's grandparent, and record a dependency from the item's model object to it.
 * FillColumnWithProperties also adds the dependencies taken from the item's properties. The
 * PermissionHolder handlers find the database principal whose index equals the item's index and
 * link the item's object to it, each nested class using its own DependType.
 */
using Quest.Schema.Common.Interfaces.Dependencies;
using Quest.Schema.Common.Interfaces.ObjectProperties;
using Quest.Schema.Common.Interfaces.Tree;
using Quest.Schema.Common.Interfaces.Tree.Search;
using Quest.Schema.Common.ModelLoad.Dependencies;
using Quest.Schema.Common.ModelLoad.Dependencies.Declarations.Types;
using Quest.Schema.MSSQL.Interfaces;

namespace Quest.Schema.MSSQL.ModelLoad.Dependencies.Declarations
{
    internal abstract class ItemDependMethods : ItemDependMethods<PropertyHolderContext, DependLoadContext>
    {
        protected ItemDependMethods() { }

        public static class Column
        {
            /// <summary>
            /// FillColumn runs before FillDependsFromProperties, so the column link is added ahead
            /// of the dependencies derived from properties.
            /// </summary>
            public static void FillColumnWithProperties(ITreeItem<string> value, ItemType<PropertyHolderContext, DependLoadContext> type, DependLoadContext context)
            {
                FillColumn(value, type, context);
                FillDependsFromProperties(type, context, value);
            }

            public static void FillColumn(ITreeItem<string> value, ItemType<PropertyHolderContext, DependLoadContext> type, DependLoadContext context)
            {
                ITreeItem<string> tableItem = value.Parent.Parent; //as Column.Parent == Table we got Column.Parent.Parent as Column top level object
                // Only the direct children of the grandparent are searched, for an item of the
                // full-text index column type whose index equals this item's index.
                ITreeItem<string> columnItem = tableItem.Children.FindItem(new SearchLevel<string>(value.Index, ObjType.TypeIndex.FullTextIndexColumn));

                AddDepend(context.Model.GetObject(value), context, columnItem, ms_dependType);
            }

            /// <summary>
            /// FullText Index - the Depended Type === FullText Index Column has been sorted before FullText Index
            /// </summary>
            private static readonly DependType ms_dependType = new DependType(3, ObjProperty.Infos.Name);
        }

        public static class PermissionHolder
		{
            public static void Fill(ITreeItem<string> value, ItemType<PropertyHolderContext, DependLoadContext> type, DependLoadContext context)
			{
				ITreeItem<string> principal = GetPrincipal(value, context);

				AddDepend(context.Model.GetObject(value), context, principal, ms_dependType);
			}

            public static void FillWithoutSystem(ITreeItem<string> value, ItemType<PropertyHolderContext, DependLoadContext> type, DependLoadContext context)
            {
                ITreeItem<string> principal = GetPrincipal(value, context);

                // The null check covers a principal that GetPrincipal could not find. Principals
                // of a system type are also skipped, so no dependency is ever recorded on them.
                if (principal != null && !ObjType.Define.IsSystem(principal.TypeIndex))
                {
                    AddDepend(context.Model.GetObject(value), context, principal, ms_dependType);
                }
            }

            /// <summary>
            /// principal definition 
            /// </summary>
			private static ITreeItem<string> GetPrincipal(ITreeItem<string> value, DependLoadContext context)
			{
				var levels = new SearchLevels<string>((byte)ObjType.Define.LEVEL.Database, new SearchLevel<string>(value.Index, ObjType.Id.DatabasePrincipal));
				return context.Model.GetTreeItem(levels);
			}

            private static readonly DependType ms_dependType = new DependType(69u, ObjProperty.Infos.Name);
		}
	}
}
