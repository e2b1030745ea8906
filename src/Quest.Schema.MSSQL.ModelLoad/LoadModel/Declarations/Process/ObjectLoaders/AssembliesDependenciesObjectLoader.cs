/*
 * Links each assembly to the assemblies it references while a model is being loaded. For each
 * reader row, the referencing assembly is found by its parent id, and the referenced one through
 * GetAbove. The base class resolves GetAbove by referenced id and the granular subclass by
 * reference name. When both are found, a Requires link is recorded on both objects. When only the
 * referencing assembly is found, a broken Requires link built from the reference name is added to
 * it. Rows whose referencing assembly cannot be found are skipped.
 */
using System;

using Quest.Schema.Common.Interfaces;
using Quest.Schema.Common.Interfaces.Dependencies;
using Quest.Schema.Common.Interfaces.Model;
using Quest.Schema.Common.Interfaces.Model.Dependencies;
using Quest.Schema.Common.ModelLoad.Declarations.IdLoaders;
using Quest.Schema.Common.ModelLoad.Declarations.NameLoaders;
using Quest.Schema.Common.ModelLoad.Declarations.ObjectLoaders;
using Quest.Schema.Common.ModelLoad.Load.Declarations.ParentSearchers;
using Quest.Schema.Common.ModelLoad.Declarations.PropertyLoaders;
using Quest.Schema.Common.Model;

using Quest.Schema.Common.Interfaces.Snapshot;
using Quest.Schema.Common.Interfaces.Snapshot.Data;
using Quest.Schema.Common.Interfaces.Tree.Search;

using Quest.Schema.Common.Types.Properties.Common;

using Quest.Shared.Processing;

using Quest.Schema.MSSQL.Interfaces;

using Quest.Schema.MSSQL.Snapshot;


namespace Quest.Schema.MSSQL.ModelLoad.LoadModel.Declarations.Process.ObjectLoaders
{
	/// <summary>
	/// Загрузчик объекта, распределяющий объекты сборки и её зависимости
	/// </summary>
	internal class AssembliesDependenciesObjectLoader :
		ObjectLoader<TwoPartDivisor<IntervalDivisor<Version>, TwoPartDivisor<ArrayDivisor<ServerEngineEditions>, ArrayDivisor<SnapshotLoadTypes>>>, TwoPartDivisor<IntervalDivisor<Version>, ArrayDivisor<ServerEngineEditions>>,
		PropertyHolderContext, FieldIndexes, LoadContext>
	{
		/// <summary>
		/// Nothing is set up here: this loader reads no properties, ids, names or parents of its
		/// own and only links objects it looks up in the model.
		/// </summary>
		protected override void InternalInitialize(PropertySet<ItemType<IProperty<TwoPartDivisor<IntervalDivisor<Version>, ArrayDivisor<ServerEngineEditions>>, PropertyHolderContext, FieldIndexes, LoadContext>,
			Common.ObjectProperties.Collection.Common.PropertyDeclarationCollection<IProperty<TwoPartDivisor<IntervalDivisor<Version>, ArrayDivisor<ServerEngineEditions>>, PropertyHolderContext,
			FieldIndexes, LoadContext>, PropertyHolderContext>>, IProperty<TwoPartDivisor<IntervalDivisor<Version>, ArrayDivisor<ServerEngineEditions>>, PropertyHolderContext, FieldIndexes,
			LoadContext>, Common.ObjectProperties.Collection.Common.PropertyDeclarationCollection<IProperty<TwoPartDivisor<IntervalDivisor<Version>, ArrayDivisor<ServerEngineEditions>>, PropertyHolderContext,
				FieldIndexes, LoadContext>, PropertyHolderContext>> set,
				IdLoader<TwoPartDivisor<IntervalDivisor<Version>, ArrayDivisor<ServerEngineEditions>>, PropertyHolderContext, FieldIndexes, LoadContext> idLoader,
				NameLoader<TwoPartDivisor<IntervalDivisor<Version>, ArrayDivisor<ServerEngineEditions>>, PropertyHolderContext, FieldIndexes, LoadContext> nameLoader, ParentSearcher<TwoPartDivisor<IntervalDivisor<Version>,
				ArrayDivisor<ServerEngineEditions>>, PropertyHolderContext, FieldIndexes, LoadContext> parentSearcher, int extraExtension)
		{
		}

		public override void LoadObjects(ICanceling cancel, DataReader<FieldIndexes> reader, LoadContext context)
		{
			while (reader.Read())
			{
				// Cancellation is checked once per row, and returning early keeps the links
				// already added for earlier rows.
				if (cancel.IsAborted)
					return ;

				var assemblyObject = context.Model.GetObject(context.GetObjectById(ModelEntityKind.Assembly, reader.GetValue<int>(Fields.AssemblyDependencies.parent_id)));
				var dependencyObject = this.GetAbove(context, reader);

				// With no referencing assembly there is nothing to attach a link to, so the row is
				// dropped and no link is made.
				if (assemblyObject.IsNull())
					continue;

				if (!dependencyObject.IsNull())
				{
					// The referencing assembly's Above list holds what it requires. The referenced
					// assembly's Under list holds what requires it. Both get a Requires entry so
					// the link can be followed from either side.
					var depend = new Depend(dependencyObject.GetDirectLink(), new DependType(DependencyTypes.Requires));

					assemblyObject.Depends.Above.Add(depend);
					// SaveDepends follows each Add, so every object's change is saved row by row
					// rather than once at the end.
					assemblyObject.SaveDepends();

					var under = new Depend(assemblyObject.GetDirectLink(), new DependType(DependencyTypes.Requires));

					dependencyObject.Depends.Under.Add(under);
					dependencyObject.SaveDepends();
				}
				else
				{
					// The referenced assembly could not be found, so a search path is built from
					// the reference name alone, starting at the minimum level for external
					// assembly dependencies.
					var searchLevels = new SearchLevels<string>(SearchLevels.AssemblyExternalDependencyMinLevel,
						new SearchLevel<string>[]
							{
								new SearchLevel<string>(reader.GetValue<String>(Fields.AssemblyDependencies.reference), ModelEntityKind.Assembly)
							});

					var dependType = new DependType(DependencyTypes.Requires);
					// IsBroken records that the required assembly could not be resolved during
					// loading.
					dependType.IsBroken = true;

					var depend = new Depend(context.Model.GetDirectLink(searchLevels, true), dependType);

					assemblyObject.Depends.Above.Add(depend);
					// Only the referencing side is updated here, because no object exists to hold
					// the reverse link.
					assemblyObject.SaveDepends();
				}
			}
		}

		/// <summary>
		/// Возвращает объект более высокого уровня
		/// </summary>
		/// <param name="context">данные о куске загружаемой модели</param>
		/// <param name="reader">Читатель данных</param>
		protected virtual ILoadModelObject GetAbove(LoadContext context, DataReader<FieldIndexes> reader)
		{
			// The ref_id column is taken as the id of the referenced assembly in the current load
			// context.
			return context.Model.GetObject(context.GetObjectById(ModelEntityKind.Assembly, reader.GetValue<int>(Fields.AssemblyDependencies.ref_id)));
		}
	}

	/// <summary>
	/// Гранулярный загрузчик объекта, распределяющий объекты сборки и её зависимости
	/// </summary>
	internal sealed class AssembliesDependenciesObjectLoaderGranular : AssembliesDependenciesObjectLoader
	{
		/// <summary>
		/// Возвращает объект более высокого уровня
		/// </summary>
		/// <param name="context">данные о куске загружаемой модели</param>
		/// <param name="reader">Читатель данных</param>
		protected override ILoadModelObject GetAbove(LoadContext context, DataReader<FieldIndexes> reader)
		{
			// The granular variant ignores ids and searches the model by reference name, using the
			// same search levels the broken branch uses. So in granular loading, a row reaches
			// that branch only when no assembly with that name is found.
			return
				context.Model.GetObject(new SearchLevels<string>(SearchLevels.AssemblyExternalDependencyMinLevel,
					new SearchLevel<string>[]
						{
							new SearchLevel<string>(reader.GetValue<String>(Fields.AssemblyDependencies.reference), ModelEntityKind.Assembly)
						}));
		}
	}
}
