/*
 * Translates a Biml custom activity node into the activity model, starting from the
 * execution-activity shell built by ExecutionActivityBaseTranslator. The activity-level linked
 * service reference is always set and recorded as an ARM template dependency. The optional
 * resource linked service gets its own nested reference and dependency only when present. Command,
 * folder path, reference objects, extended properties, retention time and auto-user settings are
 * then appended to the type properties in that order.
 */
namespace Ixvatro.Biml.AdfEmitter.Translators.Activities
{
    using System;
    using Ixvatro.Flow.FlowFramework.Model;
    using IR = Ixvatro.Biml.AdfEmitter.IR;
    using Model = Ixvatro.Biml.AdfEmitter.Model;
    using Ixvatro.Languages.Biml;
    using Ixvatro.Languages.Biml.AzureStorage;
    using Ixvatro.Languages.Biml.DataFactory;

    internal static class CustomActivityTranslator
    {
        internal static Model.Activity GetActivity(
            IR.Context context,
            IFrameworkItem parentItem,
            AstAdfCustomActivityNode activityNode)
        {
            var activity = ExecutionActivityBaseTranslator.GetActivity(context, parentItem, activityNode);

            // This reference sits on the activity itself, not in TypeProperties, and its
            // dependency is recorded on the parent item straight away.
            activity.LinkedServiceName = new Model.LinkedServiceReference(activity);
            activity.LinkedServiceName.Type = "LinkedServiceReference";
            activity.LinkedServiceName.ReferenceName = activityNode.LinkedService.Name;
            parentItem.AddArmTemplateDependency(activityNode.LinkedService.ArmTemplateId);

            // Among the scalar type properties here, only command passes true as the flag;
            // folderPath and the settings below pass false.
            activity.TypeProperties.AddSimple(context, "command", activityNode.Command, AstAdfCustomActivityNode.CommandDefaultValue, true, activityNode?.GetType(), "Command");

            activity.TypeProperties.AddSimple(
                context,
                "folderPath",
                activityNode.FolderPath,
                AstAdfCustomActivityNode.FolderPathDefaultValue,
                false,
                activityNode?.GetType(),
                "FolderPath");

            // The resource linked service is written as a nested reference with referenceName and
            // a fixed LinkedServiceReference type, and it adds its own dependency.
            if (activityNode.ResourceLinkedService != null)
            {
                var resourceLinkedService = new Model.NestedTypeProperty(activity.TypeProperties)
                {
                    Name = "resourceLinkedService"
                };

                resourceLinkedService.Properties.AddSimple(context, "referenceName", activityNode.ResourceLinkedService.Name, (string)null, true, activityNode?.ResourceLinkedService?.GetType(), "Name");

                resourceLinkedService.Properties.AddSimple(context, "type", "LinkedServiceReference", (string)null, true, typeof(string));

                activity.TypeProperties.Properties.Add(resourceLinkedService);

                parentItem.AddArmTemplateDependency(activityNode.ResourceLinkedService.ArmTemplateId);
            }

            // A dedicated extension builds the referenceObjects entry from the node's collection
            // of reference objects.
            activity.TypeProperties.Properties.AddCustomActivityReferenceObjects(context, "referenceObjects", activityNode.ReferenceObjects);

            activity.TypeProperties.AddSimple(
                context,
                "ExtendedProperties",
                activityNode.ExtendedProperties,
                AstAdfCustomActivityNode.ExtendedPropertiesDefaultValue,
                false,
                activityNode?.GetType(),
                "ExtendedProperties");

            activity.TypeProperties.AddSimple(
                context,
                "retentionTimeInDays",
                activityNode.RetentionTimeInDays,
                AstAdfCustomActivityNode.RetentionTimeInDaysDefaultValue,
                false,
                activityNode?.GetType(),
                "RetentionTimeInDays");

            // AutoUserSpecification
            activity.TypeProperties.AddSimple(
                context,
                "autoUserSpecification",
                activityNode.AutoUserSpecification,
                AstAdfCustomActivityNode.AutoUserSpecificationDefaultValue,
                false,
                activityNode?.GetType(),
                "AutoUserSpecification");

            return activity;
        }
    }
}
