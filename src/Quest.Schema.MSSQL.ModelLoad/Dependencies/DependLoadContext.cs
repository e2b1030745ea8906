/*
 * Resolves a qualified name of up to four parts (server.database.schema.object) by walking down
 * the model tree, at each step finding a child by name and type index. Parts left out at the front
 * are filled in: server and database come from the model's current item at a fixed level, and the
 * schema falls back to dbo. The class also holds a cache of direct links to native system types.
 */
using System;
using Quest.Schema.Common.Interfaces.Model;
using Quest.Schema.Common.Interfaces.Parser;
using Quest.Schema.Common.Interfaces.Tree;
using Quest.Schema.Common.Interfaces.Tree.Search;
using Quest.Schema.Common.ModelLoad.Dependencies;
using Quest.Schema.Common.ModelLoad.Dependencies.Declarations.Types;
using Quest.Schema.Common.ObjectProperties.Collection.Common;
using Quest.Schema.Common.Types.Properties.Common;
using Quest.Schema.MSSQL.Interfaces;
using static Quest.Schema.MSSQL.Interfaces.ObjType;
using Quest.Schema.MSSQL.Interfaces.SystemTypes;
using Quest.Shared.MSSQL.Types;
using Quest.Shared.Memorizing;


namespace Quest.Schema.MSSQL.ModelLoad.Dependencies
{
	public sealed class DependLoadContext : DependLoadContext<PropertyHolderContext, DependLoadContext>
	{
		private const int MaxNameParts = 4;
		private const byte ServerLevel = 2;
		private const byte DatabaseLevel = 3;
		private const int ServerTypeIndex = 393216;
		private const int DatabaseTypeIndex = 589824;
		private const int SchemaTypeIndex = 34078720;
		private const string DefaultSchemaName = "dbo";

		private readonly ObjectCache<NativeTypes, DirectLink> m_systemTypes;
		public DependLoadContext(IDependLoadModel<PropertyHolderContext> model,
			PropertySet<Common.ModelLoad.Dependencies.Declarations.Types.ItemType<PropertyHolderContext, DependLoadContext>, IProperty<PropertyHolderContext, DependLoadContext>, PropertyDeclarationCollection<IProperty<PropertyHolderContext, DependLoadContext>, PropertyHolderContext>> set)
			: base(model, set)
		{
			// For each native type, the factory looks up a direct link from the search levels
			// string of that type's system descriptor; GetDirectLinkForNativeType reads through
			// this cache.
			m_systemTypes = new ObjectCache<NativeTypes, DirectLink>(type => Model.GetDirectLink(Model.HolderContext.SystemTypes.GetDescriptor(type).Content.SearchLevelsString, true));
		}

		public override bool ObjectIsSystem(int typeIndex)
		{
			return Define.IsSystem(typeIndex);
		}

		public override ITreeItem<string> ResolveQName(QName name, int typeIndex)
		{
			//SERVER.DATABASE.SCHEMA.OBJECT
			if (name.Count > MaxNameParts) return null;

			var current = Model.Tree;
			// nameId is the position of the server part, so it is negative when parts are left
			// out. For a two-part schema.object name it starts at -2, so server and database come
			// from the current context, the schema is name[0] and the object is name[1].
			int nameId = name.Count - MaxNameParts;
			if (nameId >= 0)
			{
				current = current.Children.FindItem(new SearchLevel<string>(name[nameId], ServerTypeIndex));
			}
			else
			{
				current = Model.GetCurrentByLevel(ServerLevel);
			}

			//Если не нашли, то ничего не выйдет.
			if (ReferenceEquals(current, null)) return null;

			nameId++;

			if (nameId >= 0)
			{
				current = current.Children.FindItem(new SearchLevel<string>(name[nameId], DatabaseTypeIndex));
			}
			else
			{
				current = Model.GetCurrentByLevel(DatabaseLevel);
			}

			//Если не нашли, то ничего не выйдет.
			if (ReferenceEquals(current, null)) return null;

			nameId++;


			//In Object scope?
			if (nameId >= 0)
			{
				current = current.Children.FindItem(new SearchLevel<string>(name[nameId], SchemaTypeIndex));
			}
			else//Use default schema
			{
				// With no schema part, only dbo is searched; other schemas are not tried.
				current = current.Children.FindItem(new SearchLevel<string>(DefaultSchemaName, SchemaTypeIndex));
			}

			//Если не нашли, то ничего не выйдет.
			if (ReferenceEquals(current, null)) return null;

			//Now search in Schema
			nameId++;
			// Only this last step uses the caller's typeIndex, so the object's kind decides which
			// child matches.
			current = current.Children.FindItem(new SearchLevel<string>(name[nameId], typeIndex));

			//Если не нашли, то ничего не выйдет.
			if (ReferenceEquals(current, null)) return null;

			return current;
		}

		public DirectLink GetDirectLinkForNativeType(NativeTypes type)
		{
			return m_systemTypes.GetValue(type);
		}
	}
}
