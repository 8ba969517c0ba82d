/*
 * Turns an imported ADO.NET destination component into an AstAdoNetDestinationNode. Translate
 * forwards to TranslateAdoNetDestination. That method applies the generic component properties
 * first, then registers the data paths and resolves the connection. It then copies the timeout,
 * batch and bulk-load settings, builds the destination as a table-or-view resource and finally
 * maps external columns onto the node's Columns.
 */
using Ixvatro.Biml.SsisEmitter.Model.Dataflow;
using Ixvatro.Biml.SsisEmitter.Translator;
using Ixvatro.Biml.SsisEmitter.X2Translator;
using Ixvatro.Biml.SsisImporter.Translator.Components;
using Ixvatro.Flow.FlowFramework.Model;
using Ixvatro.Languages.Biml;
using Ixvatro.Languages.Biml.Connection;
using Ixvatro.Languages.Biml.Transformation;
using Ixvatro.Languages.Biml.Transformation.Destination;

namespace Ixvatro.Biml.SsisImporter.Translator.Components.Destinations
{
    static class AdoNetDestinationTranslator
    {
        public static AstTransformationNode Translate(Component component, IFrameworkItem parentItem, IR.Context context)
        {
            return TranslateAdoNetDestination(component, parentItem, context);
        }

        internal static AstAdoNetDestinationNode TranslateAdoNetDestination(Component component, IFrameworkItem parentItem, IR.Context context)
        {
            var dataWriterDestination = new AstAdoNetDestinationNode(parentItem) { ForceDisableIncrementalChangeTracking = Utility.ForceDisableIncrementalChangeTracking };

            ComponentTranslator.Translate(context, component, dataWriterDestination);
            
            Utility.RegisterInputPaths(dataWriterDestination, component, context);
            // Only the first output is registered, and it becomes the node's error path, so the
            // component is expected to have at least one output.
            context.DataflowIdManager.RegisterOutputPath(context, 
                    component.outputs[0], dataWriterDestination.ErrorPath);

            // Each connection overwrites the previous assignment, so with several connections the
            // last one is kept; the as cast yields null when the translated reference is not an
            // ADO.NET connection node.
            foreach (var connection in component.connections)
            {
                dataWriterDestination.Connection =
                context.ConnectionManagerTranslator.TranslateReference(context, connection, dataWriterDestination) 
                    as AstAdoNetConnectionNode;
            }

            // Each setting passes the node's own default as the fallback value to
            // GetSsisPropertyValue.
            dataWriterDestination.Timeout = component.GetSsisPropertyValue("CommandTimeout", AstAdoNetDestinationNode.TimeoutDefaultValue);
            dataWriterDestination.BatchSize = component.GetSsisPropertyValue("BatchSize", AstAdoNetDestinationNode.BatchSizeDefaultValue);
            dataWriterDestination.UseFastLoadIfAvailable = component.GetSsisPropertyValue("UseBulkInsertWhenPossible", AstAdoNetDestinationNode.UseFastLoadIfAvailableDefaultValue);
            // The table name below is always read as a table reference, whether or not bulk
            // insert is used.
            var accessMode = DestinationAccessMode.OpenRowset;

            var tableOrViewName = component.GetSsisPropertyValue<string>("TableOrViewName");
            // The table name is passed with null for the two remaining inputs, so the resource
            // rests on TableOrViewName alone under the OpenRowset mode chosen above.
            dataWriterDestination.Destination = TaskResourceTranslator.GetQueryResource(context, dataWriterDestination, accessMode, tableOrViewName, null, null);

            DestinationUtility.ProcessExternalColumnMappings(dataWriterDestination, dataWriterDestination.Columns, component, context);
            return dataWriterDestination;
        }
    }

}
