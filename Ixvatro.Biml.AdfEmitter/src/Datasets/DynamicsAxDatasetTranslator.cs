/*
 * Builds the ADF Dataset model for this path-based dataset node. The generic dataset base
 * translator builds the dataset from the node and its linked service. A single path type property
 * is then appended and the dataset is returned. Both steps run inside one log event.
 */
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
    internal class DynamicsAxDatasetTranslator
    {
        internal static Dataset GetDataset(Context context, AstAdfDynamicsAxDatasetNode datasetNode)
        {
            LogEvent logEvent = null;
            try
            {
                logEvent = LoggingManager.TryDefaultLogStart(false, "Emit ADF Dataset", nameof(AstAdfDynamicsAxDatasetNode), datasetNode.ScopedName);

                // The generic base adds no type-specific properties, so the path entry below is
                // this type's only addition.
                var dataset = DatasetBaseTranslator.GetDataset(context, datasetNode, datasetNode.LinkedService);

                // The value comes from the node's Path with the node class's default constant. It
                // is passed with isStringLiteral true.
                TranslatorExtensions.AddSimple(dataset.Properties.TypeProperties, context, "path", datasetNode.Path, AstAdfDynamicsAxDatasetNode.PathDefaultValue, isStringLiteral: true);

                return dataset;
            }
            finally
            {
                // Closes the log event even if the base call or AddSimple throws.
                logEvent.LogEnd();
            }
        }
    }
}
