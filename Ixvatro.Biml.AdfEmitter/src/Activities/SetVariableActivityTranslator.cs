/*
 * Translates a set-variable activity node by passing it unchanged to
 * VariableActivityBaseTranslator, so its output matches append-variable activities, with no
 * additional properties.
 */
using Ixvatro.Biml.AdfEmitter.Model;
using Ixvatro.Biml.AdfEmitter.Translators;
using Ixvatro.Flow.FlowFramework.Model;
using Ixvatro.Languages.Biml.DataFactory;

namespace Ixvatro.Biml.AdfEmitter.Translators.Activities
{
    internal static class SetVariableActivityTranslator
    {
        internal static Activity GetActivity(IR.Context context, IFrameworkItem parentItem, AstAdfSetVariableActivityNode activityNode)
        {
            return VariableActivityBaseTranslator.GetActivity(context, parentItem, activityNode);

        }
    }
}
