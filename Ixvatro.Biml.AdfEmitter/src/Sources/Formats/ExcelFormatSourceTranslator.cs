/*
 * Translates an Excel format source using only the additional-columns base, so it gets the
 * resolved type, storeSettings and any additionalColumns. Unlike delimited text or JSON, it adds
 * no formatSettings or compression settings.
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
    internal class ExcelFormatSourceTranslator
    {
        #region GetSource

        internal static NestedTypeProperty GetSourceFormat(Context context, IFrameworkItem parentItem, NestedTypeProperty sourceProperty, AstAdfFormatDatasetSourceBaseNode sourceNode, AstAdfExcelFormatSourceNode sourceFormatNode)
        {
            // Add base properties.
            sourceProperty = AdditionalColumnsFormatSourceBaseTranslator.GetSourceFormat(context, parentItem, sourceProperty, sourceFormatNode);

            // Returns the same instance that came in, now carrying the added properties.
            return sourceProperty;
        }

        #endregion
    }
}
