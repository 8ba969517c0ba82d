/*
 * Builds a flat file destination node. The shared component translation and input-path
 * registration come first, then the connection reference and the Overwrite and Header flags. Last
 * come the external-column mappings, which add renamed columns, optional unmapped-column
 * annotations and unused upstream columns.
 */
using Ixvatro.Biml.SsisEmitter.Model.Dataflow;
using Ixvatro.Biml.SsisImporter.IR;
using Ixvatro.Biml.SsisImporter.Translator.PlugIns;
using Ixvatro.Languages.Biml.Transformation;
using Ixvatro.Languages.Biml.Transformation.Destination;
using IFrameworkItem = Ixvatro.Flow.FlowFramework.Model.IFrameworkItem;

namespace Ixvatro.Biml.SsisImporter.Translator.Components.Destinations
{
    internal static class FlatFileDestinationTranslator
    {
        [ComponentTranslatorMapping("{A1DF9F6D-8EE4-4EF0-BB2E-D526130D7A7B}")]
        [ComponentTranslatorMapping("{D658C424-8CF0-441C-B3C4-955E183B7FBA}")]
        [ComponentTranslatorMapping("{8DA75FED-1B7C-407D-B2AD-2B24209CCCA4}")]
        public static AstTransformationNode Translate(Component component, IFrameworkItem parentItem, Context context)
        {
            return TranslateFlatFileDestination(component, parentItem, context);
        }

        private static AstFlatFileDestinationNode TranslateFlatFileDestination(Component component, IFrameworkItem parentItem, Context context)
        {
            var target = new AstFlatFileDestinationNode(parentItem) { ForceDisableIncrementalChangeTracking = Utility.ForceDisableIncrementalChangeTracking };
            ComponentTranslator.Translate(context, component, target);
            Utility.RegisterInputPaths(target, component, context);

            // Each connection is translated in turn and overwrites the previous assignment, so
            // with several connections only the last is kept. A translated reference that is not a
            // flat file connection node becomes null through the as cast.
            foreach (Connection connection in component.connections)
            {
                target.Connection = context.ConnectionManagerTranslator.TranslateReference(context, connection, target) as Languages.Biml.Connection.AstFlatFileConnectionNode;
            }
            // Both flags pass the node's defaults as the fallback values for the property lookups.
            target.Overwrite = component.GetSsisPropertyValue("Overwrite", AstFlatFileDestinationNode.OverwriteDefaultValue);
            target.Header = component.GetSsisPropertyValue("Header", AstFlatFileDestinationNode.HeaderDefaultValue);

            // Mappings come from external metadata columns rather than input column names, and
            // only renamed columns produce a source-to-target pair.
            DestinationUtility.ProcessExternalColumnMappings(target, target.Columns, component, context);

            return target;
        }
    }
}
