/*
 * Reads rows that describe rules and defaults from a data reader and adds each one to the model
 * under its parent. InternalInitialize stores the id, name and parent helpers and picks the item
 * types for rules and defaults, so it has to run before LoadObjects. LoadObjects shares one
 * ParentSearchContext across all rows. For each row, LoadObject resolves the parent,
 * CreateRuleOrDefault chooses the item type from the row's type column and registers the new
 * object by id, and then the object's properties are filled and saved.
 */
using ObjectLoaders = Quest.Schema.Common.ModelLoad.Declarations.ObjectLoaders;

using Quest.Schema.Common.ModelLoad.Declarations.IdLoaders;
using Quest.Schema.Common.ModelLoad.Declarations.NameLoaders;
using Quest.Schema.Common.ModelLoad.Declarations.ParentSearchers;
using Quest.Schema.Common.ModelLoad.Load.Declarations.ParentSearchers;
using Quest.Schema.Common.ModelLoad.Declarations.PropertyLoaders;
using Quest.Schema.Common.ObjectProperties.Collection.Common;
using Quest.Schema.Common.Types.Properties.Common;
using Quest.Schema.MSSQL.Interfaces;
using Quest.Schema.MSSQL.Snapshot;

namespace Quest.Schema.MSSQL.ModelLoad.LoadModel.Declarations.Process.ObjectLoaders
{
	using Quest.Schema.Common.Interfaces;
	using System;
	using Quest.Schema.Common.Interfaces.Model;
	using Quest.Schema.Common.Interfaces.Scripts;
	using Quest.Schema.Common.Interfaces.Snapshot;
	using Quest.Schema.Common.Interfaces.Snapshot.Data;
	using Quest.Shared.Processing;
	
	class ObjectLoaderRulesAndDefaults : ObjectLoaders::ObjectLoader<TwoPartDivisor<IntervalDivisor<Version>, TwoPartDivisor<ArrayDivisor<ServerEngineEditions>, ArrayDivisor<SnapshotLoadTypes>>>, TwoPartDivisor<IntervalDivisor<Version>, ArrayDivisor<ServerEngineEditions>>, PropertyHolderContext, FieldIndexes, LoadContext>
	{
		#region · Static ·

		/// <summary>
		/// This method is static and receives every helper as a parameter, so it needs no loader
		/// instance. It reads the id and name before the type column. The chosen item type is
		/// returned through selectedItemType so that the caller can fill the properties that match
		/// it.
		/// </summary>
		internal static ILoadModelObject CreateRuleOrDefault(DataReader<FieldIndexes> reader, LoadContext context, ScriptInfo script, ParentSearchContext searchContext, IdLoader<TwoPartDivisor<IntervalDivisor<Version>, ArrayDivisor<ServerEngineEditions>>, PropertyHolderContext, FieldIndexes, LoadContext> idLoader, NameLoader<TwoPartDivisor<IntervalDivisor<Version>, ArrayDivisor<ServerEngineEditions>>, PropertyHolderContext, FieldIndexes, LoadContext> nameLoader, ItemType<IProperty<TwoPartDivisor<IntervalDivisor<Version>, ArrayDivisor<ServerEngineEditions>>, PropertyHolderContext, FieldIndexes, LoadContext>, PropertyDeclarationCollection<IProperty<TwoPartDivisor<IntervalDivisor<Version>, ArrayDivisor<ServerEngineEditions>>, PropertyHolderContext, FieldIndexes, LoadContext>, PropertyHolderContext>> ruleType, ItemType<IProperty<TwoPartDivisor<IntervalDivisor<Version>, ArrayDivisor<ServerEngineEditions>>, PropertyHolderContext, FieldIndexes, LoadContext>, PropertyDeclarationCollection<IProperty<TwoPartDivisor<IntervalDivisor<Version>, ArrayDivisor<ServerEngineEditions>>, PropertyHolderContext, FieldIndexes, LoadContext>, PropertyHolderContext>> defaultType, out ItemType<IProperty<TwoPartDivisor<IntervalDivisor<Version>, ArrayDivisor<ServerEngineEditions>>, PropertyHolderContext, FieldIndexes, LoadContext>, PropertyDeclarationCollection<IProperty<TwoPartDivisor<IntervalDivisor<Version>, ArrayDivisor<ServerEngineEditions>>, PropertyHolderContext, FieldIndexes, LoadContext>, PropertyHolderContext>> selectedItemType)
		{
			int[] id = idLoader.GetId(reader, context);
			string name = nameLoader.GetName(reader, context, script, searchContext);
			string type = reader.GetValue<string>(Fields.RulesAndDefaults.type);
			// Trailing spaces are trimmed so that a padded value still matches; for example "R "
			// becomes "R" and selects ruleType. Any other value, including an empty string, throws
			// before anything is added to the model.
			switch (type.TrimEnd())
			{
				case "R": selectedItemType = ruleType; break;
				case "D": selectedItemType = defaultType; break;
				default: throw new NotSupportedException("Wrong logical branch!");
			}
			// The object is created under searchContext.Parent, which is the parent found by the
			// search that LoadObject runs before this call. It is stored under the index of the
			// chosen item type and carries the name read earlier.
			ILoadModelObject result = context.Model.Add(searchContext.Parent, selectedItemType.Index, name);
			// Registers the new item under the id array read from the row, so that later lookups
			// by that id find this rule or default.
			context.AddObjectToIdDictionary(result.Item, id);
			return result;
		}
		#endregion

		#region · Override ·

		/// <summary>
		/// Each row is read, created, filled and saved before the next row is read.
		/// </summary>
		public override void LoadObjects(ICanceling cancel, DataReader<FieldIndexes> reader, LoadContext context)
		{
			// A single search context serves the whole reader, so any state the parent searcher
			// keeps in it carries over from one row to the next.
			ParentSearchContext searchContext = new ParentSearchContext(context.Model);
			while (reader.Read())
			{
				// Cancellation is checked once per row, after Read has advanced. When it is
				// aborted, the current row is skipped, and objects from earlier rows stay in the
				// model with their properties already saved.
				if (cancel.IsAborted)
				{
					return;
				}
				ILoadModelObject obj = LoadObject(reader, context, searchContext);
				obj.SaveProperties();
			}
		}

		private ILoadModelObject LoadObject(DataReader<FieldIndexes> reader, LoadContext context, ParentSearchContext searchContext)
		{
			// This call has to come before CreateRuleOrDefault, because that method takes the
			// parent from the search context that this call updates.
			m_parentSearcher.GetParent(reader, context, searchContext);
			ItemType<IProperty<TwoPartDivisor<IntervalDivisor<Version>, ArrayDivisor<ServerEngineEditions>>, PropertyHolderContext, FieldIndexes, LoadContext>, PropertyDeclarationCollection<IProperty<TwoPartDivisor<IntervalDivisor<Version>, ArrayDivisor<ServerEngineEditions>>, PropertyHolderContext, FieldIndexes, LoadContext>, PropertyHolderContext>> selectedItemType;
			ILoadModelObject obj = CreateRuleOrDefault(reader, context, ScriptInfo, searchContext, m_idLoader, m_nameLoader, m_rule, m_default, out selectedItemType);
			// Uses the property declarations of the type chosen for this row, so rules and
			// defaults are filled from their own declarations.
			FillObjectProperties(reader, obj, context, selectedItemType.Properties);
			return obj;
		}

		/// <summary>
		/// The method does nothing by default, so unless a subclass overrides it, objects carry
		/// only their id, name and parent.
		/// </summary>
		protected virtual void FillObjectProperties(DataReader<FieldIndexes> reader, ILoadModelObject obj, LoadContext context, PropertyDeclarationCollection<IProperty<TwoPartDivisor<IntervalDivisor<Version>, ArrayDivisor<ServerEngineEditions>>, PropertyHolderContext, FieldIndexes, LoadContext>, PropertyHolderContext> properties) { }

		protected override void InternalInitialize(
			PropertySet<ItemType<IProperty<TwoPartDivisor<IntervalDivisor<Version>, ArrayDivisor<ServerEngineEditions>>, PropertyHolderContext, FieldIndexes, LoadContext>, PropertyDeclarationCollection<IProperty<TwoPartDivisor<IntervalDivisor<Version>, ArrayDivisor<ServerEngineEditions>>, PropertyHolderContext, FieldIndexes, LoadContext>, PropertyHolderContext>>, IProperty<TwoPartDivisor<IntervalDivisor<Version>, ArrayDivisor<ServerEngineEditions>>, PropertyHolderContext, FieldIndexes, LoadContext>, PropertyDeclarationCollection<IProperty<TwoPartDivisor<IntervalDivisor<Version>, ArrayDivisor<ServerEngineEditions>>, PropertyHolderContext, FieldIndexes, LoadContext>, PropertyHolderContext>> set, IdLoader<TwoPartDivisor<IntervalDivisor<Version>, ArrayDivisor<ServerEngineEditions>>, PropertyHolderContext, FieldIndexes, LoadContext> idLoader, NameLoader<TwoPartDivisor<IntervalDivisor<Version>, ArrayDivisor<ServerEngineEditions>>, PropertyHolderContext, FieldIndexes, LoadContext> nameLoader, ParentSearcher<TwoPartDivisor<IntervalDivisor<Version>, ArrayDivisor<ServerEngineEditions>>, PropertyHolderContext, FieldIndexes, LoadContext> parentSearcher, int extraExtension)
		{
			m_idLoader = idLoader;
			m_nameLoader = nameLoader;
			m_parentSearcher = parentSearcher;
			// Only the first item type of each object type is used, so each rule or default row
			// maps to exactly one item type.
			m_default = set.GetObject(ObjType.Types.Default).ItemTypes[0];
			m_rule = set.GetObject(ObjType.Types.Rule).ItemTypes[0];
		}

		#endregion

		#region · Fields ·

		/// <summary>
		/// These fields are assigned only in InternalInitialize and stay null until it runs.
		/// </summary>
		private ItemType<IProperty<TwoPartDivisor<IntervalDivisor<Version>, ArrayDivisor<ServerEngineEditions>>, PropertyHolderContext, FieldIndexes, LoadContext>, PropertyDeclarationCollection<IProperty<TwoPartDivisor<IntervalDivisor<Version>, ArrayDivisor<ServerEngineEditions>>, PropertyHolderContext, FieldIndexes, LoadContext>, PropertyHolderContext>> m_default;
		private ItemType<IProperty<TwoPartDivisor<IntervalDivisor<Version>, ArrayDivisor<ServerEngineEditions>>, PropertyHolderContext, FieldIndexes, LoadContext>, PropertyDeclarationCollection<IProperty<TwoPartDivisor<IntervalDivisor<Version>, ArrayDivisor<ServerEngineEditions>>, PropertyHolderContext, FieldIndexes, LoadContext>, PropertyHolderContext>> m_rule;
		private IdLoader<TwoPartDivisor<IntervalDivisor<Version>, ArrayDivisor<ServerEngineEditions>>, PropertyHolderContext, FieldIndexes, LoadContext> m_idLoader;
		private NameLoader<TwoPartDivisor<IntervalDivisor<Version>, ArrayDivisor<ServerEngineEditions>>, PropertyHolderContext, FieldIndexes, LoadContext> m_nameLoader;
		private ParentSearcher<TwoPartDivisor<IntervalDivisor<Version>, ArrayDivisor<ServerEngineEditions>>, PropertyHolderContext, FieldIndexes, LoadContext> m_parentSearcher;
		#endregion
	}
}
