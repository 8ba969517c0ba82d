/*
 * Builds a Machine Learning batch-execution activity on the Machine Learning base. It adds the web
 * service inputs, the web service outputs and the global parameters through helper extensions on
 * the typeProperties collection.
 */
using Ixvatro.Biml.AdfEmitter.IR;
using Ixvatro.Biml.AdfEmitter.Model;
using Ixvatro.Flow.FlowFramework.Model;
using Ixvatro.Languages.Biml;
using Ixvatro.Languages.Biml.DataFactory;

namespace Ixvatro.Biml.AdfEmitter.Translators.Activities
{
    static internal class MachineLearningBatchExecutionActivityTranslator
    {
        internal static Activity GetActivity(Context context, IFrameworkItem parentItem, AstAdfMachineLearningBatchExecutionActivityNode activityNode)
        {
            Activity activity = MachineLearningActivityBaseTranslator.GetActivity(context, parentItem, activityNode);

            // Added in a fixed order: inputs, then outputs, then global parameters, each written
            // under its own property name.
            activity.TypeProperties.Properties.AddWebServiceProperty(context, "webServiceInputs", activityNode.WebServiceInputs);
            activity.TypeProperties.Properties.AddWebServiceProperty(context, "webServiceOutputs", activityNode.WebServiceOutputs);
            activity.TypeProperties.Properties.AddMachineLearningBatchGlobalParametersProperty(context, "globalParameters", activityNode.GlobalParameters);

            return activity;
        }
    }
}
