/*
 * Builds HTTP source properties from the format-dataset base translator. Its storeSettings entry
 * is then filled with a type string, the request timeout, method and body, and any extra request
 * headers. Headers go into a nested additionalHeaders object whose entries are named after each
 * header. All of this is skipped if the base result has no nested storeSettings property.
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
    internal class HttpSourceTranslator
    {
        internal static NestedTypeProperty GetSource(Context context, Flow.FlowFramework.Model.IFrameworkItem parentItem, AstAdfHttpSourceNode sourceNode)
        {
            NestedTypeProperty source = FormatDatasetSourceBaseTranslator.GetSource(context, parentItem, sourceNode);
            if (source.Properties.FirstOrDefault(x => x.Name == "storeSettings") is NestedTypeProperty storeSettings)
            {
                storeSettings.Properties.AddSimple(context, "type", context.VersionResource.GetString(sourceNode.GetType().Name + "_Type"), hardCodedValue: true, customType: typeof(string));
                // RequestTimeout is emitted under the key httpRequestTimeout.
                storeSettings.Properties.AddSimple(context, "httpRequestTimeout", sourceNode.RequestTimeout, AstAdfHttpSourceNode.RequestTimeoutDefaultValue, customType: sourceNode?.GetType(), propertyName: "RequestTimeout");
                // The method is passed with hardCodedValue set, unlike the timeout and the body.
                storeSettings.Properties.AddSimple(context, "requestMethod", sourceNode.RequestMethod, AstAdfHttpSourceNode.RequestMethodDefaultValue, hardCodedValue: true, customType: sourceNode?.GetType(), propertyName: "RequestMethod");
                storeSettings.Properties.AddSimple(context, "requestBody", sourceNode.RequestBody, AstAdfHttpSourceNode.RequestBodyDefaultValue, customType: sourceNode?.GetType(), propertyName: "RequestBody");

                // A null or empty header collection emits no additionalHeaders object.
                if (sourceNode.AdditionalHeaders != null && sourceNode.AdditionalHeaders.Count > 0)
                {
                    NestedTypeProperty ahProperty = new NestedTypeProperty(storeSettings) { Name = "additionalHeaders" };
                    foreach (AstAdfWebActivityKeyValueNode header in sourceNode.AdditionalHeaders)
                    {
                        // Each header becomes one entry keyed by its own name, e.g. a header
                        // Accept with value text/csv yields an entry Accept holding text/csv;
                        // entry order follows the collection.
                        ahProperty.Properties.AddSimple(context, header.Name, header.Value, hardCodedValue: true, customType: header?.GetType(), propertyName: "Value");
                    }
                    storeSettings.Properties.Add(ahProperty);
                }
            }
            return source;
        }

    }
}
