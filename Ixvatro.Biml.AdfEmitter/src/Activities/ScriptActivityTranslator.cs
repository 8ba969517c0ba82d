/*
 * Builds a script activity from the execution-activity base. It adds an optional linked service
 * reference, a scripts list with one entry per script node, a normalised
 * scriptBlockExecutionTimeout and optional log settings. The log settings are handled by a private
 * extension method on TypeProperties. When a linked service is given, it is also registered as an
 * ARM template dependency of the parent item.
 */
using System;
using Ixvatro.Biml.AdfEmitter.Model;
using Ixvatro.Biml.AdfEmitter.Translators;
using Ixvatro.Flow.FlowFramework.Model;
using Ixvatro.Languages.Biml.DataFactory;

namespace Ixvatro.Biml.AdfEmitter.Translators.Activities
{
	internal static class ScriptActivityTranslator
	{
		internal static Activity GetActivity(IR.Context context, IFrameworkItem parentItem, AstAdfScriptActivityNode activityNode)
		{
			Activity outputItem = ExecutionActivityBaseTranslator.GetActivity(context, parentItem, activityNode);

            if (activityNode.LinkedService != null)
            {
                outputItem.LinkedServiceName = new LinkedServiceReference(outputItem);
                outputItem.LinkedServiceName.Type = "LinkedServiceReference";
                outputItem.LinkedServiceName.ReferenceName = activityNode.LinkedService.Name;
                parentItem.AddArmTemplateDependency(activityNode.LinkedService.ArmTemplateId);
			}

            // Scripts is read without a null check, and the list is emitted only when it has
            // entries.
            if (activityNode.Scripts.Count > 0)
            {
                // The scripts container is a TypePropertyList whose entries are NestedTypeProperty
                // objects created without a Name.
                TypePropertyList queryList = new TypePropertyList(outputItem.TypeProperties.Properties as IFrameworkItem)
                {
                    Name = "scripts"
                };

                foreach (AstAdfScriptActivityScriptNode script in activityNode.Scripts)
                {
                    NestedTypeProperty scriptProperty = new NestedTypeProperty(queryList);

                    // The script type is written as its ToString text, and the default is
                    // converted the same way so the two compare as strings.
                    scriptProperty.Properties.AddSimple(context, "type", script.ScriptType.ToString(), AstAdfScriptActivityScriptNode.ScriptTypeDefaultValue.ToString(), true);
                    scriptProperty.Properties.AddSimple(context, "text", script.Query, AstAdfScriptActivityScriptNode.QueryDefaultValue, true, nameOfProperty: "Query");

                    scriptProperty.Properties.AddScriptParametersProperty(context, "parameters", script.Parameters);

                    queryList.Properties.Add(scriptProperty);
                }

				outputItem.TypeProperties.Properties.Add(queryList);
            }

            // ExecutionTimeout is tried first as whole minutes, then as a TimeSpan, and otherwise
            // copied verbatim. So 30 becomes 00:30:00, 90 becomes 01:30:00, 1.02:00:00 stays
            // 1.02:00:00, and text that parses as neither is written unchanged. Because the
            // integer test runs first, a bare number always means minutes, not the days that
            // TimeSpan parsing would read it as.
            if (!string.IsNullOrWhiteSpace(activityNode.ExecutionTimeout))
            {
                if (int.TryParse(activityNode.ExecutionTimeout, out int minutes))
                {
                    TimeSpan timeout = TimeSpan.FromMinutes(minutes);
                    outputItem.TypeProperties.Properties.AddSimple(context, "scriptBlockExecutionTimeout", timeout.ToString());
                }
                else if(TimeSpan.TryParse(activityNode.ExecutionTimeout, out TimeSpan time))
                {
                    outputItem.TypeProperties.Properties.AddSimple(context, "scriptBlockExecutionTimeout", time.ToString());
                }
                else
                {
                    outputItem.TypeProperties.Properties.AddSimple(context, "scriptBlockExecutionTimeout", activityNode.ExecutionTimeout);
                }
            }

            // Uses the extension method below; a null LogSettings adds nothing.
            outputItem.TypeProperties.AddLogSettingsProperty(context, activityNode.LogSettings);

			return outputItem;
		}

        /// <summary>
        /// Log location settings are emitted only when the destination is not activity output; the
        /// linked service name may be null here and is still written as a required reference.
        /// </summary>
        private static void AddLogSettingsProperty(this TypeProperties parent, IR.Context context, AstAdfScriptActivityLogSettingsNode logSettingsNode)
        {
            if (logSettingsNode != null)
            {
                NestedTypeProperty logSettingsProperty = new NestedTypeProperty(parent)
                {
                    Name = "logSettings"
                };

                logSettingsProperty.Properties.AddSimple(context, "logDestination", logSettingsNode.LogDestination, AstAdfScriptActivityLogSettingsNode.LogDestinationDefaultValue, true, nameOfProperty: "LogDestination");
                // LogDestination is compared with the enum name as a string, so only the exact
                // text ActivityOutput skips the location settings.
                if (logSettingsNode.LogDestination != AdfLogSettingsLogDestination.ActivityOutput.ToString())
                {
                    NestedTypeProperty logLocationSettingsProperty = new NestedTypeProperty(logSettingsProperty)
                    {
                        Name = "logLocationSettings"
                    };

                    // path is passed with its default and is not required, while both
                    // linkedServiceName fields are required.
                    logLocationSettingsProperty.Properties.AddSimple(context, "path", logSettingsNode.Path, AstAdfLogSettingsBaseNode.PathDefaultValue, nameOfProperty: "Path");
                    
                    NestedTypeProperty linkedServiceProperty = new NestedTypeProperty(logLocationSettingsProperty)
                    {
                        Name = "linkedServiceName"
                    };

                    linkedServiceProperty.Properties.AddSimple(context, "type", "LinkedServiceReference", required: true);
                    linkedServiceProperty.Properties.AddSimple(context, "referenceName", logSettingsNode.LinkedService?.Name, required: true, nameOfProperty: "Name");
                    logLocationSettingsProperty.Properties.Add(linkedServiceProperty);

                    logSettingsProperty.Properties.Add(logLocationSettingsProperty);
                }

                parent.Properties.Add(logSettingsProperty);
            }
        }
	}
}
