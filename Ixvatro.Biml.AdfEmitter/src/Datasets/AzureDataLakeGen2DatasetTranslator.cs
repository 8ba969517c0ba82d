/*
 * Builds the ADF Dataset model for this file-based dataset node. The format dataset base
 * translator builds the dataset first. The code then looks up the location property that the base
 * produced and adds a fileSystem entry inside it. Order matters: the base call must run first, or
 * there is no location property to extend.
 */
using System.Linq;
using Ixvatro.Hadron.CoreLowerer.SchemaManagement;
using Ixvatro.Hadron.Extensions.SsisPipelineExtensions;
using Ixvatro.Languages.Biml;
using Ixvatro.Languages.Biml.ADF;
using Ixvatro.Languages.Biml.DataFactory;
using Ixvatro.Languages.Biml.Json;
using Ixvatro.Languages.Biml.Table;
using Ixvatro.Languages.Core.Globalization;
using Ixvatro.Languages.Json;
using Ixvatro.Utility.Logging;
using Ixvatro.Biml.AdfEmitter.IR;
using Ixvatro.Biml.AdfEmitter.Model;

namespace Ixvatro.Biml.AdfEmitter.Translators.Datasets
{
    internal class AzureDataLakeGen2DatasetTranslator
    {
        internal static Dataset GetDataset(Context context, AstAdfAzureDataLakeGen2DatasetNode datasetNode)
        {
            LogEvent logEvent = null;
            try
            {
                logEvent = LoggingManager.TryDefaultLogStart(false, "Emit ADF Dataset", nameof(AstAdfAzureDataLakeGen2DatasetNode), datasetNode.ScopedName);

                var dataset = FormatDatasetBaseTranslator.GetDataset(context, datasetNode, datasetNode.LinkedService);

                // The lookup takes the first property named location, and only a
                // NestedTypeProperty qualifies. If the base emitted no such property, or emitted
                // it as another type, the block is skipped and fileSystem is silently left out.
                if (dataset.Properties.TypeProperties.Properties.FirstOrDefault(x => x.Name == "location") is NestedTypeProperty location)
                {
                    // Added inside location rather than at the top level, with isStringLiteral
                    // false. The value comes from the node's FileSystem with the node class's
                    // default constant.
                    location.Properties.AddSimple(context, "fileSystem", datasetNode.FileSystem, AstAdfAzureDataLakeGen2DatasetNode.FileSystemDefaultValue, isStringLiteral: false);
                }

                return dataset;
            }
            finally
            {
                // Closes the log event whether the lookup succeeds, is skipped or throws.
                logEvent.LogEnd();
            }
        }
    }
}
