/*
 * Emits an HTTP dataset by letting the format base translator build it, then finding the location
 * property among its type properties and adding a relative URL inside it. A log event brackets the
 * work.
 */
using System.Linq;


using Ixvatro.Biml.AdfEmitter.Model;
using Ixvatro.Biml.AdfEmitter.IR;
using Ixvatro.Languages.Biml.DataFactory;
using Ixvatro.Languages.Biml.Expression;

namespace Ixvatro.Biml.AdfEmitter.Translators.Datasets
{
    internal class HttpDatasetTranslator
    {
        internal static Model.Dataset GetDataset(Context context, AstAdfHttpDatasetNode datasetNode)
        {
            Ixvatro.Utility.Logging.LogEvent logEvent = null;
            try
            {
                logEvent = Ixvatro.Utility.Logging.LoggingManager.TryDefaultLogStart(false, "Emit ADF Dataset", "AstAdfHttpDatasetNode", datasetNode.ScopedName);
                Model.Dataset dataset = FormatDatasetBaseTranslator.GetDataset(context, datasetNode, datasetNode.LinkedService);

                // The name must match exactly, including case. The as cast yields null if no such
                // property exists or if it is not a nested property.
                NestedTypeProperty location = dataset.Properties.TypeProperties.Properties.FirstOrDefault(x => x.Name == "location") as NestedTypeProperty;

                // Without a location, RelativeUrl is not written anywhere.
                if (location != null)
                {
                    location.Properties.AddSimple(context, "relativeUrl", datasetNode.RelativeUrl, AstAdfHttpDatasetNode.RelativeUrlDefaultValue, false, datasetNode?.GetType(), "RelativeUrl");
                }

                return dataset;
            }
            finally
            {
                Ixvatro.Utility.Logging.LogEventExtensions.LogEnd(logEvent);
            }
        }
    }
}
