/*
 * Implements model creation for the MSSQL schema by forwarding every Create call to the
 * ModelLoadManager singleton, after narrowing the incoming model to the concrete generic single
 * model.
 */
using System;
using Quest.Schema.Common.Interfaces;
using Quest.Schema.Common.Interfaces.Model;
using Quest.Schema.Common.Interfaces.Options;
using Quest.Schema.Common.Interfaces.Snapshot;
using Quest.Schema.Common.ModelLoad;
using Quest.Schema.MSSQL.Interfaces;
using Quest.Shared.Processing;
using ModelConditions = Quest.Schema.Common.Interfaces.TwoPartDivisor<Quest.Schema.Common.Interfaces.IntervalDivisor<System.Version>, Quest.Schema.Common.Interfaces.ArrayDivisor<Quest.Schema.MSSQL.Interfaces.ServerEngineEditions>>;
using DependConditions = Quest.Schema.Common.Interfaces.TwoPartDivisor<Quest.Schema.Common.Interfaces.IntervalDivisor<System.Version>, Quest.Schema.Common.Interfaces.TwoPartDivisor<Quest.Schema.Common.Interfaces.ArrayDivisor<Quest.Schema.MSSQL.Interfaces.ServerEngineEditions>, Quest.Schema.Common.Interfaces.ArrayDivisor<Quest.Schema.MSSQL.Interfaces.Dependencies.DependLoadTypes>>>;

namespace Quest.Schema.MSSQL.ModelLoad
{
	sealed class ModelLoadServiceMSSQL : ModelLoadService
	{
		public override ISingleModel Create(ICallBack callback, FriendlyName friendlyName, SchemaSnapshot[] snapshots, ISingleModel model, OptionsStorage options)
		{
			// The cast requires the model to be a SingleModel built with the MSSQL model
			// conditions, dependency conditions and PropertyHolderContext. Any other model type
			// throws InvalidCastException, while a null model is passed on as null.
			return ModelLoadManager.Instance.CreateInstance(callback, friendlyName, snapshots, (Common.Model.SingleModel<ModelConditions, DependConditions, PropertyHolderContext>)model, options);
		}
	}
}
