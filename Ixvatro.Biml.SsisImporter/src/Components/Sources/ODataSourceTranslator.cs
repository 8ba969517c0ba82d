/*
 * Converts an imported SSIS OData source component into an AstODataSourceNode. After the shared
 * translation and path registration, the UseResourcePath flag picks both the protocol version and
 * the property that supplies Source. Query options and the OData connection are then copied, and
 * ProcessColumnMappings finishes the node with its existing Columns.
 */
using Ixvatro.Biml.SsisEmitter.Model.Dataflow;
using Ixvatro.Biml.SsisImporter.IR;
using Ixvatro.Biml.SsisImporter.Translator.PlugIns;
using Ixvatro.Flow.FlowFramework.Model;
using Ixvatro.Languages.Biml.Connection;
using Ixvatro.Languages.Biml.Task;
using Ixvatro.Languages.Biml.Transformation;

namespace Ixvatro.Biml.SsisImporter.Translator.Components.Sources
{
    internal static class ODataSourceTranslator
    {
        [ComponentTranslatorMapping("{90C7770B-DE7C-435E-880E-E718C92C0573}")]
        [ComponentTranslatorMapping("{5ACD952A-F16A-41D8-A681-713640837664}")]
        [ComponentTranslatorMapping("{D23FD76B-F51D-420F-BBCB-19CBF6AC1AB4}")]
        public static AstTransformationNode Translate(Component component, IFrameworkItem parentItem, Context context)
        {
            return TranslateODataSource(component, parentItem, context);
        }

        private static AstODataSourceNode TranslateODataSource(Component component, IFrameworkItem parentItem, Context context)
        {
            var astNode = new AstODataSourceNode(parentItem)
            {
                ForceDisableIncrementalChangeTracking = Utility.ForceDisableIncrementalChangeTracking
            };
            ComponentTranslator.Translate(context, component, astNode);
            var outputPath = Utility.RegisterOutputPaths(component, context, astNode.OutputPath, astNode.ErrorPath);
            
            // With UseResourcePath true the node gets protocol V2 and Source from ResourcePath.
            // False is passed as the fallback, so an unread flag takes the V1 branch.
            if (Utility.GetSsisPropertyValue(component, "UseResourcePath", false))
            {
                astNode.ProtocolVersion = ODataProtocolVersion.V2;
                astNode.Source = Utility.GetSsisPropertyValue(component,"ResourcePath", AstODataSourceNode.SourceDefaultValue);
            }
            else
            {
                // No OData version appear to have been selected so we default to version 1 and use CollectionName
                astNode.ProtocolVersion = ODataProtocolVersion.V1;
                astNode.Source = Utility.GetSsisPropertyValue(component, "CollectionName", AstODataSourceNode.SourceDefaultValue);
            }
            // QueryOptions is read from Query in both branches, so it does not depend on the
            // protocol version chosen above.
            astNode.QueryOptions = Utility.GetSsisPropertyValue(component, "Query", AstODataSourceNode.QueryOptionsDefaultValue);

            // Only the last connection is kept, and a reference that is not an
            // AstODataConnectionNode becomes null through the as-cast.
            foreach (Connection connection in component.connections)
            {
                astNode.Connection = context.ConnectionManagerTranslator.TranslateReference(context, connection, astNode) as AstODataConnectionNode;
            }

            // No mappings are created in this method, so ProcessColumnMappings works on whatever
            // Columns already contains.
            ComponentTranslator.ProcessColumnMappings(context, astNode, outputPath, astNode.Columns);

            return astNode;
        }
    }
}
