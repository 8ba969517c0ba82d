/*
 * Builds an HDFS file destination node from a data-flow component, in the same order as the Azure
 * Data Lake Store translator but with a Hadoop connection. Translate is the mapped entry point and
 * only forwards to the private builder. The builder applies shared component translation,
 * registers input paths, resolves the connection, reads the file path and format, maps the columns
 * of the first input and ends with external column mappings. No error output path is registered
 * here.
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
    // Translator handling ADF Destination HDFS v1.0 (8DA75FED-1B7C-407D-B2AD-2B24209CCCA4), 
    // ADF Destination HDFS v2.0 (D658C424-8CF0-441C-B3C4-955E183B7FBA) and 
    // ADF Destination HDFS v3.0 (A1DF9F6D-8EE4-4EF0-BB2E-D526130D7A7B)
    internal static class HdfsFileDestinationTranslator
    {
        /// <summary>
        /// The three attributes route three component class GUIDs to this one method.
        /// </summary>
        [ComponentTranslatorMapping("{A1DF9F6D-8EE4-4EF0-BB2E-D526130D7A7B}")]
        [ComponentTranslatorMapping("{D658C424-8CF0-441C-B3C4-955E183B7FBA}")]
        [ComponentTranslatorMapping("{8DA75FED-1B7C-407D-B2AD-2B24209CCCA4}")]
        public static AstTransformationNode Translate(Component component, Ixvatro.Flow.FlowFramework.Model.IFrameworkItem parentItem, Context context)
        {
            return TranslateHdfsFileDestination(component, parentItem, context);
        }

        private static AstHdfsFileDestinationNode TranslateHdfsFileDestination(Component component, Ixvatro.Flow.FlowFramework.Model.IFrameworkItem parentItem, Context context)
        {
            var astHdfsFileDestinationNode = new AstHdfsFileDestinationNode(parentItem) 
            { 
                ForceDisableIncrementalChangeTracking = Utility.ForceDisableIncrementalChangeTracking 
            };

            ComponentTranslator.Translate(context, component, astHdfsFileDestinationNode);

            Utility.RegisterInputPaths(astHdfsFileDestinationNode, component, context);

            foreach (var connection in component.connections)
            {
                // The last connection in the loop sets Connection. The as cast gives null when the
                // translated reference is not an AstHadoopConnectionNode.
                astHdfsFileDestinationNode.Connection = context.ConnectionManagerTranslator.TranslateReference(context, connection, astHdfsFileDestinationNode) as AstHadoopConnectionNode;
            }

            astHdfsFileDestinationNode.FilePath = Utility.GetSsisPropertyValue(component, "FilePath", AstCloudDestinationBaseNode.FilePathDefaultValue);

            // An absent FileFormat reads as 0, which gives delimited text. 1 selects Avro and 2
            // selects ORC. Any other value leaves Format unset.
            var fileFormat = Utility.GetSsisPropertyValue(component, "FileFormat", 0);
            if (fileFormat == 0)
            {
                AstAdfDelimitedTextFormatNode delimitedTextFormatProperties = new AstAdfDelimitedTextFormatNode(astHdfsFileDestinationNode);
                
                delimitedTextFormatProperties.ColumnDelimiter = Utility.GetSsisPropertyValue(component, "ColumnDelimiter", AstAdfDelimitedTextFormatNode.ColumnDelimiterDefaultValue);
                delimitedTextFormatProperties.FirstRowAsHeader = Utility.GetSsisPropertyValue(component, "FirstRowAsColumnNames", AstAdfDelimitedTextFormatNode.FirstRowAsHeaderDefaultValue);
                
                astHdfsFileDestinationNode.Format = delimitedTextFormatProperties;
            }
            else if (fileFormat == 1)
            {
                astHdfsFileDestinationNode.Format = new AstAdfAvroFormatNode(astHdfsFileDestinationNode);
            }
            else if (fileFormat == 2)
            {
                astHdfsFileDestinationNode.Format = new AstAdfOrcFormatNode(astHdfsFileDestinationNode);
            }

            // Only the first input contributes column mappings. If there is none, Columns stays
            // empty.
            var input0 = component.inputs.FirstOrDefault();
            if (input0 != null)
            {
                foreach (var col in input0.inputColumns)
                {
                    AstDataflowColumnMappingNode inputColumnNode = new AstDataflowColumnMappingNode(astHdfsFileDestinationNode);
                    // Lookup order is Name, then the lineage-registered output name, then
                    // CachedName. For example, an empty Name with lineage 8 uses
                    // GetOutputColumnName(8), or CachedName if that also comes back empty.
                    inputColumnNode.SourceColumn = string.IsNullOrEmpty(col.Name) ? context.DataflowIdManager.GetOutputColumnName(col.LineageId) : col.Name;

                    if (string.IsNullOrEmpty(inputColumnNode.SourceColumn))
                    {
                        inputColumnNode.SourceColumn = col.CachedName;
                    }
                    
                    astHdfsFileDestinationNode.Columns.Add(inputColumnNode);
                }
            }

            // This step receives the mappings built above, so it has to follow the column loop.
            DestinationUtility.ProcessExternalColumnMappings(astHdfsFileDestinationNode, astHdfsFileDestinationNode.Columns, component, context);

            return astHdfsFileDestinationNode;
        }
    }
}
