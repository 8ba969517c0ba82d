/*
 * Turns an imported Azure Blob destination component into an AstAzureBlobDestinationNode. All
 * three mapped component ids reach Translate, which forwards to TranslateAzureBlobDestination.
 * That method applies generic component properties, registers input paths and resolves the storage
 * connection. It copies the container, blob name and compression settings and picks a file format
 * from the Blob Format number. It then adds one column mapping per column of the first input
 * before external columns are processed.
 */
using System.Linq;
using Ixvatro.Biml.SsisEmitter.Model.Dataflow;
using Ixvatro.Biml.SsisEmitter.Translator;
using Ixvatro.Biml.SsisEmitter.X2Translator;
using Ixvatro.Biml.SsisImporter.Translator.Components;
using Ixvatro.Biml.SsisImporter.Translator.PlugIns;
using Ixvatro.Flow.FlowFramework.Model;
using Ixvatro.Languages.Biml;
using Ixvatro.Languages.Biml.Connection;
using Ixvatro.Languages.Biml.DataFactory;
using Ixvatro.Languages.Biml.Transformation;
using Ixvatro.Languages.Biml.Transformation.Destination;

namespace Ixvatro.Biml.SsisImporter.Translator.Components.Destinations
{
    static class AzureBlobDestinationTranslator
    {
        /// <summary>
        /// Each mapping attribute ties one component id to this Translate method, so all three ids
        /// produce the same node type.
        /// </summary>
        [ComponentTranslatorMapping("{A1DF9F6D-8EE4-4EF0-BB2E-D526130D7A7B}")] //Azure Blob Destination 2012
        [ComponentTranslatorMapping("{D658C424-8CF0-441C-B3C4-955E183B7FBA}")] //Azure Blob Destination 2012
        [ComponentTranslatorMapping("{8DA75FED-1B7C-407D-B2AD-2B24209CCCA4}")] //Azure Blob Destination SSDT
        public static AstTransformationNode Translate(Component component, IFrameworkItem parentItem, IR.Context context)
        {
            return TranslateAzureBlobDestination(component, parentItem, context);
        }

        private static AstAzureBlobDestinationNode TranslateAzureBlobDestination(Component component,
            IFrameworkItem parentItem, IR.Context context)
        {
            var adoNetDestination = new AstAzureBlobDestinationNode(parentItem)
            {
                ForceDisableIncrementalChangeTracking = Utility.ForceDisableIncrementalChangeTracking
            };

            ComponentTranslator.Translate(context, component, adoNetDestination);
            
            // Only input paths are registered; unlike the ADO.NET destination, no error path is
            // registered here.
            Utility.RegisterInputPaths(adoNetDestination, component, context);

            // The assignment repeats for each connection, so the last connection wins; a reference
            // that is not an Azure storage connection node becomes null through the as cast.
            foreach (var connection in component.connections)
            {
                adoNetDestination.Connection =
                context.ConnectionManagerTranslator.TranslateReference(context, connection, adoNetDestination) as
                    AstAzureStorageConnectionNode;
            }

            adoNetDestination.BlobContainer = component.GetSsisPropertyValue("Blob Container", AstAzureBlobDestinationNode.BlobContainerDefaultValue);

            adoNetDestination.Blob = component.GetSsisPropertyValue("Blob Name", AstAzureBlobDestinationNode.BlobDefaultValue);

            adoNetDestination.CompressFile = component.GetSsisPropertyValue("Compress File", AstAzureBlobDestinationNode.CompressFileDefaultValue);

            // A compression node is created only when Compress File is true; otherwise Compression
            // Level and Compression Type are never read.
            if (adoNetDestination.CompressFile)
            {
                adoNetDestination.Compression = new AstAdfFileCompressionNode(adoNetDestination);
                adoNetDestination.Compression.CompressionLevel = component.GetSsisPropertyValue("Compression Level", AstAdfFileCompressionNode.CompressionLevelDefaultValue);
                adoNetDestination.Compression.CompressionType = component.GetSsisPropertyValue("Compression Type", AstAdfFileCompressionNode.CompressionTypeDefaultValue);
            }

            // Blob Format falls back to 0 when absent. The value 2 selects Avro and 0 selects
            // delimited text with its delimiter and header flag; any other value leaves Format as
            // the constructor left it.
            var blobFormat = component.GetSsisPropertyValue("Blob Format", 0);
            if (blobFormat == 2)
            {
                adoNetDestination.Format = new AstAdfAvroFormatNode(adoNetDestination);
            }

            if (blobFormat == 0)
            {
                var text = new AstAdfDelimitedTextFormatNode(adoNetDestination);
                text.ColumnDelimiter = component.GetSsisPropertyValue("Column Delimiter", AstAdfDelimitedTextFormatNode.ColumnDelimiterDefaultValue);
                text.FirstRowAsHeader = component.GetSsisPropertyValue("First Row as Column Names", AstAdfDelimitedTextFormatNode.FirstRowAsHeaderDefaultValue);

                adoNetDestination.Format = text;
            }

            // Only the first input is mapped; with no inputs, this loop adds nothing to Columns.
            var input = component.inputs.FirstOrDefault();
            if (input != null)
            {

                foreach (var inputColumn in input.inputColumns)
                {
                    var astColumnMapping = new AstDataflowColumnMappingNode(adoNetDestination);
                    // The source column name falls back in three steps: the input column's Name,
                    // then the name the DataflowIdManager holds for its LineageId, then
                    // CachedName. For example, an empty Name whose lineage id yields no name ends
                    // at CachedName.
                    astColumnMapping.SourceColumn = string.IsNullOrEmpty(inputColumn.Name) ? context.DataflowIdManager.GetOutputColumnName(inputColumn.LineageId) : inputColumn.Name;
                    if (string.IsNullOrEmpty(astColumnMapping.SourceColumn))
                    {
                        astColumnMapping.SourceColumn = inputColumn.CachedName;
                    }

                    adoNetDestination.Columns.Add(astColumnMapping);
                }
            }

            // External column handling runs after the loop, so it receives the mappings just
            // added.
            DestinationUtility.ProcessExternalColumnMappings(adoNetDestination, adoNetDestination.Columns, component, context);

            return adoNetDestination;
        }
        
    }
}
