/*
 * Turns a data-flow component whose class matches one of three GUIDs into an Azure Data Lake Store
 * destination node. The public Translate entry point is picked through its mapping attributes and
 * passes the work to a private builder. The builder works in a fixed order: shared component
 * translation, input path registration, connection resolution, file path and file format, one
 * column mapping per column of the first input, and external column mappings over the columns just
 * added. No error output path is registered for this destination.
 */
using System.Linq;
using Ixvatro.Languages.Biml.Connection;
using Ixvatro.Languages.Biml.DataFactory;
using Ixvatro.Languages.Biml.Transformation;
using Ixvatro.Languages.Biml.Transformation.Destination;
using Ixvatro.Biml.SsisImporter.Translator.PlugIns;
using Ixvatro.Biml.SsisImporter.IR;
using Ixvatro.Biml.SsisEmitter.Model.Dataflow;

namespace Ixvatro.Biml.SsisImporter.Translator.Components.Destinations
{
    // Translator handling ADF Destination Azure Data Lake Store v1.0 (8DA75FED-1B7C-407D-B2AD-2B24209CCCA4), 
    // ADF Destination Azure Data Lake Store v2.0 (D658C424-8CF0-441C-B3C4-955E183B7FBA) and 
    // ADF Destination Azure Data Lake Store v3.0 (A1DF9F6D-8EE4-4EF0-BB2E-D526130D7A7B)
    internal static class AzureDataLakeStoreDestinationTranslator
    {
        /// <summary>
        /// Each attribute binds one component class GUID to this method, so all three component
        /// versions share a single translation.
        /// </summary>
        [ComponentTranslatorMapping("{A1DF9F6D-8EE4-4EF0-BB2E-D526130D7A7B}")]
        [ComponentTranslatorMapping("{D658C424-8CF0-441C-B3C4-955E183B7FBA}")]
        [ComponentTranslatorMapping("{8DA75FED-1B7C-407D-B2AD-2B24209CCCA4}")]
        public static AstTransformationNode Translate(Component component, Ixvatro.Flow.FlowFramework.Model.IFrameworkItem parentItem, Context context)
        {
            return TranslateAzureDataLakeStoreDestination(component, parentItem, context);
        }

        // Translator handling ADF Destination Azure Data Lake Store v1.0 (8DA75FED-1B7C-407D-B2AD-2B24209CCCA4), 
        // ADF Destination Azure Data Lake Store v2.0 (D658C424-8CF0-441C-B3C4-955E183B7FBA) and 
        // ADF Destination Azure Data Lake Store v3.0 (A1DF9F6D-8EE4-4EF0-BB2E-D526130D7A7B)
        private static AstAzureDataLakeStoreDestinationNode TranslateAzureDataLakeStoreDestination(Component component, Ixvatro.Flow.FlowFramework.Model.IFrameworkItem parentItem, Context context)
        {
            // The new node becomes the parent of the format node and column mapping nodes created
            // further down, so it has to exist before any of them.
            var astAzureDataLakeStoreDestinationNode = new AstAzureDataLakeStoreDestinationNode(parentItem) 
            { 
                ForceDisableIncrementalChangeTracking = Utility.ForceDisableIncrementalChangeTracking 
            };

            ComponentTranslator.Translate(context, component, astAzureDataLakeStoreDestinationNode);

            Utility.RegisterInputPaths(astAzureDataLakeStoreDestinationNode, component, context);

            foreach (var connection in component.connections)
            {
                // Each pass overwrites Connection, so with several connections the last one
                // translated wins. The as cast leaves null when the translated reference is not an
                // Azure Data Lake Store connection.
                astAzureDataLakeStoreDestinationNode.Connection = context.ConnectionManagerTranslator.TranslateReference(context, connection, astAzureDataLakeStoreDestinationNode) as AstAzureDataLakeStoreConnectionNode;
            }

            astAzureDataLakeStoreDestinationNode.FilePath = Utility.GetSsisPropertyValue(component, "FilePath", AstCloudDestinationBaseNode.FilePathDefaultValue);

            // A missing FileFormat reads as 0, so delimited text is the default. 0 gives delimited
            // text with its delimiter and header flag read from the component, 1 gives Avro and 2
            // gives ORC. Any other value leaves Format unset.
            var fileFormat = Utility.GetSsisPropertyValue(component, "FileFormat", 0);
            if (fileFormat == 0)
            {
                AstAdfDelimitedTextFormatNode delimitedTextFormatProperties = new AstAdfDelimitedTextFormatNode(astAzureDataLakeStoreDestinationNode);
                
                delimitedTextFormatProperties.ColumnDelimiter = Utility.GetSsisPropertyValue(component, "ColumnDelimiter", AstAdfDelimitedTextFormatNode.ColumnDelimiterDefaultValue);
                delimitedTextFormatProperties.FirstRowAsHeader = Utility.GetSsisPropertyValue(component, "FirstRowAsColumnNames", AstAdfDelimitedTextFormatNode.FirstRowAsHeaderDefaultValue);
                
                astAzureDataLakeStoreDestinationNode.Format = delimitedTextFormatProperties;
            }
            else if (fileFormat == 1)
            {
                astAzureDataLakeStoreDestinationNode.Format = new AstAdfAvroFormatNode(astAzureDataLakeStoreDestinationNode);
            }
            else if (fileFormat == 2)
            {
                astAzureDataLakeStoreDestinationNode.Format = new AstAdfOrcFormatNode(astAzureDataLakeStoreDestinationNode);
            }

            // Only the first input is mapped. With no inputs the column list stays empty, and
            // external column mapping still runs.
            var input0 = component.inputs.FirstOrDefault();
            if (input0 != null)
            {
                foreach (var col in input0.inputColumns)
                {
                    AstDataflowColumnMappingNode inputColumnNode = new AstDataflowColumnMappingNode(astAzureDataLakeStoreDestinationNode);
                    // The name falls back in two steps: the column's own Name, then the name
                    // registered for its lineage ID, then CachedName. For example, a column with
                    // an empty Name and lineage 17 takes what GetOutputColumnName(17) returns, and
                    // CachedName applies only if that is empty too.
                    inputColumnNode.SourceColumn = string.IsNullOrEmpty(col.Name) ? context.DataflowIdManager.GetOutputColumnName(col.LineageId) : col.Name;

                    if (string.IsNullOrEmpty(inputColumnNode.SourceColumn))
                    {
                        inputColumnNode.SourceColumn = col.CachedName;
                    }
                    
                    astAzureDataLakeStoreDestinationNode.Columns.Add(inputColumnNode);
                }
            }

            // This step is given the Columns collection, so it must run after the input columns
            // have been added.
            DestinationUtility.ProcessExternalColumnMappings(astAzureDataLakeStoreDestinationNode, astAzureDataLakeStoreDestinationNode.Columns, component, context);

            return astAzureDataLakeStoreDestinationNode;
        }
    }
}
