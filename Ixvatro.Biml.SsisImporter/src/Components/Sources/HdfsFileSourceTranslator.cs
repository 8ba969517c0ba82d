/*
 * Turns an imported SSIS HDFS file source component into an AstHdfsFileSourceNode, with the same
 * steps as the Azure Data Lake Store source translator. After the shared component translation and
 * output and error path registration, it reads FilePath and FileFormat and attaches the Hadoop
 * connection. It then creates a mapping for every column of the first output and passes those
 * mappings, with the registered output path, to ProcessColumnMappings.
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
    internal static class HdfsFileSourceTranslator
    {
        [ComponentTranslatorMapping("{90C7770B-DE7C-435E-880E-E718C92C0573}")]
        [ComponentTranslatorMapping("{5ACD952A-F16A-41D8-A681-713640837664}")]
        [ComponentTranslatorMapping("{D23FD76B-F51D-420F-BBCB-19CBF6AC1AB4}")]
        public static AstTransformationNode Translate(Component component, IFrameworkItem parentItem, Context context)
        {
            return TranslateHdfsFileSource(component, parentItem, context);
        }

        private static AstHdfsFileSourceNode TranslateHdfsFileSource(Component component, IFrameworkItem parentItem, Context context)
        {
            var astHdfsFileSourceNode = new AstHdfsFileSourceNode(parentItem)
            {
                ForceDisableIncrementalChangeTracking = Utility.ForceDisableIncrementalChangeTracking
            };

            ComponentTranslator.Translate(context, component, astHdfsFileSourceNode);
            // outputPath is held until the final ProcessColumnMappings call, which needs both it
            // and the mappings created below.
            var outputPath = Utility.RegisterOutputPaths(component, context, astHdfsFileSourceNode.OutputPath, astHdfsFileSourceNode.ErrorPath);
            
            astHdfsFileSourceNode.FilePath = Utility.GetSsisPropertyValue(component, "FilePath", AstCloudSourceBaseNode.FilePathDefaultValue);
            // 0 means delimited text with column delimiter and header-row settings, and 1 means
            // Avro; any other value, for example 2, leaves Format unset.
            var fileFormat = Utility.GetSsisPropertyValue(component, "FileFormat", 0);
            if (fileFormat == 0)
            {
                var delimitedTextFormat = new AstAdfDelimitedTextFormatNode(astHdfsFileSourceNode)
                {
                    ColumnDelimiter = Utility.GetSsisPropertyValue(component, "ColumnDelimiter", AstAdfDelimitedTextFormatNode.ColumnDelimiterDefaultValue),
                    FirstRowAsHeader = Utility.GetSsisPropertyValue(component, "FirstRowAsColumnNames", AstAdfDelimitedTextFormatNode.FirstRowAsHeaderDefaultValue)
                };

                astHdfsFileSourceNode.Format = delimitedTextFormat;
            }
            else if (fileFormat == 1)
            {
                astHdfsFileSourceNode.Format = new AstAdfAvroFormatNode(astHdfsFileSourceNode);
            }
            // Later connections replace earlier ones, and a translated reference that is not an
            // AstHadoopConnectionNode is stored as null.
            foreach (Connection connection in component.connections)
            {
                astHdfsFileSourceNode.Connection = context.ConnectionManagerTranslator.TranslateReference(context, connection, astHdfsFileSourceNode) as AstHadoopConnectionNode;
            }

            // Mappings follow the first output's column order, one per column with SourceColumn
            // set to its name. A component with no outputs reaches ProcessColumnMappings without
            // any mappings added here.
            var output = component.outputs.FirstOrDefault();
            if (output != null)
            {
                foreach (OutputColumn column in output.outputColumns)
                {
                    AstDataflowColumnMappingNode columnMapping = new AstDataflowColumnMappingNode(astHdfsFileSourceNode)
                    {
                        SourceColumn = column.Name
                    };

                    astHdfsFileSourceNode.Columns.Add(columnMapping);
                }
            }

            ComponentTranslator.ProcessColumnMappings(context, astHdfsFileSourceNode, outputPath, astHdfsFileSourceNode.Columns);

            return astHdfsFileSourceNode;
        }
    }
}
