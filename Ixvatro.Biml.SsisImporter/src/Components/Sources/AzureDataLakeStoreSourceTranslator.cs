/*
 * Turns an imported SSIS Azure Data Lake Store source component into an
 * AstAzureDataLakeStoreSourceNode. The public Translate entry is registered under three component
 * mapping keys and hands off to a private builder. The builder runs the shared
 * ComponentTranslator.Translate step and registers output and error paths. It then reads the file
 * path, file format and connection, and builds one column mapping per output column. Finally it
 * passes the registered output path and those mappings to
 * ComponentTranslator.ProcessColumnMappings.
 */
using System.Linq;
using Ixvatro.Biml.SsisEmitter.Model.Dataflow;
using Ixvatro.Biml.SsisImporter.IR;
using Ixvatro.Biml.SsisImporter.Translator.PlugIns;
using Ixvatro.Flow.FlowFramework.Model;
using Ixvatro.Languages.Biml.Connection;
using Ixvatro.Languages.Biml.DataFactory;
using Ixvatro.Languages.Biml.Transformation;
using VT = Ixvatro.Languages.Biml.Transformation;

namespace Ixvatro.Biml.SsisImporter.Translator.Components.Sources
{
    internal static class AzureDataLakeStoreSourceTranslator
    {
        [ComponentTranslatorMapping("{90C7770B-DE7C-435E-880E-E718C92C0573}")]
        [ComponentTranslatorMapping("{5ACD952A-F16A-41D8-A681-713640837664}")]
        [ComponentTranslatorMapping("{D23FD76B-F51D-420F-BBCB-19CBF6AC1AB4}")]
        public static AstTransformationNode Translate(Component component, IFrameworkItem parentItem, Context context)
        {
            return TranslateAzureDataLakeStoreSource(component, parentItem, context);
        }

        /// <summary>
        /// The path returned by RegisterOutputPaths is kept until the final ProcessColumnMappings
        /// call, so the Columns list is filled before that call.
        /// </summary>
        private static AstAzureDataLakeStoreSourceNode TranslateAzureDataLakeStoreSource(Component component, IFrameworkItem parentItem, Context context)
        {
            var astAzureDataLakeStoreSourceNode = new AstAzureDataLakeStoreSourceNode(parentItem)
            {
                ForceDisableIncrementalChangeTracking = Utility.ForceDisableIncrementalChangeTracking
            };

            ComponentTranslator.Translate(context, component, astAzureDataLakeStoreSourceNode);
            var outputPath = Utility.RegisterOutputPaths(component, context, astAzureDataLakeStoreSourceNode.OutputPath, astAzureDataLakeStoreSourceNode.ErrorPath);
            
            astAzureDataLakeStoreSourceNode.FilePath = Utility.GetSsisPropertyValue(component, "FilePath", AstCloudSourceBaseNode.FilePathDefaultValue);

            var fileFormat = Utility.GetSsisPropertyValue(component, "FileFormat", 0);
            // FileFormat 0 gives a delimited-text format carrying ColumnDelimiter and
            // FirstRowAsColumnNames, and 1 gives an Avro format with no settings; any other value,
            // such as 2, leaves Format unset.
            if (fileFormat == 0)
            {
                var delimitedTextFormat = new AstAdfDelimitedTextFormatNode(astAzureDataLakeStoreSourceNode)
                {
                    ColumnDelimiter = Utility.GetSsisPropertyValue(component, "ColumnDelimiter", AstAdfDelimitedTextFormatNode.ColumnDelimiterDefaultValue),
                    FirstRowAsHeader = Utility.GetSsisPropertyValue(component, "FirstRowAsColumnNames", AstAdfDelimitedTextFormatNode.FirstRowAsHeaderDefaultValue)
                };

                astAzureDataLakeStoreSourceNode.Format = delimitedTextFormat;
            }
            else if (fileFormat == 1)
            {
                astAzureDataLakeStoreSourceNode.Format = new AstAdfAvroFormatNode(astAzureDataLakeStoreSourceNode);
            }

            // Each connection overwrites the previous one, so with two connections the last wins
            // and with none Connection stays unset. The as-cast stores null when the translated
            // reference is not an Azure Data Lake Store connection.
            foreach (Connection connection in component.connections)
            {
                astAzureDataLakeStoreSourceNode.Connection = context.ConnectionManagerTranslator.TranslateReference(context, connection, astAzureDataLakeStoreSourceNode) as AstAzureDataLakeStoreConnectionNode;
            }

            // Only the first output is read, and without outputs no mappings are added. Each
            // output column becomes a mapping named after it, so columns Id and Name give two
            // mappings in that order.
            var output = component.outputs.FirstOrDefault();
            if (output != null)
            {
                foreach (OutputColumn column in output.outputColumns)
                {
                    AstDataflowColumnMappingNode columnMapping = new AstDataflowColumnMappingNode(astAzureDataLakeStoreSourceNode)
                    {
                        SourceColumn = column.Name
                    };

                    astAzureDataLakeStoreSourceNode.Columns.Add(columnMapping);
                }
            }

            ComponentTranslator.ProcessColumnMappings(context, astAzureDataLakeStoreSourceNode, outputPath, astAzureDataLakeStoreSourceNode.Columns);

            return astAzureDataLakeStoreSourceNode;
        }
    }
}
