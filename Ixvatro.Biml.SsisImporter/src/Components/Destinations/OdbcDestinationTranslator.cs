/*
 * Converts the ODBC destination component, identified by one GUID, into an ODBC destination node.
 * After shared translation it registers the input paths and the first output as the error output.
 * It then resolves the connection, copies the load settings, code page and table name, and finally
 * maps external columns. Integer settings from the component are folded into booleans or two-way
 * choices, so a value outside the expected pair falls to one side.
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
    internal static class OdbcDestinationTranslator
    {
        [ComponentTranslatorMapping("{074B8736-CD73-40A5-822E-888215AF57DA}")]
        public static AstTransformationNode Translate(Ixvatro.Biml.SsisEmitter.Model.Dataflow.Component component, Ixvatro.Flow.FlowFramework.Model.IFrameworkItem parentItem, Context context)
        {
            return TranslateOdbcDestination(component, parentItem, context);
        }

        internal static AstOdbcDestinationNode TranslateOdbcDestination(Ixvatro.Biml.SsisEmitter.Model.Dataflow.Component component, Ixvatro.Flow.FlowFramework.Model.IFrameworkItem parentItem, Context context)
        {
            AstOdbcDestinationNode astOdbcDestinationNode = new AstOdbcDestinationNode(parentItem)
            {
                ForceDisableIncrementalChangeTracking = Utility.ForceDisableIncrementalChangeTracking
            };

            ComponentTranslator.Translate(context, component, astOdbcDestinationNode);

            Utility.RegisterInputPaths(astOdbcDestinationNode, component, context);
            // The first output becomes the node's error output. The component must have at least
            // one output, because outputs[0] is read without a check.
            context.DataflowIdManager.RegisterOutputPath(context, component.outputs[0], astOdbcDestinationNode.ErrorOutput);

            foreach (Ixvatro.Biml.SsisEmitter.Model.Dataflow.Connection connection in component.connections)
            {
                // Each connection overwrites the last. A translated reference that is not an ODBC
                // connection becomes null through the as cast.
                astOdbcDestinationNode.Connection = context.ConnectionManagerTranslator.TranslateReference(context, connection, astOdbcDestinationNode) as AstOdbcConnectionNode;
            }

            // Only InsertMethod 1 sets UseBatch. A value of 0, a missing property or any other
            // number leaves it false.
            astOdbcDestinationNode.UseBatch = Utility.GetSsisPropertyValue(component, "InsertMethod", 0) == 1;
            // A value of 0 or a missing property maps to Faster and Unicode. Any other value, such
            // as 1, maps to Accurate and Ansi.
            astOdbcDestinationNode.BindNumericAs = Utility.GetSsisPropertyValue(component, "BindNumericAs", 0) == 0 ? OdbcNumericMapping.Faster : OdbcNumericMapping.Accurate;
            astOdbcDestinationNode.BindCharColumnAs = Utility.GetSsisPropertyValue(component, "BindCharColumnsAs", 0) == 0 ? OdbcCharColumnMapping.Unicode : OdbcCharColumnMapping.Ansi;
            astOdbcDestinationNode.BatchSize = Utility.GetSsisPropertyValue(component, "BatchSize", AstOdbcDestinationNode.BatchSizeDefaultValue);
            astOdbcDestinationNode.TransactionSize = Utility.GetSsisPropertyValue(component, "TransactionSize", AstOdbcDestinationNode.TransactionSizeDefaultValue);
            astOdbcDestinationNode.LobChunkSize = Utility.GetSsisPropertyValue(component, "LobChunkSize", AstOdbcDestinationNode.LobChunkSizeDefaultValue);
            astOdbcDestinationNode.Timeout = Utility.GetSsisPropertyValue(component, "StatementTimeout", AstOdbcDestinationNode.TimeoutDefaultValue);

            // The code page is stored only when it is nonzero and differs from
            // Encoding.Default.CodePage. If that default is 1252, a value of 1252 leaves
            // DefaultCodePage unset while 932 is kept.
            int defaultCodePage = Utility.GetSsisPropertyValue(component, "DefaultCodePage", 0);
            if ((defaultCodePage != 0) && (defaultCodePage != Encoding.Default.CodePage))
            {
                astOdbcDestinationNode.DefaultCodePage = defaultCodePage;
            }

            // Without a TableName property the table node gets a null Table.
            string tableName = Utility.GetSsisPropertyValue<string>(component, "TableName", null);
            astOdbcDestinationNode.Destination = new AstUnmanagedTableResourceNode(astOdbcDestinationNode) { Table = tableName, ForceDisableIncrementalChangeTracking = Utility.ForceDisableIncrementalChangeTracking };

            // Runs last, once the connection and table are set on the node.
            DestinationUtility.ProcessExternalColumnMappings(astOdbcDestinationNode, astOdbcDestinationNode.Columns, component, context);

            return astOdbcDestinationNode;
        }
    }
}
