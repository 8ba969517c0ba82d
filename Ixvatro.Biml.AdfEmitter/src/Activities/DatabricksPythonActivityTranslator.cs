/*
 * Translates a Databricks Python activity node by handing all of the work to
 * DatabricksActivityBaseTranslator. Nothing is added here, so any Python-specific output comes
 * from that shared translator.
 */
namespace Ixvatro.Biml.AdfEmitter.Translators.Activities
{
    using Ixvatro.Flow.FlowFramework.Model;
    using IR = Ixvatro.Biml.AdfEmitter.IR;
    using Model = Ixvatro.Biml.AdfEmitter.Model;
    using Ixvatro.Languages.Biml;
    using Ixvatro.Languages.Biml.AzureDatabricks;
    using Ixvatro.Languages.Biml.DataFactory;

    internal static class DatabricksPythonActivityTranslator
    {
        internal static Model.Activity GetActivity(
            IR.Context context,
            IFrameworkItem parentItem,
            AstAdfDatabricksPythonActivityNode activityNode)
        {
            return DatabricksActivityBaseTranslator.GetActivity(context, parentItem, activityNode);
        }
    }
}
