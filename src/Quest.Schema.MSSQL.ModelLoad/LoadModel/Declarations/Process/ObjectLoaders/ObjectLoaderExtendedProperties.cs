/*
 * Loads one extended-property row into the model. The parent searcher places the row first. Rows
 * with no parent are either dropped silently or reported as a load failure. Any other row becomes
 * a named item under its parent, and its properties are then filled. InternalInitialize must run
 * before LoadObject, because it caches the item type and property loaders that LoadObject relies
 * on.
 */
using Quest.Schema.Common.Interfaces;
using Quest.Schema.Common.Interfaces.Messaging;
using Quest.Schema.Common.Interfaces.Model;
using Quest.Schema.Common.Interfaces.Snapshot.Data;
using Quest.Schema.Common.Interfaces.Tree;
using Quest.Schema.Common.ModelLoad.Declarations.IdLoaders;
using Quest.Schema.Common.ModelLoad.Declarations.NameLoaders;
using Quest.Schema.Common.ModelLoad.Declarations.ObjectLoaders;
using Quest.Schema.Common.ModelLoad.Declarations.ParentSearchers;
using Quest.Schema.Common.ModelLoad.Declarations.PropertyLoaders;
using Quest.Schema.Common.ModelLoad.Load.Declarations.ParentSearchers;
using Quest.Schema.Common.ObjectProperties.Collection.Common;
using Quest.Schema.Common.Types.Properties.Common;
using Quest.Schema.MSSQL.Interfaces;
using Quest.Schema.MSSQL.Interfaces.Messages;
using Quest.Schema.MSSQL.Snapshot;
using LoadCondition = Quest.Schema.Common.Interfaces.TwoPartDivisor<Quest.Schema.Common.Interfaces.IntervalDivisor<System.Version>, Quest.Schema.Common.Interfaces.TwoPartDivisor<Quest.Schema.Common.Interfaces.ArrayDivisor<Quest.Schema.MSSQL.Interfaces.ServerEngineEditions>, Quest.Schema.Common.Interfaces.ArrayDivisor<Quest.Schema.Common.Interfaces.Snapshot.SnapshotLoadTypes>>>;
using Condition = Quest.Schema.Common.Interfaces.TwoPartDivisor<Quest.Schema.Common.Interfaces.IntervalDivisor<System.Version>, Quest.Schema.Common.Interfaces.ArrayDivisor<Quest.Schema.MSSQL.Interfaces.ServerEngineEditions>>;

namespace Quest.Schema.MSSQL.ModelLoad.LoadModel.Declarations.Process.ObjectLoaders
{
	////////////////////////////////////////////////////////////////////////////////////////////////////
	internal class ObjectLoaderExtendedProperties : CommonObjectLoaderBase<LoadCondition, Condition, PropertyHolderContext, FieldIndexes, LoadContext>
	{

		/// <summary>
		/// Set in InternalInitialize to the first item type of MainType; its Index picks the kind
		/// of node that is added to the model.
		/// </summary>
		private ItemType<IProperty<Condition, PropertyHolderContext, FieldIndexes, LoadContext>
			, PropertyDeclarationCollection<IProperty<Condition, PropertyHolderContext, FieldIndexes, LoadContext>, PropertyHolderContext>>
			m_itemType ;

		/// <summary>
		/// The property loaders for m_itemType, cached once so that each row reuses them in
		/// FillObject.
		/// </summary>
		private PropertyDeclarationCollection<IProperty<Condition, PropertyHolderContext, FieldIndexes, LoadContext>, PropertyHolderContext>
			m_propertyLoaders ;

		/////////////////////////////////////////////////////////////////////////////////////////
		public override ILoadModelObject LoadObject(DataReader<FieldIndexes> reader
			, LoadContext context, ParentSearchContext searchContext)
		{
			// The return value is ignored; the parent is read back from searchContext, so the
			// searcher must store its result there.
			ParentSearcher.GetParent(reader, context, searchContext) ;
			ITreeItem<string> parent = searchContext.Parent ;
			
			if (ReferenceEquals(parent, null))
			{
				// This row kind is skipped with no message. For example, obj_class 7 with minor_id
				// 384000 returns null here, while minor_id 383999 goes on to the failure message
				// below.
				if (reader.GetValue<int>(Fields.ExtendedProperties.obj_class) == 7 && reader.GetValue<int>(Fields.ExtendedProperties.minor_id) >= 384000)
					return null ;

				// Every other parentless row adds a LoadExtendedPropertyFailed message that
				// carries the property name, and then yields no object.
				Message msg = new Message(SourcesLoader.LoadExtendedPropertyFailed) ;
				msg.Add(Quest.Schema.Common.Interfaces.CommonMsgArguments.ObjName, reader.GetValue<string>(Fields.ExtendedProperties.name)) ;
				context.AddMessage(msg) ;
				return null ;
			}

			// The name is resolved only after a parent is known, and the same searchContext is
			// passed to the name loader.
			string name = NameLoader.GetName(reader, context, ScriptInfo, searchContext) ;
			// The new model node is created under the found parent with the cached item type
			// index.
			ILoadModelObject result = context.Model.Add(parent, m_itemType.Index, name) ;
			
			// The properties are filled from the same reader row with the cached loaders, and the
			// filled node is returned.
			FillObject(reader, result, context, m_propertyLoaders) ;
			return result ;
		}

		/////////////////////////////////////////////////////////////////////////////////////////
		protected override void InternalInitialize(PropertySet<ItemType<IProperty<Condition, PropertyHolderContext, FieldIndexes, LoadContext>
				, PropertyDeclarationCollection<IProperty<Condition, PropertyHolderContext, FieldIndexes, LoadContext>, PropertyHolderContext>>
			, IProperty<Condition, PropertyHolderContext, FieldIndexes, LoadContext>
			, PropertyDeclarationCollection<IProperty<Condition, PropertyHolderContext, FieldIndexes, LoadContext>, PropertyHolderContext>> set 
			, IdLoader<Condition, PropertyHolderContext, FieldIndexes, LoadContext> idLoader
			, NameLoader<Condition, PropertyHolderContext, FieldIndexes, LoadContext> nameLoader
			, ParentSearcher<Condition, PropertyHolderContext, FieldIndexes, LoadContext> parentSearcher
			, int extraExtension)
		{
			// The base setup runs first, and then this class adds its own cached state.
			base.InternalInitialize(set, idLoader, nameLoader, parentSearcher, extraExtension) ;
			// Only the first item type is used, so this loader never creates objects of any other
			// item type of MainType.
			m_itemType = MainType.ItemTypes[0] ;
			m_propertyLoaders = GetPropertyLoaders(m_itemType) ;
		}
	}
}
