/*
 * Holds two static ThreadSafeObjectHolder instances, each given a factory delegate that builds a
 * generator. The property loader generator is filled from six declaration sets. The script loader
 * generator is built around the property generator's Value and filled from two script declaration
 * sets. All eight fill calls use the same LoadDivisors.Conditions. Other code reaches both
 * generators only through the two static properties.
 */
using System;
using Quest.Schema.Common.ModelLoad.Declarations.PropertyLoaders;
using Quest.Schema.Common.ModelLoad.Declarations.ScriptLoaders;
using Quest.Schema.MSSQL.Interfaces;
using Quest.Schema.MSSQL.Interfaces.Divisors;
using Quest.Schema.MSSQL.ModelLoad.LoadModel.Declarations.Process;
using Quest.Schema.MSSQL.Snapshot;
using Quest.Schema.MSSQL.Snapshot.Declarations;
using Quest.Shared.Memorizing;
using LoadConditions = Quest.Schema.Common.Interfaces.TwoPartDivisor<Quest.Schema.Common.Interfaces.IntervalDivisor<System.Version>, Quest.Schema.Common.Interfaces.TwoPartDivisor<Quest.Schema.Common.Interfaces.ArrayDivisor<Quest.Schema.MSSQL.Interfaces.ServerEngineEditions>, Quest.Schema.Common.Interfaces.ArrayDivisor<Quest.Schema.Common.Interfaces.Snapshot.SnapshotLoadTypes>>>;
using ModelConditions = Quest.Schema.Common.Interfaces.TwoPartDivisor<Quest.Schema.Common.Interfaces.IntervalDivisor<System.Version>, Quest.Schema.Common.Interfaces.ArrayDivisor<Quest.Schema.MSSQL.Interfaces.ServerEngineEditions>>;

namespace Quest.Schema.MSSQL.ModelLoad.LoadModel.Declarations
{
	static class SetGenerators
	{
		public static ThreadSafeObjectHolder<PropertyLoaderTypeSetGenerator<LoadConditions, ModelConditions, PropertyHolderContext, FieldIndexes, LoadContext>> PropertyLoaderGenerator
		{
			[System.Diagnostics.DebuggerStepThrough]
			get { return ms_propertyLoaderGenerator; }
		}

		public static ThreadSafeObjectHolder<ScriptLoaderSetGenerator<LoadConditions, ModelConditions, PropertyHolderContext, FieldIndexes, LoadContext>> ScriptLoaderGenerator
		{
			[System.Diagnostics.DebuggerStepThrough]
			get { return ms_scriptLoaderGenerator; }
		}

		/// <summary>
		/// The property holder is assigned before the script holder because the script factory
		/// reads PropertyLoaderGenerator.Value. Swapping the two assignments could let that factory
		/// read a field that has not been set yet.
		/// </summary>
		static SetGenerators()
		{
			ms_propertyLoaderGenerator = new ThreadSafeObjectHolder<PropertyLoaderTypeSetGenerator<LoadConditions, ModelConditions, PropertyHolderContext, FieldIndexes, LoadContext>>
				(
					() =>
					{
						var generator = new PropertyLoaderTypeSetGenerator<LoadConditions, ModelConditions, PropertyHolderContext, FieldIndexes, LoadContext>();

						// Fill order is: type declarations (main types, then item types), then
						// property declarations (main, then item), then property load
						// declarations, and finally context-enabled properties. Every call writes
						// into the one generator.
						TypeDeclarations.ModelLoader.FillCommonMainTypes(LoadDivisors.Conditions, generator);
						TypeDeclarations.ModelLoader.FillCommonItemTypes(LoadDivisors.Conditions, generator);
						PropertyDeclarations.ModelLoader.FillMainTypes(LoadDivisors.Conditions, generator);
						PropertyDeclarations.ModelLoader.FillItemTypes(LoadDivisors.Conditions, generator);
						PropertyLoadDeclarations.ModelLoader.FillProperties(LoadDivisors.Conditions, generator);
						ContextEnabledDeclarations.ModelLoader.FillProperties(LoadDivisors.Conditions, generator);

						return generator;
					}
				);

			ms_scriptLoaderGenerator = new ThreadSafeObjectHolder<ScriptLoaderSetGenerator<LoadConditions, ModelConditions, PropertyHolderContext, FieldIndexes, LoadContext>>
				(
					() =>
					{
						// The script loader context wraps PropertyLoaderGenerator.Value, so
						// building the script generator also obtains the property generator
						// through its holder.
						var generator = new ScriptLoaderSetGenerator<LoadConditions, ModelConditions, PropertyHolderContext, FieldIndexes, LoadContext>(new ScriptLoaderContext<LoadConditions, ModelConditions, PropertyHolderContext, FieldIndexes, LoadContext>(PropertyLoaderGenerator.Value));

						// Script declarations are filled first, then the script loader content,
						// both into the same generator.
						LoadScriptsDeclarations.FillScripts(LoadDivisors.Conditions, generator);
						ScriptLoaderDeclarations.FillScriptLoadersContent(LoadDivisors.Conditions, generator);

						return generator;
					}
				);
		}

		/// <summary>
		/// This hides the field from debugger variable views, so the holder is seen through
		/// PropertyLoaderGenerator. The script field below does not carry this attribute.
		/// </summary>
		[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
		static readonly ThreadSafeObjectHolder<PropertyLoaderTypeSetGenerator<LoadConditions, ModelConditions, PropertyHolderContext, FieldIndexes, LoadContext>> ms_propertyLoaderGenerator;

		static readonly ThreadSafeObjectHolder<ScriptLoaderSetGenerator<LoadConditions, ModelConditions, PropertyHolderContext, FieldIndexes, LoadContext>> ms_scriptLoaderGenerator;
	}
}
