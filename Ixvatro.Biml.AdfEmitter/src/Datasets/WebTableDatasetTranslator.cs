/*
 * Emits a web table dataset. The generic base translator builds it from the node and its linked
 * service, then path and index are added to the type properties in that order. All of this runs
 * inside a log event ended in finally.
 */
using System;
using System.Linq;

using Ixvatro.Biml.AdfEmitter.Model;
using Ixvatro.Biml.AdfEmitter.IR;
using Ixvatro.Languages.Biml.DataFactory;
using Ixvatro.Languages.Biml.Expression;

namespace Ixvatro.Biml.AdfEmitter.Translators.Datasets
{
    internal class WebTableDatasetTranslator
    {
        internal static Model.Dataset GetDataset(Context context, AstAdfWebTableDatasetNode datasetNode)
        {
            Ixvatro.Utility.Logging.LogEvent logEvent = null;
            try
            {
                logEvent = Ixvatro.Utility.Logging.LoggingManager.TryDefaultLogStart(false, "Emit ADF Dataset", "AstAdfWebTableDatasetNode", datasetNode.ScopedName);
                Model.Dataset dataset = DatasetBaseTranslator.GetDataset(context, datasetNode, datasetNode.LinkedService);

                dataset.Properties.TypeProperties.AddSimple(context, "path", datasetNode.Path, AstAdfWebTableDatasetNode.PathDefaultValue, false, datasetNode?.GetType(), "Path");
                // Index passes true for the boolean argument where Path passes false, so the two
                // entries are not added under the same setting.
                dataset.Properties.TypeProperties.AddSimple(context, "index", datasetNode.Index, AstAdfWebTableDatasetNode.IndexDefaultValue, true, datasetNode?.GetType(), "Index");

                return dataset;
            }
            finally
            {
                Ixvatro.Utility.Logging.LogEventExtensions.LogEnd(logEvent);
            }
        }
    }
}
