/*
 * Converts an imported cache transform component into an AstCacheTransformNode. The node receives
 * the duplicate-key setting, the input and output paths, the cache connection and the column
 * mappings. Translate is chosen by either mapping attribute and delegates to TranslateAggregate.
 * TranslateAggregate runs the shared component translation on the new node first and then performs
 * the remaining steps in order.
 */
using Ixvatro.Biml.SsisEmitter.Model;
using Ixvatro.Biml.SsisEmitter.Translator;
using Ixvatro.Biml.SsisEmitter.Model.Dataflow;
using Ixvatro.Biml.SsisImporter.Translator.PlugIns;
using Ixvatro.Flow.FlowFramework.Model;
using Ixvatro.Biml.SsisImporter.Translator.Components.Destinations;
using Ixvatro.Languages.Biml;
using Ixvatro.Languages.Biml.Connection;
using Ixvatro.Languages.Biml.Transformation;


namespace Ixvatro.Biml.SsisImporter.Translator.Components.Transforms
{
    internal static class CacheTranslator
    {
        /// <summary>
        /// Translates the specified component.
        /// </summary>
        /// <param name="component">The component.</param>
        /// <param name="parentItem">The parent item.</param>
        /// <param name="context">The context.</param>
        /// <returns></returns>
        [ComponentTranslatorMapping("{A236DD44-4409-433E-A1CE-283DA18F4E0F}")]
        [ComponentTranslatorMapping("{BF818E79-2C1C-410D-ADEA-B2D1A04FED01}")]
        public static AstTransformationNode Translate(Component component, IFrameworkItem parentItem, IR.Context context)
        {
            return TranslateAggregate(component, parentItem, context);
        }

        /// <summary>
        /// Translates the cache transform.
        /// </summary>
        /// <param name="component">The component.</param>
        /// <param name="parentItem">The parent item.</param>
        /// <param name="context">The context.</param>
        /// <returns></returns>
        private static AstCacheTransformNode TranslateAggregate(Component component, IFrameworkItem parentItem, IR.Context context)
        {
            AstCacheTransformNode astCacheTransformNode = new(parentItem) { ForceDisableIncrementalChangeTracking = Utility.ForceDisableIncrementalChangeTracking };

            ComponentTranslator.Translate(context, component, astCacheTransformNode);

            // When the component lacks the TreatDuplicateKeysAsError property, the node's declared
            // default value is used instead.
            astCacheTransformNode.TreatDuplicateKeysAsError = Utility.GetSsisPropertyValue(component, CustomPropertyNames.TreatDuplicateKeysAsError, AstCacheTransformNode.TreatDuplicateKeysAsErrorDefaultValue);

            Utility.RegisterInputPaths(astCacheTransformNode, component, context);
            // The component's outputs are registered against the node's existing OutputPath
            // instead of against newly created path nodes.
            Utility.RegisterOutputPaths(component, context, astCacheTransformNode.OutputPath);

            // Each connection overwrites Connection, so with several connections only the last
            // translated one remains. With none, Connection is left as it was.
            foreach (Ixvatro.Biml.SsisEmitter.Model.Dataflow.Connection connection in component.connections)
            {
                // The as cast stores null, rather than throwing, when the translated reference is
                // not an AstCacheConnectionNode.
                astCacheTransformNode.Connection = context.ConnectionManagerTranslator.TranslateReference(context, connection, astCacheTransformNode) as AstCacheConnectionNode;
            }

            // Input column mappings are written into the node's Columns by the shared destination
            // helper, which is given the CacheColumnName property name.
            DestinationUtility.ProcessInputColumnMappings(astCacheTransformNode, astCacheTransformNode.Columns, component, context, CustomPropertyNames.CacheColumnName);

            return astCacheTransformNode;
        }
    }
}
