/*
 * Builds a REST resource dataset. The general base translator produces it, then relativeUrl,
 * requestMethod and requestBody are added as simple type properties. Additional headers and
 * pagination rules each become one nested type property holding a simple child per entry, emitted
 * only when that collection is non-null and non-empty. A log event brackets everything and is
 * ended in finally.
 */
namespace Ixvatro.Biml.AdfEmitter.Translators.Datasets;

using Ixvatro.Languages.Biml.DataFactory;
using Ixvatro.Biml.AdfEmitter.IR;
using Ixvatro.Utility.Logging;
using Ixvatro.Biml.AdfEmitter.Model;
using Ixvatro.Biml.Hierarchy.Parent;
using Ixvatro.Data.Hierarchy;

/// <summary>
/// Generates ADF content for RestResource dataset objects.
/// </summary>
internal class RestResourceDatasetTranslator
{
    internal static Dataset GetDataset(Context context, AstAdfRestResourceDatasetNode datasetNode)
    {
        LogEvent logEvent = null;
        try
        {
            logEvent = LoggingManager.TryDefaultLogStart(false, "Emit ADF Dataset", new[] { nameof(AstAdfRestResourceDatasetNode), datasetNode.ScopedName });
            Dataset dataset = DatasetBaseTranslator.GetDataset(context, datasetNode, datasetNode.LinkedService);

            #region TypeProperty Translator

            // These three calls pass each value with its node default constant and false as the
            // flag argument.
            dataset.Properties.TypeProperties.AddSimple(context, "relativeUrl", datasetNode.RelativeUrl, AstAdfRestResourceDatasetNode.RelativeUrlDefaultValue, false, datasetNode?.GetType(), nameof(datasetNode.RelativeUrl));
            dataset.Properties.TypeProperties.AddSimple(context, "requestMethod", datasetNode.RequestMethod, AstAdfRestResourceDatasetNode.RequestMethodDefaultValue, false, datasetNode?.GetType(), nameof(datasetNode.RequestMethod));
            dataset.Properties.TypeProperties.AddSimple(context, "requestBody", datasetNode.RequestBody, AstAdfRestResourceDatasetNode.RequestBodyDefaultValue, false, datasetNode?.GetType(), nameof(datasetNode.RequestBody));

            // With null or zero headers, no additionalHeaders entry is emitted at all; two
            // headers, for example, give one nested property with two children.
            if (datasetNode.AdditionalHeaders != null && datasetNode.AdditionalHeaders.Count > 0)
            {
                var additionalHeaders = new NestedTypeProperty(dataset.Properties.TypeProperties)
                {
                    Name = "additionalHeaders"
                };

                foreach (var property in datasetNode.AdditionalHeaders)
                {
                    // Each child uses the header's Name as its key, null as the default and true
                    // as the flag.
                    additionalHeaders.Properties.AddSimple(context, property.Name, property.Value, null, true, property?.GetType(), nameof(property.Value));
                }

                // The nested property is appended to the type properties only after its children
                // are filled.
                dataset.Properties.TypeProperties.Properties.Add(additionalHeaders);
            }

            // The same null-or-empty check applies here, so an empty rule list leaves
            // paginationRules out.
            if (datasetNode.PaginationRules != null && datasetNode.PaginationRules.Count > 0)
            {
                var paginationRules = new NestedTypeProperty(dataset.Properties.TypeProperties)
                {
                    Name = "paginationRules"
                };

                foreach (var property in datasetNode.PaginationRules)
                {
                    // Each rule's Name becomes a child key under paginationRules, with the same
                    // null default and true flag.
                    paginationRules.Properties.AddSimple(context, property.Name, property.Value, null, true, property?.GetType(), nameof(property.Value));
                }

                dataset.Properties.TypeProperties.Properties.Add(paginationRules);
            }
            #endregion TypeProperty Translator

            return dataset;
        }
        finally
        {
            logEvent.LogEnd();
        }
    }
}
