/*
 * Builds the Data Factory linked-service model for an HDInsight node. GetLinkedService has
 * LinkedServiceBaseTranslator create the LinkedService first, then appends the cluster-specific
 * type properties. It also adds a nested reference to the linked service held in the node's
 * LinkedService, and records that service's ARM template id as a dependency. A log event is
 * started before the build and ended in a finally block.
 */
using Ixvatro.Biml.AdfEmitter.Model;
using Ixvatro.Utility.Logging;
using Ixvatro.Biml.AdfEmitter.IR;

using Ixvatro.Languages.Biml.DataFactory;

namespace Ixvatro.Biml.AdfEmitter.Translators.LinkedServices
{
    internal class HDInsightLinkedServiceTranslator
    {
        /// <summary>
        /// Returns the filled LinkedService. Each AddSimple call takes the JSON key, the node's
        /// value, the node type's declared default, a flag, and the node type plus property name;
        /// among the node's own values, clusterUri alone passes true for the flag.
        /// </summary>
        internal static LinkedService GetLinkedService(Context context, AstAdfHdInsightLinkedServiceNode linkedServiceNode)
        {
            LogEvent log = null;
            try
            {
                // The log event is tagged with the node's ScopedName so log output can be matched
                // to the Biml element being emitted.
                log = LoggingManager.TryDefaultLogStart(false, "Emit ADF LinkedService", nameof(AstAdfHdInsightLinkedServiceNode), linkedServiceNode.ScopedName);
                LinkedService linkedService = LinkedServiceBaseTranslator.GetLinkedService(context, linkedServiceNode);

                linkedService.Properties.TypeProperties.AddSimple(context, "clusterUri", linkedServiceNode.ClusterUri, AstAdfHdInsightLinkedServiceNode.ClusterUriDefaultValue, true, linkedServiceNode?.GetType(), nameof(AstAdfHdInsightLinkedServiceNode.ClusterUri));
                linkedService.Properties.TypeProperties.AddSimple(context, "userName", linkedServiceNode.Username, AstAdfHdInsightLinkedServiceNode.UsernameDefaultValue, false, linkedServiceNode?.GetType(), nameof(AstAdfHdInsightLinkedServiceNode.Username));
                // The password goes through AddSecureString instead of AddSimple, and no default
                // value is passed for it.
                linkedService.Properties.TypeProperties.AddSecureString(context, "password", linkedServiceNode.Password, true);
                linkedService.Properties.TypeProperties.AddSimple(context, "isEspEnabled", linkedServiceNode.IsEspEnabled, AstAdfHdInsightLinkedServiceNode.IsEspEnabledDefaultValue, false, linkedServiceNode?.GetType(), nameof(AstAdfHdInsightLinkedServiceNode.IsEspEnabled));
                linkedService.Properties.TypeProperties.AddSimple(context, "fileSystem", linkedServiceNode.FileSystem, AstAdfHdInsightLinkedServiceNode.FileSystemDefaultValue, false, linkedServiceNode?.GetType(), nameof(AstAdfHdInsightLinkedServiceNode.FileSystem));

                // The nested object holds referenceName, set to the referenced node's Name, and
                // the constant type LinkedServiceReference. It receives linkedService.Properties
                // in its constructor but is appended to TypeProperties.Properties below.
                var linkedServiceEndpointProperty = new NestedTypeProperty(linkedService.Properties)
                {
                    Name = "LinkedServiceName"
                };

                linkedServiceEndpointProperty.Properties.AddSimple(context, "referenceName", linkedServiceNode.LinkedService.Name, null, true, typeof(string));
                linkedServiceEndpointProperty.Properties.AddSimple(context, "type", "LinkedServiceReference", null, true, typeof(string));

                linkedService.Properties.TypeProperties.Properties.Add(linkedServiceEndpointProperty);

                // Passes the referenced linked service's ArmTemplateId so the emitted template
                // lists it as a dependency of this linked service.
                linkedService.AddArmTemplateDependency(linkedServiceNode.LinkedService.ArmTemplateId);

                return linkedService;
            }
            finally
            {
                // log is declared before the try so this finally block can reach it and end the
                // event whether the build returns or throws.
                log.LogEnd();
            }
        }
    }
}
