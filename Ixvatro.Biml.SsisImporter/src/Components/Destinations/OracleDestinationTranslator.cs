/*
 * Converts the Oracle destination component, identified by one GUID, into an Oracle destination
 * node. After shared translation it registers the input paths and makes the first output the error
 * output. It then resolves the connection and copies the load options, each falling back to a
 * default defined on the node type. Last come the code page, the table name and the external
 * column mappings.
 */
using System.Text;
using Ixvatro.Languages.Biml.Connection;
using Ixvatro.Languages.Biml.Task;
using Ixvatro.Languages.Biml.Transformation;
using Ixvatro.Languages.Biml.Transformation.Destination;
using Ixvatro.Biml.SsisImporter.IR;
using Ixvatro.Biml.SsisImporter.Translator.PlugIns;

namespace Ixvatro.Biml.SsisImporter.Translator.Components.Destinations
{
    internal static class OracleDestinationTranslator
    {
        [ComponentTranslatorMapping("{96F6C478-E5BE-45A4-B39A-055F9787CCD4}")]
        public static AstTransformationNode Translate(Ixvatro.Biml.SsisEmitter.Model.Dataflow.Component component, Ixvatro.Flow.FlowFramework.Model.IFrameworkItem parentItem, Context context)
        {
            return TranslateOracleDestination(component, parentItem, context);
        }

        internal static AstOracleDestinationNode TranslateOracleDestination(Ixvatro.Biml.SsisEmitter.Model.Dataflow.Component component, Ixvatro.Flow.FlowFramework.Model.IFrameworkItem parentItem, Context context)
        { 
            AstOracleDestinationNode astOracleDestinationNode = new AstOracleDestinationNode(parentItem)
            {
                ForceDisableIncrementalChangeTracking = Utility.ForceDisableIncrementalChangeTracking
            };

            ComponentTranslator.Translate(context, component, astOracleDestinationNode);

            Utility.RegisterInputPaths(astOracleDestinationNode, component, context);
            // outputs[0] is read unconditionally as the error output, so the component needs at
            // least one output.
            context.DataflowIdManager.RegisterOutputPath(context, component.outputs[0], astOracleDestinationNode.ErrorOutput);

            foreach (Ixvatro.Biml.SsisEmitter.Model.Dataflow.Connection connection in component.connections)
            {
                // With several connections the last one wins. The as cast yields null for a
                // reference that is not an Oracle connection.
                astOracleDestinationNode.Connection = context.ConnectionManagerTranslator.TranslateReference(context, connection, astOracleDestinationNode) as AstOracleConnectionNode;
            }

            // Each option reads its SSIS property and takes the matching default on
            // AstOracleDestinationNode when the property is absent.
            astOracleDestinationNode.UseFastLoadIfAvailable = Utility.GetSsisPropertyValue(component, "FastLoad", AstOracleDestinationNode.UseFastLoadIfAvailableDefaultValue);
            astOracleDestinationNode.MaximumErrorCount = Utility.GetSsisPropertyValue(component, "MaxErrors", AstOracleDestinationNode.MaximumErrorCountDefaultValue);
            astOracleDestinationNode.UseParallelLoad = Utility.GetSsisPropertyValue(component, "Parallel", AstOracleDestinationNode.UseParallelLoadDefaultValue);
            astOracleDestinationNode.UseNoLogging = Utility.GetSsisPropertyValue(component, "NoLogging", AstOracleDestinationNode.UseNoLoggingDefaultValue);
            astOracleDestinationNode.TransferBufferSize = Utility.GetSsisPropertyValue(component, "TransferBufferSize", AstOracleDestinationNode.TransferBufferSizeDefaultValue);
            astOracleDestinationNode.BatchSize = Utility.GetSsisPropertyValue(component, "BatchSize", AstOracleDestinationNode.BatchSizeDefaultValue);
            astOracleDestinationNode.TransactionSize = Utility.GetSsisPropertyValue(component, "TransactionSize", AstOracleDestinationNode.TransactionSizeDefaultValue);
            astOracleDestinationNode.LobChunkSize = Utility.GetSsisPropertyValue(component, "LobChunkSize", AstOracleDestinationNode.LobChunkSizeDefaultValue);

            // The code page is kept only if it is nonzero and not the process default. With a
            // default of 1252, a stored 1252 is dropped and 1251 is kept.
            int defaultCodePage = Utility.GetSsisPropertyValue(component, "DefaultCodePage", 0);
            if ((defaultCodePage != 0) && (defaultCodePage != Encoding.Default.CodePage))
            {
                astOracleDestinationNode.DefaultCodePage = defaultCodePage;
            }

            // A missing TableName leaves Table null. Like the node itself, the table node takes
            // the global incremental change tracking flag.
            string tableName = Utility.GetSsisPropertyValue<string>(component, "TableName", null);
            astOracleDestinationNode.Destination = new AstUnmanagedTableResourceNode(astOracleDestinationNode) { Table = tableName, ForceDisableIncrementalChangeTracking = Utility.ForceDisableIncrementalChangeTracking };

            // Called after the connection and table are in place on the node.
            DestinationUtility.ProcessExternalColumnMappings(astOracleDestinationNode, astOracleDestinationNode.Columns, component, context);

            return astOracleDestinationNode;
        }
    }
}
