/*
 * Turns an imported flexible file component into a flexible file source node. The node is filled
 * by the shared component translator and wired to its output and error paths. It then gets its
 * file and folder, a newly built file format node, and its connection. Its column list is seeded
 * from the first output's columns. The output group returned by path registration is kept until
 * the last step, which processes the column mappings against it, so that step must stay after the
 * column list is filled.
 */
using System.Linq;
using Ixvatro.Biml.SsisEmitter.Model.Dataflow;
using Ixvatro.Biml.SsisImporter.IR;
using Ixvatro.Biml.SsisImporter.Translator.PlugIns;
using Ixvatro.Flow.FlowFramework.Model;
using Ixvatro.Languages.Biml;
using Ixvatro.Languages.Biml.Connection;
using Ixvatro.Languages.Biml.Transformation;

namespace Ixvatro.Biml.SsisImporter.Translator.Components.Sources
{
    internal static class FlexibleFileSourceTranslator
    {
        public static AstTransformationNode Translate(Component component, IFrameworkItem parentItem, Context context)
        {
            return TranslateFlexibleFileSource(component, parentItem, context);
        }

        private static AstFlexibleFileSourceNode TranslateFlexibleFileSource(Component component, IFrameworkItem parentItem, Context context)
        {
            #region Variable Declarations

            var source = new AstFlexibleFileSourceNode(parentItem) { ForceDisableIncrementalChangeTracking = Utility.ForceDisableIncrementalChangeTracking };

            #endregion

            ComponentTranslator.Translate(context, component, source);

            var outputGroup = Utility.RegisterOutputPaths(component, context, source.OutputPath, source.ErrorPath);

            source.File = Utility.GetSsisPropertyValue(component, "FileName", AstAzureBlobSourceNode.BlobContainerDefaultValue);
            source.FolderPath = Utility.GetSsisPropertyValue(component, "FolderPath", AstAzureBlobSourceNode.BlobDefaultValue);

            // A fresh file format node is attached before any of its fields are set. Each field
            // below takes the component property of the given name, or the format node's own
            // default when the component lacks that property.
            source.FileFormat = new AstDataflowCloudComponentFileFormatNode(source);
            source.FileFormat.FileType = Utility.GetSsisPropertyValue(component, "FileFormat", AstDataflowCloudComponentFileFormatNode.FileTypeDefaultValue);
            source.FileFormat.ColumnDelimiter = Utility.GetSsisPropertyValue(component, "ColumnDelimiter", AstDataflowCloudComponentFileFormatNode.ColumnDelimiterDefaultValue);
            source.FileFormat.FirstRowAsHeader = Utility.GetSsisPropertyValue(component, "FirstRowAsColumnNames", AstDataflowCloudComponentFileFormatNode.FirstRowAsHeaderDefaultValue);
            source.FileFormat.RowDelimiter = Utility.GetSsisPropertyValue(component, "RowDelimiter", AstDataflowCloudComponentFileFormatNode.RowDelimiterDefaultValue);
            source.FileFormat.EscapeChar = Utility.GetSsisPropertyValue(component, "EscapeChar", AstDataflowCloudComponentFileFormatNode.EscapeCharDefaultValue);
            source.FileFormat.QuoteChar = Utility.GetSsisPropertyValue(component, "QuoteChar", AstDataflowCloudComponentFileFormatNode.QuoteCharDefaultValue);
            source.FileFormat.NullValue = Utility.GetSsisPropertyValue(component, "NullValue", AstDataflowCloudComponentFileFormatNode.NullValueDefaultValue);
            source.FileFormat.Encoding = Utility.GetSsisPropertyValue(component, "EncodingName", AstDataflowCloudComponentFileFormatNode.EncodingDefaultValue);
            source.FileFormat.SkipLineCount = Utility.GetSsisPropertyValue(component, "SkipLineCount", AstDataflowCloudComponentFileFormatNode.SkipLineCountDefaultValue);
            source.FileFormat.TreatEmptyAsNull = Utility.GetSsisPropertyValue(component, "TreatEmptyAsNull", AstDataflowCloudComponentFileFormatNode.TreatEmptyAsNullDefaultValue);
            source.FileFormat.CompressionCodec = Utility.GetSsisPropertyValue(component, "CompressionType", AstDataflowCloudComponentFileFormatNode.CompressionCodecDefaultValue);
            source.FileFormat.CompressionLevel = Utility.GetSsisPropertyValue(component, "CompressionLevel", AstDataflowCloudComponentFileFormatNode.CompressionLevelDefaultValue);
            source.FileFormat.UseCompression = Utility.GetSsisPropertyValue(component, "CompressFile", AstDataflowCloudComponentFileFormatNode.UseCompressionDefaultValue);

            // Each listed connection overwrites the previous one, so the last one wins. A
            // reference that does not translate to an Azure storage connection node leaves
            // Connection null through the as cast.
            foreach (var connection in component.connections)
            {
                source.Connection = context.ConnectionManagerTranslator.TranslateReference(context, connection, source)
                                    as AstAzureStorageConnectionNode;
            }

            // Mappings come only from the first output, and a component with no outputs gets no
            // mappings here. Each output column becomes a mapping that carries just its name as
            // the source column; no target column is set at this point.
            var output = component.outputs.FirstOrDefault();
            if (output != null)
            {
                foreach (var column in output.outputColumns)
                {
                    var mapping = new AstDataflowColumnMappingNode(source);
                    mapping.SourceColumn = column.Name;
                    source.Columns.Add(mapping);
                }
            }

            // Runs after the mapping list is filled, so the shared step sees every column added
            // above together with the output group registered earlier.
            ComponentTranslator.ProcessColumnMappings(context, source, outputGroup, source.Columns);

            return source;
        }
    }
}
