/*
 * Translates a variable activity node. The common activity defaults come from
 * ActivityBaseTranslator, and then a new TypeProperties section receives two properties flagged
 * notNull, "value" and "variableName".
 */
using Ixvatro.Biml.AdfEmitter.IR;
using Ixvatro.Biml.AdfEmitter.Model;
using Ixvatro.Flow.FlowFramework.Model;
using Ixvatro.Languages.Biml;
using Ixvatro.Languages.Biml.DataFactory;
using System;

namespace Ixvatro.Biml.AdfEmitter.Translators.Activities
{
    static class VariableActivityBaseTranslator
    {
        internal static Activity GetActivity(Context context, IFrameworkItem parentItem, AstAdfVariableActivityBaseNode variableActivityNode)
        {
            // Get the default activity properties
            var activity = ActivityBaseTranslator.GetActivity(context, parentItem, variableActivityNode);

            // Setup our type properties section
            activity.TypeProperties = new TypeProperties(activity);

            // Add the custom activity properties
            activity.TypeProperties.AddSimple(context, "value", variableActivityNode.Value.Trim(), AstAdfVariableActivityBaseNode.ValueDefaultValue,                           notNull: true,  containingType: typeof(string));
            // The name comes from the referenced Variable node, with AstNamedNode's default. Value
            // is trimmed before it is added, so Value must be non-null; for example, " 42 " is
            // emitted as "42".
            activity.TypeProperties.AddSimple(context, "variableName", variableActivityNode.Variable.Name, AstNamedNode.NameDefaultValue,                   notNull: true,  containingType: variableActivityNode?.Variable?.GetType(), containingProperty: "Name");

            // Finished
            return activity;
        }
    }
}
