/*
 * Turns an imported flexible file destination component into an AstFlexibleFileDestinationNode.
 * Translate forwards to the private builder. The builder applies generic component properties,
 * registers input paths, resolves the storage connection and reads the file name and folder path.
 * It then fills a new file-format node from the component's properties, including compression. It
 * adds one column mapping per column of the first input and hands those mappings to the
 * external-column step last.
 */
using System.Linq;
using Ixvatro.Biml.SsisEmitter.Model.ControlFlow.Tasks;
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
    static class FlexibleFileDestinationTranslator
    {
        public static AstTransformationNode Translate(Component component, IFrameworkItem parentItem, IR.Context context)
        {
            return TranslateAzureBlobDestination(component, parentItem, context);
        }

        private static AstFlexibleFileDestinationNode TranslateAzureBlobDestination(Component component, IFrameworkItem parentItem, IR.Context context)
        {
            var adoNetDestination = new AstFlexibleFileDestinationNode(parentItem)
            {
                ForceDisableIncrementalChangeTracking = Utility.ForceDisableIncrementalChangeTracking
            };

            ComponentTranslator.Translate(context, component, adoNetDestination);
            // As with the blob destination, only input paths are registered and no error path is
            // registered.
            Utility.RegisterInputPaths(adoNetDestination, component, context);


            // Each connection overwrites the previous assignment; a translated reference that is
            // not an Azure storage connection node ends up as null.
            foreach (var connection in component.connections)
            {
                adoNetDestination.Connection =
                context.ConnectionManagerTranslator.TranslateReference(context, connection, adoNetDestination)
                    as AstAzureStorageConnectionNode;
            }

            adoNetDestination.File = component.GetSsisPropertyValue("FileName", AstFlexibleFileDestinationNode.FileDefaultValue);
            adoNetDestination.FolderPath = component.GetSsisPropertyValue("FolderPath", AstFlexibleFileDestinationNode.FolderPathDefaultValue);
            
            // A new format node is created on every call, and every format setting is read into it
            // with no branching on FileFormat. As a result, delimiter, quote and null-value
            // settings are set whatever the file type.
            adoNetDestination.FileFormat = new AstDataflowCloudComponentFileFormatNode(adoNetDestination);
            adoNetDestination.FileFormat.FileType = component.GetSsisPropertyValue("FileFormat", AstDataflowCloudComponentFileFormatNode.FileTypeDefaultValue);
            adoNetDestination.FileFormat.ColumnDelimiter = component.GetSsisPropertyValue("ColumnDelimiter", AstDataflowCloudComponentFileFormatNode.ColumnDelimiterDefaultValue);
            adoNetDestination.FileFormat.FirstRowAsHeader = component.GetSsisPropertyValue("FirstRowAsColumnNames", AstDataflowCloudComponentFileFormatNode.FirstRowAsHeaderDefaultValue);

            adoNetDestination.FileFormat.RowDelimiter = component.GetSsisPropertyValue("RowDelimiter", AstDataflowCloudComponentFileFormatNode.RowDelimiterDefaultValue);
            adoNetDestination.FileFormat.EscapeChar = component.GetSsisPropertyValue("EscapeChar", AstDataflowCloudComponentFileFormatNode.EscapeCharDefaultValue);
            adoNetDestination.FileFormat.QuoteChar = component.GetSsisPropertyValue("QuoteChar", AstDataflowCloudComponentFileFormatNode.QuoteCharDefaultValue);
            adoNetDestination.FileFormat.NullValue = component.GetSsisPropertyValue("NullValue", AstDataflowCloudComponentFileFormatNode.NullValueDefaultValue);
            adoNetDestination.FileFormat.Encoding = component.GetSsisPropertyValue("EncodingName", AstDataflowCloudComponentFileFormatNode.EncodingDefaultValue);
            adoNetDestination.FileFormat.SkipLineCount = component.GetSsisPropertyValue("SkipLineCount", AstDataflowCloudComponentFileFormatNode.SkipLineCountDefaultValue);
            adoNetDestination.FileFormat.TreatEmptyAsNull = component.GetSsisPropertyValue("TreatEmptyAsNull", AstDataflowCloudComponentFileFormatNode.TreatEmptyAsNullDefaultValue);

            // Codec and level are read even when CompressFile is false, unlike the blob
            // translator, which reads them only when compression is on; UseCompression records the
            // flag separately.
            adoNetDestination.FileFormat.CompressionCodec = component.GetSsisPropertyValue("CompressionType", AstDataflowCloudComponentFileFormatNode.CompressionCodecDefaultValue);
            adoNetDestination.FileFormat.CompressionLevel = component.GetSsisPropertyValue("CompressionLevel", AstDataflowCloudComponentFileFormatNode.CompressionLevelDefaultValue);
            adoNetDestination.FileFormat.UseCompression = component.GetSsisPropertyValue("CompressFile", AstDataflowCloudComponentFileFormatNode.UseCompressionDefaultValue);

            // Only the first input is mapped; a component with no inputs adds no column mappings
            // here.
            var input = component.inputs.FirstOrDefault();
            if (input != null)
            {   
                foreach (var inputColumn in input.inputColumns)
                {
                    var astColumnMapping = new AstDataflowColumnMappingNode(adoNetDestination);
                    // Name resolution falls back from the input column's Name to the name
                    // registered for its LineageId, then to CachedName when both are null or
                    // empty.
                    astColumnMapping.SourceColumn = string.IsNullOrEmpty(inputColumn.Name) ? context.DataflowIdManager.GetOutputColumnName(inputColumn.LineageId) : inputColumn.Name;
                    if (string.IsNullOrEmpty(astColumnMapping.SourceColumn))
                    {
                        astColumnMapping.SourceColumn = inputColumn.CachedName;
                    }

                    adoNetDestination.Columns.Add(astColumnMapping);
                }
            }

            // Runs after the loop, so the external-column step sees the mappings just added.
            DestinationUtility.ProcessExternalColumnMappings(adoNetDestination, adoNetDestination.Columns, component, context);

            return adoNetDestination;
        }

    }
}
