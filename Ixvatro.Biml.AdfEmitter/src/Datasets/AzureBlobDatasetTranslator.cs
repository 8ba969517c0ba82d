/*
 * Builds an ADF Dataset for an Azure Blob dataset node. The format-based base translator produces
 * the dataset, and the blob container is then added inside its nested location property. The work
 * is wrapped in a log span that is closed in finally.
 */
using System.Linq;

using Ixvatro.Biml.AdfEmitter.Model;
using Ixvatro.Languages.Biml.DataFactory;
using Ixvatro.Utility.Logging;

namespace Ixvatro.Biml.AdfEmitter.Translators.Datasets
{
    internal class AzureBlobDatasetTranslator
    {
        static internal Dataset GetDataset(Biml.AdfEmitter.IR.Context context, AstAdfAzureBlobDatasetNode datasetNode)
        {
            LogEvent logEvent = null;

            try
            {
                logEvent = Ixvatro.Utility.Logging.LoggingManager.TryDefaultLogStart(
                    false, "Emit ADF Dataset", new string[] { nameof(AstAdfAzureBlobDatasetNode), datasetNode.ScopedName });

                var dataset = FormatDatasetBaseTranslator.GetDataset(context, datasetNode, datasetNode.LinkedService);

                // Takes the first type property named location. The as cast yields null if that
                // property is missing or is not a nested property.
                var location = dataset.Properties.TypeProperties.Properties.FirstOrDefault(x => x.Name == "location") as NestedTypeProperty;

                // Without such a location entry, the container is left out of the output and no
                // error is raised.
                if (location != null)
                {
                    location.Properties.AddSimple(context, "container", datasetNode.Container, AstAdfAzureBlobDatasetNode.ContainerDefaultValue, false, datasetNode?.GetType(), nameof(AstAdfAzureBlobDatasetNode.Container));
                }

                return dataset;
            }
            finally
            {
                logEvent.LogEnd();
            }
        }
    }
}
