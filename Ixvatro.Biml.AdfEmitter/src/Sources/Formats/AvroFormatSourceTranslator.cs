/*
 * Translates an Avro format source by delegating to the additional-columns base. An Avro source
 * therefore gets the resolved type, storeSettings and any additionalColumns, but no formatSettings
 * object.
 */
using Newtonsoft.Json.Linq;
using Ixvatro.Biml.AdfEmitter.IR;
using Ixvatro.Biml.AdfEmitter.Model;
using Ixvatro.Biml.AdfEmitter.Serialization;
using Ixvatro.Biml.AdfEmitter.Serialization.DataFactory;
using Ixvatro.Biml.Extensions.AzureDataFactory;
using Ixvatro.Flow.FlowFramework.Model;
using Ixvatro.Languages.Biml;
using Ixvatro.Languages.Biml.DataFactory;

namespace Ixvatro.Biml.AdfEmitter.Translators.Sources.Formats
{
    internal class AvroFormatSourceTranslator
    {
        #region GetSource

        internal static NestedTypeProperty GetSourceFormat(Context context, IFrameworkItem parentItem, NestedTypeProperty sourceProperty, AstAdfFormatDatasetSourceBaseNode sourceNode, AstAdfAvroFormatSourceNode sourceFormatNode)
        {
            // Add additional properties.
            var sourcePropertyCopy = AdditionalColumnsFormatSourceBaseTranslator.GetSourceFormat(context, parentItem, sourceProperty, sourceFormatNode);
            // This is the same object that was passed in as sourceProperty, changed in place; no
            // separate copy is made.
            return sourcePropertyCopy;
        }

        #endregion
    }
}
