/*
 * Turns trigger event rows into TriggerEvent values. Each value gets an EventTypes built from the
 * row's integer event code and a TriggerEventOrder built from its one-letter ordering code. The
 * list passed to FillObjectMultiLineProperties is stored unchanged as the object's TriggerEvents
 * property. The DDL and DML subclasses differ only in the field index set they pass in, so one
 * conversion routine reads both result layouts.
 */
using System;
using System.Collections.Generic;
using Quest.Schema.Common.Interfaces;
using Quest.Schema.Common.Interfaces.Model;
using Quest.Schema.Common.Interfaces.Scripts;
using Quest.Schema.Common.Interfaces.Snapshot.Data;
using Quest.Schema.Common.ModelLoad.Declarations.ObjectLoaders;
using Quest.Schema.Common.ModelLoad.Declarations.ParentSearchers;
using Quest.Schema.MSSQL.Interfaces;
using Quest.Schema.MSSQL.Snapshot;
using Quest.Schema.MSSQL.Interfaces.Enums;
using LoadDivisor = Quest.Schema.Common.Interfaces.TwoPartDivisor<Quest.Schema.Common.Interfaces.IntervalDivisor<System.Version>, Quest.Schema.Common.Interfaces.TwoPartDivisor<Quest.Schema.Common.Interfaces.ArrayDivisor<Quest.Schema.MSSQL.Interfaces.ServerEngineEditions>, Quest.Schema.Common.Interfaces.ArrayDivisor<Quest.Schema.Common.Interfaces.Snapshot.SnapshotLoadTypes>>>;
using ServerDivisor = Quest.Schema.Common.Interfaces.TwoPartDivisor<Quest.Schema.Common.Interfaces.IntervalDivisor<System.Version>, Quest.Schema.Common.Interfaces.ArrayDivisor<Quest.Schema.MSSQL.Interfaces.ServerEngineEditions>>;

namespace Quest.Schema.MSSQL.ModelLoad.LoadModel.Declarations.Process.ObjectLoaders
{
	class ObjectLoaderTriggerEvents : ObjectLoaderMultilinePropertyBase<TriggerEvent, LoadDivisor, ServerDivisor, PropertyHolderContext, FieldIndexes, LoadContext>
	{
		/// <summary>
		/// Supplies the column positions of event_type and event_order_type. This lets one reader
		/// handle both the DDL and the DML result shapes.
		/// </summary>
		private readonly ITriggerEventsFieldIndexes m_fieldIndexes;

		public ObjectLoaderTriggerEvents(ITriggerEventsFieldIndexes fieldIndexes)
		{
			m_fieldIndexes = fieldIndexes;
		}

		protected override void FillObjectMultiLineProperties(ILoadModelObject obj, List<TriggerEvent> list, DataReader<FieldIndexes> reader, LoadContext context, ScriptInfo script)
		{
			obj.Properties.SetProperty(ObjProperty.Infos.TriggerEvents, list);
		}

		protected override TriggerEvent LoadValue(ParentSearchContext parentContext, DataReader<FieldIndexes> reader, LoadContext context, ScriptInfo scriptInfo)
		{
			return new TriggerEvent
			{
				Type = ReadEventType(reader),
				Order = ReadOrder(reader)
			};
		}

		private TriggerEventOrder ReadOrder(DataReader<FieldIndexes> reader)
		{
			string eventOrdering = reader.GetValue<string>(m_fieldIndexes.event_order_type);
			// Only the codes N, F and L are accepted. Any other value, including null, falls to
			// the default branch and throws, so an unknown ordering stops the load instead of
			// being given a default.
			switch (eventOrdering)
			{
				case "N":
					return TriggerEventOrder.None;
				case "F":
					return TriggerEventOrder.First;
				case "L":
					return TriggerEventOrder.Last;
				default:
					throw new ApplicationException("Not supported trigger event sub type detected");
			}
		}

		private EventTypes ReadEventType(DataReader<FieldIndexes> reader)
		{
			int eventType = reader.GetValue<int>(m_fieldIndexes.event_type);
			// Enum.ToObject does not check the value. An integer with no named EventTypes member
			// is still returned, carrying that raw number.
			return (EventTypes)Enum.ToObject(typeof(EventTypes), eventType);
		}
	}

	sealed class ObjectLoaderDDLTriggerEvents : ObjectLoaderTriggerEvents
	{
		public ObjectLoaderDDLTriggerEvents()
			: base(Fields.AllDDLTriggersEvents.Instance)
		{
		}
	}

	sealed class ObjectLoaderDMLTriggerEvents : ObjectLoaderTriggerEvents
	{
		public ObjectLoaderDMLTriggerEvents()
			: base(Fields.AllDMLTriggersEvents.Instance)
		{
		}
	}
}
