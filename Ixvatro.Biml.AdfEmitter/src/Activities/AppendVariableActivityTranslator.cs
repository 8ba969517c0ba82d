/*
 * Translates an append-variable activity node by passing it unchanged to
 * VariableActivityBaseTranslator, so append activities come out exactly as the shared
 * variable-activity output, with nothing added here.
 */
using Ixvatro.Biml.AdfEmitter.Model;
using Ixvatro.Biml.AdfEmitter.Translators;
using Ixvatro.Flow.FlowFramework.Model;
using Ixvatro.Languages.Biml.DataFactory;

namespace Ixvatro.Biml.AdfEmitter.Translators.Activities
{
    internal static class AppendVariableActivityTranslator
    {
        internal static Activity GetActivity(IR.Context context, IFrameworkItem parentItem, AstAdfAppendVariableActivityNode activityNode)
        {
            return VariableActivityBaseTranslator.GetActivity(context, parentItem, activityNode);
        }
    }
}
