/*
 * Builds an Azure Databricks Delta Lake copy source from the queryable source result and, only
 * when a date or time format is given, attaches an exportSettings block that carries both formats.
 */
using Ixvatro.Biml.AdfEmitter.IR;
using Ixvatro.Biml.AdfEmitter.Model;
using Ixvatro.Flow.FlowFramework.Model;
using Ixvatro.Languages.Biml.DataFactory;

namespace Ixvatro.Biml.AdfEmitter.Translators.Sources
{
    internal class AzureDatabricksDeltaLakeSourceTranslator
    {
        internal static NestedTypeProperty GetSource(Context context, IFrameworkItem parentItem, AstAdfAzureDatabricksDeltaLakeSourceNode sourceNode)
        {
            NestedTypeProperty source = QueryableSourceBaseTranslator.GetSource(context, parentItem, sourceNode);

            // Whitespace-only text counts as absent. When both formats are blank, no
            // exportSettings block is created.
            if (!string.IsNullOrWhiteSpace(sourceNode.DateFormat) ||
                !string.IsNullOrWhiteSpace(sourceNode.TimeFormat))
            {
                NestedTypeProperty exportSettings = new NestedTypeProperty(source) { Name = "exportSettings" };
                exportSettings.Properties.AddSimple(context, "dateFormat", sourceNode.DateFormat, AstAdfAzureDatabricksDeltaLakeSourceNode.DateFormatDefaultValue, false, sourceNode?.GetType(), nameof(sourceNode.DateFormat));
                exportSettings.Properties.AddSimple(context, "timeFormat", sourceNode.TimeFormat, AstAdfAzureDatabricksDeltaLakeSourceNode.TimeFormatDefaultValue, false, sourceNode?.GetType(), nameof(sourceNode.TimeFormat));

                // The block is attached only after both formats have been added to it. When only
                // one format is set, the other is still passed to AddSimple along with its
                // default.
                source.Properties.Add(exportSettings);
            }

            return source;
        }
    }
}
