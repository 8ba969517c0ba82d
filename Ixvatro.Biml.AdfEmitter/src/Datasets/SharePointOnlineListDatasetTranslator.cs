/*
 * Builds the ADF Dataset model for this list-based dataset node. The generic dataset base
 * translator builds the dataset from the node and its linked service. A listName type property is
 * then appended and the dataset is returned. Both steps run within one log event keyed by the
 * node's scoped name.
 */
using System.Collections.Generic;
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
    internal class SharePointOnlineListDatasetTranslator
    {
        internal static Dataset GetDataset(Context context, AstAdfSharePointOnlineListDatasetNode datasetNode)
        {
            LogEvent logEvent = null;
            try
            {
                logEvent = LoggingManager.TryDefaultLogStart(false, "Emit ADF Dataset", nameof(AstAdfSharePointOnlineListDatasetNode), datasetNode.ScopedName);

                // The generic base adds no list-specific content, so the next line supplies it.
                var dataset = DatasetBaseTranslator.GetDataset(context, datasetNode, datasetNode.LinkedService);
                // Unlike the collection and path translators, this one passes isStringLiteral
                // false. The value comes from the node's List with the node class's default
                // constant.
                TranslatorExtensions.AddSimple(dataset.Properties.TypeProperties, context, "listName", datasetNode.List, AstAdfSharePointOnlineListDatasetNode.ListDefaultValue, isStringLiteral: false);

                return dataset;
            }
            finally
            {
                // Closes the log event whether the base call or AddSimple returns or throws.
                logEvent.LogEnd();
            }
        }
    }
}
