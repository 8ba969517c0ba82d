using Ixvatro.Biml.SsisImporter.IR;
using Ixvatro.Biml.SsisImporter.Translator.PlugIns;
using Ixvatro.Biml.SsisEmitter.Model.Dataflow;
using Ixvatro.Languages.Biml.Transformation;
using Ixvatro.Languages.Biml.Transformation.Destination;

namespace Ixvatro.Biml.SsisImporter.Translator.Components.Destinations
{
    // Translator handling ADF Destination Azure Data Lake Store v1.0 (8DA75FED-1B7C-407D-B2AD-2B24209CCCA4), 
    // ADF Destination Azure Data Lake Store v2.0 (D658C424-8CF0-441C-B3C4-955E183B7FBA) and 
    // ADF Destination Azure Data Lake Store v3.0 (A1DF9F6D-8EE4-4EF0-BB2E-D526130D7A7B)
    internal static class DataStreamingDestinationTranslator
    {
        /// <summary>
        /// These are the same three component ids mapped by the data lake store translator. Which
        /// of the two translators serves them depends on how the plug-in lookup resolves
        /// duplicates.
        /// </summary>
        [ComponentTranslatorMapping("{A1DF9F6D-8EE4-4EF0-BB2E-D526130D7A7B}")]
        [ComponentTranslatorMapping("{D658C424-8CF0-441C-B3C4-955E183B7FBA}")]
        [ComponentTranslatorMapping("{8DA75FED-1B7C-407D-B2AD-2B24209CCCA4}")]
        public static AstTransformationNode Translate(Component component, Ixvatro.Flow.FlowFramework.Model.IFrameworkItem parentItem, Context context)
        {
            return TranslateDataStreamingDestination(component, parentItem, context);
        }

        // Translator handling ADF Destination Azure Data Lake Store v1.0 (8DA75FED-1B7C-407D-B2AD-2B24209CCCA4), 
        // ADF Destination Azure Data Lake Store v2.0 (D658C424-8CF0-441C-B3C4-955E183B7FBA) and 
        // ADF Destination Azure Data Lake Store v3.0 (A1DF9F6D-8EE4-4EF0-BB2E-D526130D7A7B)
        private static AstDataStreamingDestinationNode TranslateDataStreamingDestination(Component component, Ixvatro.Flow.FlowFramework.Model.IFrameworkItem parentItem, Context context)
        {
            // The flag is set at construction, ahead of the shared translation, as in the other
            // destinations.
            var astDataStreamingDestinationNode = new AstDataStreamingDestinationNode(parentItem) 
            { 
                ForceDisableIncrementalChangeTracking = Utility.ForceDisableIncrementalChangeTracking 
            };

            ComponentTranslator.Translate(context, component, astDataStreamingDestinationNode);

            // No connection, columns or format are read here. Apart from the common settings and
            // input paths, only the id column name is carried over.
            Utility.RegisterInputPaths(astDataStreamingDestinationNode, component, context);

            // When IDColumnName is absent, the node's own default is used.
            astDataStreamingDestinationNode.IdColumn = Utility.GetSsisPropertyValue(component, "IDColumnName", AstDataStreamingDestinationNode.IdColumnDefaultValue);

            return astDataStreamingDestinationNode;
        }
    }
}
