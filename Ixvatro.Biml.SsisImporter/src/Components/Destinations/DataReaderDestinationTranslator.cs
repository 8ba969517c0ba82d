/*
 * Builds a data reader destination node from an imported component. The shared component
 * translation runs first, then the input paths are registered and two timeout properties are read.
 * Last, the input columns are turned into column mappings on the node's Columns collection.
 */
using Ixvatro.Biml.SsisEmitter.Model.Dataflow;
using Ixvatro.Biml.SsisImporter.IR;
using Ixvatro.Biml.SsisImporter.Translator.PlugIns;
using Ixvatro.Languages.Biml.Transformation;
using Ixvatro.Languages.Biml.Transformation.Destination;
using IFrameworkItem = Ixvatro.Flow.FlowFramework.Model.IFrameworkItem;

namespace Ixvatro.Biml.SsisImporter.Translator.Components.Destinations
{
    internal static class DataReaderDestinationTranslator
    {
        /// <summary>
        /// Carries no mapping attribute, unlike the attributed translators beside it, and only
        /// forwards to the private builder.
        /// </summary>
        public static AstTransformationNode Translate(Component component, IFrameworkItem parentItem, Context context)
        {
            return TranslateDataReaderDestination(component, parentItem, context);
        }
        private static AstDataReaderDestinationNode TranslateDataReaderDestination(Component component,
            IFrameworkItem parentItem, Context context)
        {
            var componentNode = new AstDataReaderDestinationNode(parentItem) { ForceDisableIncrementalChangeTracking = Utility.ForceDisableIncrementalChangeTracking };

            ComponentTranslator.Translate(context, component, componentNode);
            Utility.RegisterInputPaths(componentNode, component, context);

            // The second argument is the node's own default, passed as the fallback value. The
            // node's Timeout is read from the SSIS property named ReadTimeout.
            componentNode.FailOnTimeout =
                component.GetSsisPropertyValue("FailOnTimeout", AstDataReaderDestinationNode.FailOnTimeoutDefaultValue);
            componentNode.Timeout =
                component.GetSsisPropertyValue("ReadTimeout", AstDataReaderDestinationNode.TimeoutDefaultValue);

            // Mappings here come from input column names, not from external metadata as in the
            // flat file destination.
            DestinationUtility.ProcessInputColumnMappings(componentNode, componentNode.Columns, component, context);

            return componentNode;
        }
    }
}
