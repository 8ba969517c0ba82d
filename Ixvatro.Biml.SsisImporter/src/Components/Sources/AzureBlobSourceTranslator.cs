/*
 * Builds a Biml Azure Blob source node from an imported SSIS component. Translate is the entry
 * point and simply hands off to TranslateAzureBlobSource. That method first applies the shared
 * component translation and registers the output and error paths. It then copies the blob
 * settings, picks a format and resolves the storage connection. Last, it turns the first output's
 * columns into mappings and passes them, with the path group, to the shared column-mapping step.
 */
using System;
using System.Linq;
using Ixvatro.Biml.SsisEmitter.Model.Dataflow;
using Ixvatro.Biml.SsisImporter.IR;
using Ixvatro.Biml.SsisImporter.Translator.PlugIns;
using Ixvatro.Flow.FlowFramework.Model;
using Ixvatro.Languages.Biml;
using Ixvatro.Languages.Biml.Connection;
using Ixvatro.Languages.Biml.DataFactory;
using Ixvatro.Languages.Biml.Transformation;

namespace Ixvatro.Biml.SsisImporter.Translator.Components.Sources
{
    /// <summary>
    /// Translates an Azure Blob source into an AstAzureBlobSourceNode, including its format,
    /// storage connection and column mappings.
    /// </summary>
    internal static class AzureBlobSourceTranslator
    {
        /// <summary>
        /// The three mapping attributes send each of these component class ids to this same
        /// translation.
        /// </summary>
        [ComponentTranslatorMapping("{90C7770B-DE7C-435E-880E-E718C92C0573}")]
        [ComponentTranslatorMapping("{5ACD952A-F16A-41D8-A681-713640837664}")]
        [ComponentTranslatorMapping("{D23FD76B-F51D-420F-BBCB-19CBF6AC1AB4}")]
        public static AstTransformationNode Translate(Component component, IFrameworkItem parentItem, Context context)
        {
            return TranslateAzureBlobSource(component, parentItem, context);
        }

        private static AstAzureBlobSourceNode TranslateAzureBlobSource(Component component, IFrameworkItem parentItem, Context context)
        {
            #region Variable Declarations

            // Incremental change tracking follows the shared utility flag, so this node matches
            // the rest of the import.
            var source = new AstAzureBlobSourceNode(parentItem) { ForceDisableIncrementalChangeTracking = Utility.ForceDisableIncrementalChangeTracking };

            #endregion

            ComponentTranslator.Translate(context, component, source);

            // The returned output group must be captured here because ProcessColumnMappings needs
            // it at the end along with the mapped columns.
            var outputGroup = Utility.RegisterOutputPaths(component, context, source.OutputPath, source.ErrorPath);

            // Each property read passes the node's own default as the fallback value.
            source.BlobContainer = Utility.GetSsisPropertyValue(component, "Blob Container", AstAzureBlobSourceNode.BlobContainerDefaultValue);
            source.Blob = Utility.GetSsisPropertyValue(component, "Blob Name", AstAzureBlobSourceNode.BlobDefaultValue);
            source.DecompressFile = Utility.GetSsisPropertyValue(component, "Compress File", AstAzureBlobSourceNode.DecompressFileDefaultValue);
            source.CompressionType = Utility.GetSsisPropertyValue(component, "Compression Type", AstAzureBlobSourceNode.CompressionTypeDefaultValue);

            // A Blob Format of 2 creates an Avro format and 0 creates a delimited-text format; any
            // other value leaves Format unset.
            var format = Utility.GetSsisPropertyValue(component, "Blob Format", 0);
            // Because 0 is the fallback passed above, a component with no Blob Format property
            // gets a delimited-text format.
            if (format == 2)
            {
                source.Format = new AstAdfAvroFormatNode(source);
            }

            if (format == 0)
            {
                var delimitedTextFormat = new AstAdfDelimitedTextFormatNode(source);
                // Only delimited text reads the column delimiter and header settings.
                delimitedTextFormat.ColumnDelimiter = Utility.GetSsisPropertyValue(component, "Column Delimiter", AstAdfDelimitedTextFormatNode.ColumnDelimiterDefaultValue);
                delimitedTextFormat.FirstRowAsHeader = Utility.GetSsisPropertyValue(component, "First Row as Column Names", AstAdfDelimitedTextFormatNode.FirstRowAsHeaderDefaultValue);

                source.Format = delimitedTextFormat;
            }
            
            // Each connection overwrites the previous one, so only the last connection is kept; a
            // reference that is not Azure Storage becomes null.
            foreach (var connection in component.connections)
            {
                source.Connection = context.ConnectionManagerTranslator.TranslateReference(context, connection, source)
                                    as AstAzureStorageConnectionNode;
            }

            // With no outputs, no mappings are added.
            var output = component.outputs.FirstOrDefault();
            if (output != null)
            {
                foreach (var column in output.outputColumns)
                {
                    // Each output column becomes one mapping keyed only by its name; for example,
                    // columns A and B give two mappings with SourceColumn "A" and "B".
                    var mapping = new AstDataflowColumnMappingNode(source);
                    mapping.SourceColumn = column.Name;
                    source.Columns.Add(mapping);
                }
            }

            // This runs after every mapping has been added, so the shared step sees the complete
            // column list.
            ComponentTranslator.ProcessColumnMappings(context, source, outputGroup, source.Columns);

            return source;
        }
    }
}
