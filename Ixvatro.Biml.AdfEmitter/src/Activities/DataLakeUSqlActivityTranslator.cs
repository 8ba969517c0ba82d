/*
 * Translates a Data Lake U-SQL activity node into an activity model. The shared execution-activity
 * base supplies the common fields. This method then adds the account linked-service reference, the
 * script settings, an optional script linked service and the U-SQL parameters. Each linked service
 * it references is also recorded as an ARM template dependency on the parent item.
 */
using System;
using Ixvatro.Biml.AdfEmitter.IR;
using Ixvatro.Biml.AdfEmitter.Model;
using Ixvatro.Flow.FlowFramework.Model;
using Ixvatro.Languages.Biml.DataFactory;

namespace Ixvatro.Biml.AdfEmitter.Translators.Activities
{
    static internal class DataLakeUSqlActivityTranslator
    {
        internal static Model.Activity GetActivity(Context context, IFrameworkItem parentItem, AstAdfDataLakeUSqlActivityNode activityNode)
        {
            // The execution base builds the activity; everything below only adds to its
            // LinkedServiceName and TypeProperties.
            var item = ExecutionActivityBaseTranslator.GetActivity(context, parentItem, activityNode);

            item.LinkedServiceName = new LinkedServiceReference(item);
            item.LinkedServiceName.Type = "LinkedServiceReference";
            // LinkedService is read without a null check, so every node must name one; the script
            // linked service further down is the only optional reference.
            item.LinkedServiceName.ReferenceName = activityNode.LinkedService.Name;
            // The linked service's ARM template id is recorded on the parent item, and the script
            // linked service's id is recorded the same way below.
            parentItem.AddArmTemplateDependency(activityNode.LinkedService.ArmTemplateId);

            item.TypeProperties.AddSimple(context, "scriptPath", activityNode.ScriptPath, AstAdfDataLakeUSqlActivityNode.ScriptPathDefaultValue, false, activityNode?.GetType(), nameof(activityNode.ScriptPath));
            item.TypeProperties.AddSimple(context, "degreeOfParallelism", activityNode.DegreeOfParallelism, AstAdfDataLakeUSqlActivityNode.DegreeOfParallelismDefaultValue, false, activityNode?.GetType(), nameof(activityNode.DegreeOfParallelism));
            item.TypeProperties.AddSimple(context, "priority", activityNode.Priority, AstAdfDataLakeUSqlActivityNode.PriorityDefaultValue, false, activityNode?.GetType(), nameof(activityNode.Priority));
            item.TypeProperties.AddSimple(context, "runtimeVersion", activityNode.RuntimeVersion, AstAdfDataLakeUSqlActivityNode.RuntimeVersionDefaultValue, false, activityNode?.GetType(), nameof(activityNode.RuntimeVersion));
            item.TypeProperties.AddSimple(context, "compilationMode", activityNode.CompilationMode, AstAdfDataLakeUSqlActivityNode.CompilationModeDefaultValue, false, activityNode?.GetType(), nameof(activityNode.CompilationMode));
            // Script?.Trim() strips surrounding whitespace and leaves a null script as null.
            // Unlike the calls above, it is passed with a plain string type and no node property
            // name.
            item.TypeProperties.AddSimple(context, "script", activityNode.Script?.Trim(), AstAdfDataLakeUSqlActivityNode.ScriptDefaultValue, false, typeof(string));

            // The script linked service is optional: without it, neither the scriptLinkedService
            // block nor the second dependency is produced.
            if (activityNode.ScriptLinkedService != null)
            {
                var scriptLinkedService = new NestedTypeProperty(item.TypeProperties) { Name = "scriptLinkedService" };
                scriptLinkedService.Properties.AddSimple(context, "referenceName", activityNode.ScriptLinkedService.Name, string.Empty, false, activityNode?.ScriptLinkedService?.GetType(), "Name");
                scriptLinkedService.Properties.AddSimple(context, "type", "LinkedServiceReference", null, false, typeof(string));

                item.TypeProperties.Properties.Add(scriptLinkedService);
                parentItem.AddArmTemplateDependency(activityNode.ScriptLinkedService.ArmTemplateId);
            }

            // Parameters are appended after the optional scriptLinkedService block. They are added
            // whether or not the node has any.
            item.TypeProperties.Properties.AddUSqlParametersProperty(context, "parameters", activityNode.Parameters);
  
            return item;
        }
    }
}
