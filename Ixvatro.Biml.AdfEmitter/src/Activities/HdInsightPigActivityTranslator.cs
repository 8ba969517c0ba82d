/*
 * Pig activities add nothing of their own. Translation is delegated entirely to the shared
 * HDInsight script base, which sets the linked service, the optional script linked service and the
 * script path.
 */
using Ixvatro.Biml.AdfEmitter.IR;
using Ixvatro.Biml.AdfEmitter.Model;
using Ixvatro.Flow.FlowFramework.Model;
using Ixvatro.Languages.Biml.DataFactory;

namespace Ixvatro.Biml.AdfEmitter.Translators.Activities
{
    static internal class HdInsightPigActivityTranslator
    {
        internal static Activity GetActivity(Context context, IFrameworkItem parentItem, AstAdfHdInsightPigActivityNode activityNode)
        {
            return HdInsightScriptActivityBaseTranslator.GetActivity(context, parentItem, activityNode);
        }
    }
}
