/*
 * Builds the ADF Dataset model for this entity-based dataset node. The entity-name dataset
 * translator does the work with the node and its linked service, and its result is returned
 * unchanged. The call is wrapped in a log event named after the node type and its scoped name.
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
    internal class DynamicsDatasetTranslator
    {
        internal static Dataset GetDataset(Context context, AstAdfDynamicsDatasetNode datasetNode)
        {
            LogEvent logEvent = null;
            try
            {
                logEvent = LoggingManager.TryDefaultLogStart(false, "Emit ADF Dataset", nameof(AstAdfDynamicsDatasetNode), datasetNode.ScopedName);

                // This takes the same entity-name route as the apps dataset translator and adds
                // nothing afterwards.
                var dataset = EntityNameDatasetTranslator.GetDataset(context, datasetNode, datasetNode.LinkedService);

                return dataset;
            }
            finally
            {
                // Closes the log event on both normal return and exception.
                logEvent.LogEnd();
            }
        }
    }
}
