/*
 * Extends the column loader for a narrower case: when both the column and its parent match fixed
 * type masks, the column's Body is taken from the parent's Body by the body parser, using the
 * column name. A missing parent body gives the column a null body. A parser failure is reported as
 * a model load message and does not stop the load.
 */
using System;
using Quest.Schema.Common.Interfaces;
using Quest.Schema.Common.Interfaces.ObjectProperties.PropertyValues;
using Quest.Schema.Common.Interfaces.Snapshot.Data;
using Quest.Schema.Common.ModelLoad.Declarations.ParentSearchers;
using Quest.Schema.Common.Interfaces.Model;
using Quest.Schema.Common.Interfaces.Messaging;
using Quest.Schema.MSSQL.Interfaces;
using Quest.Schema.MSSQL.Interfaces.Messages;
using Quest.Schema.MSSQL.Snapshot;

namespace Quest.Schema.MSSQL.ModelLoad.LoadModel.Declarations.Process.ObjectLoaders
{
    internal class ObjectLoaderColumnsMore9: ObjectLoaderColumns8
    {
        /// <summary>
        /// Loads part of the object
        /// </summary>
        /// <param name="reader">Source of the information</param>
        /// <param name="context">Load context</param>
        /// <param name="searchContext">Parent search context</param>
        /// <returns>Part of the object</returns>
        public override ILoadModelObject LoadObject(DataReader<FieldIndexes> reader, LoadContext context,
                                                    ParentSearchContext searchContext)
        {
            ILoadModelObject result = base.LoadObject(reader, context, searchContext);
            // Both masks must match; any other column is returned exactly as the base loader left
            // it, with its order index and default link.
            if (BitWorker.ContainsBitMask(result.TypeIndex, 8912901)
                && BitWorker.ContainsBitMask(result.Item.Parent.TypeIndex, 4325379))
            {
                var parent = result.Parent;
                var parentBody = parent.Properties.GetProperty(ObjProperty.Infos.Body);
                if (ReferenceEquals(parentBody , null))
                {
                    result.Properties.SetProperty(ObjProperty.Infos.Body, null);
                }
                else
                {
                    // Errors are caught here so that one body that cannot be parsed does not end
                    // loading of the column; in that case Body keeps its earlier value.
                    try
                    {
                        string body = context.BodyParser.GetComputedColumnBodyForTableValuedFunction(parentBody.Value, result.Name);
                        result.Properties.SetProperty(ObjProperty.Infos.Body, body);
                    }
                    catch (Exception)
                    {
                        Message message = new Message(SourcesLoader.GetComputedColumnBodyForTableFunctionFailed);
                        // The message names the parent, whose body could not be parsed, rather
                        // than the column itself.
                        message.Add(CommonMsgArguments.Obj, parent.GetSearchLevels());
                        context.Model.AddLoadMessage(message);
                    }
                }
            }

            return result;
        }
    }
}
