/*
 * Adds the settings shared by HDInsight activities on top of the execution-activity base:
 * getDebugInfo, an arguments list and a defines object. Each collection is skipped when null or
 * empty, so no empty block is emitted.
 */
using Ixvatro.Biml.AdfEmitter.IR;
using Ixvatro.Biml.AdfEmitter.Model;
using Ixvatro.Biml.Extensions;
using Ixvatro.Flow.FlowFramework.Model;
using Ixvatro.Languages.Biml.DataFactory;

namespace Ixvatro.Biml.AdfEmitter.Translators.Activities
{
    static internal class HdInsightActivityBaseTranslator
    {
        internal static Model.Activity GetActivity(Context context, IFrameworkItem parentItem, AstAdfHdInsightActivityBaseNode activityNode)
        {
            var item = ExecutionActivityBaseTranslator.GetActivity(context, parentItem, activityNode);

            item.TypeProperties.AddSimple(context, "getDebugInfo", activityNode.GetDebugInfo, AstAdfHdInsightActivityBaseNode.GetDebugInfoDefaultValue, false, activityNode?.GetType(), nameof(activityNode.GetDebugInfo));

            if (activityNode.Arguments != null && activityNode.Arguments.Count > 0)
            {
                // Arguments become a list rather than a nested object. Each string is added as an
                // unnamed TypeProperty in iteration order, so ["-in", "x"] stays two entries in
                // that order.
                var arguments = new TypePropertyList(item) { Name = "arguments" };

                foreach (string arg in activityNode.Arguments)
                {
                    arguments.Properties.Add(new TypeProperty(arguments) { Value = arg });
                }

                item.TypeProperties.Properties.Add(arguments);
            }

            if (activityNode.Definitions != null && activityNode.Definitions.Count > 0)
            {
                // Definitions become one object whose keys are the definition names. For example,
                // Name "threads" with Value "4" gives a threads entry holding "4" inside defines.
                var defines = new NestedTypeProperty(item) { Name = "defines" };

                foreach (var define in activityNode.Definitions)
                {
                    defines.Properties.AddSimple(context, define.Name, define.Value, AstAdfHDInsightAdvancedPropertyNode.ValueDefaultValue, true, define?.GetType(), nameof(define.Value));
                }

                item.TypeProperties.Properties.Add(defines);
            }

            return item;
        }
    }
}
