/*
 * Builds HDFS source properties from the modified-date-time base translator. Its storeSettings
 * entry then gets a type string and, when the node carries DistCp settings, a nested
 * distcpSettings object. That nested object holds the resource manager endpoint, the temp script
 * path and the DistCp options, in that order. Nothing is added when the base result lacks a nested
 * storeSettings property.
 */
using System.Linq;
using Ixvatro.Biml.CoreLowerer;
using Ixvatro.Biml.CoreLowerer.SchemaManagement;
using Ixvatro.Languages.Biml;
using Ixvatro.Languages.Biml.Connection;
using Ixvatro.Languages.Biml.DataFactory;
using Ixvatro.Languages.DataTransformationModel;
using Ixvatro.Biml.AdfEmitter.IR;
using Ixvatro.Biml.AdfEmitter.Model;
using Ixvatro.Utility;

namespace Ixvatro.Biml.AdfEmitter.Translators.Sources
{
    internal class HdfsSourceTranslator
    {
        internal static NestedTypeProperty GetSource(Context context, Flow.FlowFramework.Model.IFrameworkItem parentItem, AstAdfHdfsSourceNode sourceNode)
        {
            NestedTypeProperty source = ModifiedDateTimeSourceBaseTranslator.GetSource(context, parentItem, sourceNode);
            if (source.Properties.FirstOrDefault(x => x.Name == "storeSettings") is NestedTypeProperty storeSettings)
            {
                storeSettings.Properties.AddSimple(context, "type", context.VersionResource.GetString(sourceNode.GetType().Name + "_Type"), hardCodedValue: true, customType: typeof(string));
                
                // With no DistCpSettings node, no distcpSettings object is emitted at all, not
                // even an empty one.
                if(sourceNode.DistCpSettings != null)
                {
                    // The object is created with storeSettings as its parent but attached only
                    // after its three entries are filled.
                    NestedTypeProperty distcpSettings = new NestedTypeProperty(storeSettings) { Name = "distcpSettings" };
                    // The endpoint and the script path are passed with hardCodedValue set, unlike
                    // distCpOptions.
                    distcpSettings.Properties.AddSimple(context, "resourceManagerEndpoint", sourceNode.DistCpSettings.ResourceManagerEndpoint, AstAdfHdfsSourceDistCpSettingsNode.ResourceManagerEndpointDefaultValue, hardCodedValue: true, customType: sourceNode?.DistCpSettings?.GetType(), propertyName: "ResourceManagerEndpoint");
                    distcpSettings.Properties.AddSimple(context, "tempScriptPath", sourceNode.DistCpSettings.TempScriptPath, AstAdfHdfsSourceDistCpSettingsNode.TempScriptPathDefaultValue, hardCodedValue: true, customType: sourceNode?.DistCpSettings?.GetType(), propertyName: "TempScriptPath");
                    distcpSettings.Properties.AddSimple(context, "distCpOptions", sourceNode.DistCpSettings.DistCpOptions, AstAdfHdfsSourceDistCpSettingsNode.DistCpOptionsDefaultValue, customType: sourceNode?.DistCpSettings?.GetType(), propertyName: "DistCpOptions");
                    storeSettings.Properties.Add(distcpSettings);
                }
                
            }
            return source;
        }

    }
}
