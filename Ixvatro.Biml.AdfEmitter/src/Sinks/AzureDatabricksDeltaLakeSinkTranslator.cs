/*
 * Builds a Databricks Delta Lake sink on top of the pre-copy-script sink base. When a date or time
 * format is set, it nests both formats under an importSettings object appended to the sink's
 * properties. When neither is set, the base result is returned as it came back.
 */
using Newtonsoft.Json.Linq;
using Ixvatro.Biml.AdfEmitter.IR;
using Ixvatro.Biml.AdfEmitter.Model;
using Ixvatro.Biml.AdfEmitter.Serialization;
using Ixvatro.Biml.Extensions.AzureDataFactory;
using Ixvatro.Flow.FlowFramework.Model;
using Ixvatro.Languages.Biml;
using Ixvatro.Languages.Biml.DataFactory;

namespace Ixvatro.Biml.AdfEmitter.Translators.Sinks
{
    internal class AzureDatabricksDeltaLakeSinkTranslator
    {
        #region GetSink 

        internal static NestedTypeProperty GetSink(Context context, IFrameworkItem parentItem, AstAdfAzureDatabricksDeltaLakeSinkNode sinkNode)
        {
            var toBeReturned = PreCopyScriptSinkBaseTranslator.GetSink(context, parentItem, sinkNode);

            // One non-blank format is enough. For example, DateFormat "yyyy-MM-dd" with TimeFormat
            // null still creates importSettings and passes both values to AddSimple, including the
            // null TimeFormat.
            if (!string.IsNullOrWhiteSpace(sinkNode.DateFormat) || !string.IsNullOrWhiteSpace(sinkNode.TimeFormat))
            {
                var importSettingsProperty = new NestedTypeProperty(toBeReturned)
                {
                    Name = "importSettings"
                };

                importSettingsProperty.Properties.AddSimple(context, "dateFormat", sinkNode.DateFormat,
                                           AstAdfAzureDatabricksDeltaLakeSinkNode.DateFormatDefaultValue, false,
                                           sinkNode?.GetType(), nameof(AstAdfAzureDatabricksDeltaLakeSinkNode.DateFormat));
                importSettingsProperty.Properties.AddSimple(context, "timeFormat", sinkNode.TimeFormat,
                                           AstAdfAzureDatabricksDeltaLakeSinkNode.TimeFormatDefaultValue, false,
                                           sinkNode?.GetType(), nameof(AstAdfAzureDatabricksDeltaLakeSinkNode.TimeFormat));

                // Attached only after both children are added, so importSettings comes last among
                // the sink's properties.
                toBeReturned.Properties.Add(importSettingsProperty);
            }

            return toBeReturned;
        }

        #endregion
    }
}
