/*
 * Translates a Biml copy activity node into the emitter's activity model. It starts from the
 * common execution-activity shell and then appends type properties in a fixed order. Source and
 * sink datasets are found by reflection. Each one becomes an input or output dataset reference
 * carrying its parameters, plus a source or sink property built by the matching dataset
 * translator. Staging, column mapping, incompatible-row redirection, preserve rules and logging
 * are each added only when their nodes are present. The datasets and the staging and redirect
 * linked services are recorded as ARM template dependencies of the parent item.
 */
namespace Ixvatro.Biml.AdfEmitter.Translators.Activities
{
    using IR = Ixvatro.Biml.AdfEmitter.IR;
    using Model = Ixvatro.Biml.AdfEmitter.Model;
    using Ixvatro.Flow.FlowFramework.Model;
    using Ixvatro.Languages.Biml;
    using Ixvatro.Languages.Biml.DataFactory;
    using Ixvatro.Biml.AdfEmitter.Translators.Sources;
    using Ixvatro.Biml.AdfEmitter.Translators.Sinks;
    using System.Linq;
    using System.Reflection;

    internal static class CopyActivityTranslator
    {
        /// <summary>
        /// Returns the finished activity. The order of the Add and AddSimple calls below is the
        /// order in which entries are appended to TypeProperties, so moving a block changes where
        /// it appears in the output.
        /// </summary>
        internal static Model.Activity GetActivity(
            IR.Context context,
            IFrameworkItem parentItem,
            AstAdfCopyActivityNode copyActivityNode)
        {
            // The base translator supplies the activity shell, including the TypeProperties
            // container that every later step appends to.
            var copyActivity = ExecutionActivityBaseTranslator.GetActivity(context, parentItem, copyActivityNode);

            // Both lookups return null when that side is absent or its node type has no Dataset
            // property. In that case the side still gets its source or sink settings below, but no
            // input or output reference.
            var sourceDataset = GetDataset(copyActivityNode.SourceDataset);
            var sinkDataset = GetDataset(copyActivityNode.SinkDataset);

            // Inside this branch SourceDataset is known to be non-null, because GetDataset only
            // returns a value for a non-null node, so reading its Parameters cannot hit a null
            // node.
            if (sourceDataset != null)
            {
                var modelInput = new Model.InputOutputTable(copyActivity)
                {
                    Type = "DatasetReference",
                    ReferenceName = sourceDataset.Name
                };

                // The Parameters object must exist before the dataset parameters are added,
                // because the add is an extension call on this nested property.
                modelInput.Parameters = new Model.NestedTypeProperty(modelInput) { Name = "Parameters" };
                modelInput.Parameters.AddDatasetParametersPropertyToCopyActivity(
                    context,
                    copyActivityNode.SourceDataset.Parameters);

                copyActivity.Inputs.Add(modelInput);

                // Records the source dataset's ARM template id as a dependency of the parent item.
                parentItem.AddArmTemplateDependency(sourceDataset.ArmTemplateId);
            }

            // This check is against the node itself, not the resolved dataset, so a source node
            // without a Dataset property still contributes the settings from
            // DatasetSourceBaseTranslator.
            if (copyActivityNode.SourceDataset != null)
            {
                copyActivity.TypeProperties.Properties.Add(
                    DatasetSourceBaseTranslator.Translate(
                        context,
                        copyActivity.TypeProperties,
                        copyActivityNode.SourceDataset));
            }

            // Mirrors the source branch for the sink side. Here the entry goes to Outputs, and
            // SinkDataset is non-null whenever sinkDataset is.
            if (sinkDataset != null)
            {
                var modelOutput = new Model.InputOutputTable(copyActivity)
                {
                    Type = "DatasetReference",
                    ReferenceName = sinkDataset.Name
                };

                modelOutput.Parameters = new Model.NestedTypeProperty(modelOutput) { Name = "Parameters" };
                modelOutput.Parameters.AddDatasetParametersPropertyToCopyActivity(
                    context,
                    copyActivityNode.SinkDataset.Parameters);

                copyActivity.Outputs.Add(modelOutput);

                parentItem.AddArmTemplateDependency(sinkDataset.ArmTemplateId);
            }

            // As with the source, the sink settings depend only on the sink node being present.
            if (copyActivityNode.SinkDataset != null)
            {
                copyActivity.TypeProperties.Properties.Add(
                    DatasetSinkBaseTranslator.Translate(
                        context,
                        copyActivity.TypeProperties,
                        copyActivityNode.SinkDataset));
            }

            // Each scalar setting passes the value together with the node's declared default, the
            // node type and the property name on that type. These optional settings pass false as
            // the flag; reference names and fixed types pass true.
            copyActivity.TypeProperties.AddSimple(
                context,
                "cloudDataMovementUnits",
                copyActivityNode.CloudDataMovementUnits,
                AstAdfCopyActivityNode.CloudDataMovementUnitsDefaultValue,
                false,
                copyActivityNode?.GetType(),
                "CloudDataMovementUnits");

            copyActivity.TypeProperties.AddSimple(
                context,
                "parallelCopies",
                copyActivityNode.ParallelCopies,
                AstAdfCopyActivityNode.ParallelCopiesDefaultValue,
                false,
                copyActivityNode?.GetType(),
                "ParallelCopies");

            copyActivity.TypeProperties.AddSimple(
                context,
                "validateDataConsistency",
                copyActivityNode.ValidateDataConsistency,
                AstAdfCopyActivityNode.ValidateDataConsistencyDefaultValue,
                false,
                copyActivityNode?.GetType(),
                "ValidateDataConsistency");

            // enableStaging is written from the flag alone. The stagingSettings object below also
            // needs a settings node.
            copyActivity.TypeProperties.AddSimple(
                context,
                "enableStaging",
                copyActivityNode.EnableStaging,
                AstAdfCopyActivityNode.EnableStagingDefaultValue,
                false,
                copyActivityNode?.GetType(),
                "EnableStaging");

            // Staging details are written only when the flag converts to true and settings exist.
            // A true flag with no StagingSettings emits only enableStaging, and settings with a
            // false flag are dropped.
            if (copyActivityNode.EnableStaging.ToBoolean() && copyActivityNode.StagingSettings != null)
            {
                var stagingSettings = new Model.NestedTypeProperty(copyActivity.TypeProperties)
                {
                    Name = "stagingSettings"
                };

                // The reference is a nested object holding the linked service's name as
                // referenceName and the fixed type LinkedServiceReference.
                var linkedService = new Model.NestedTypeProperty(stagingSettings)
                {
                    Name = "linkedServiceName"
                };

                linkedService.Properties.AddSimple(context, "referenceName", copyActivityNode.StagingSettings.LinkedService.Name, (string)null, true, copyActivityNode?.StagingSettings?.LinkedService?.GetType(), "Name");
                linkedService.Properties.AddSimple(context, "type", "LinkedServiceReference", (string)null, true, typeof(string));

                stagingSettings.Properties.Add(linkedService);

                stagingSettings.Properties.AddSimple(
                    context,
                    "path",
                    copyActivityNode.StagingSettings.Path,
                    AstAdfCopyActivityStagingSettingsNode.PathDefaultValue,
                    false,
                    copyActivityNode?.StagingSettings?.GetType(),
                    "Path");

                stagingSettings.Properties.AddSimple(
                    context,
                    "enableCompression",
                    copyActivityNode.StagingSettings.EnableCompression,
                    AstAdfCopyActivityStagingSettingsNode.EnableCompressionDefaultValue,
                    false,
                    copyActivityNode?.StagingSettings?.GetType(),
                    "EnableCompression");

                // The staging linked service becomes a dependency of the parent item, in the same
                // way as the datasets above.
                parentItem.AddArmTemplateDependency(copyActivityNode.StagingSettings.LinkedService.ArmTemplateId);

                copyActivity.TypeProperties.Properties.Add(stagingSettings);
            }

            // TabularTranslator is a mixed collection, and mapping nodes and collection reference
            // nodes are pulled out of it by type below. A non-empty collection always yields a
            // translator object of type TabularTranslator, even when it holds neither kind.
            if (copyActivityNode.TabularTranslator != null && copyActivityNode.TabularTranslator.Count > 0)
            {
                var translator = new Model.NestedTypeProperty(copyActivityNode)
                {
                    Name = "translator"
                };

                translator.Properties.AddSimple(context, "type", "TabularTranslator", (string)null, true, typeof(string));

                // For example, two mapping nodes and one collection reference give a mappings list
                // of two entries plus a single collectionReference value.
                var tabularMappings = copyActivityNode.TabularTranslator.OfType<AstAdfCopyActivityMappingNode>().ToList();

                // The mappings list is written only when at least one mapping node was found.
                if (tabularMappings.Count > 0)
                {
                    var mappings = new Model.TypePropertyList(translator) { Name = "mappings" };

                    foreach (var mapping in tabularMappings)
                    {
                        // Each list entry is an unnamed object that holds a source and a sink
                        // sub-object built by AddMappingProperties.
                        var itemModel = new Model.NestedTypeProperty(mappings);

                        AddMappingProperties(context, itemModel, "source", mapping.SourceMapping);
                        AddMappingProperties(context, itemModel, "sink", mapping.SinkMapping);

                        mappings.Properties.Add(itemModel);
                    }

                    translator.Properties.Add(mappings);
                }

                // Only the first collection reference node is used; any later ones are ignored.
                var collectionReference = copyActivityNode.TabularTranslator.OfType<AstAdfCollectionReferenceNode>().FirstOrDefault();

                if (collectionReference != null)
                {
                    translator.Properties.AddSimple(
                        context,
                        "collectionReference",
                        collectionReference.Value,
                        AstAdfCollectionReferenceNode.ValueDefaultValue,
                        true,
                        collectionReference?.GetType(),
                        "Value");
                }

                copyActivity.TypeProperties.Properties.Add(translator);
            }

            copyActivity.TypeProperties.AddSimple(
                context,
                "enableSkipIncompatibleRow",
                copyActivityNode.EnableSkipIncompatibleRow,
                AstAdfCopyActivityNode.EnableSkipIncompatibleRowDefaultValue,
                false,
                copyActivityNode?.GetType(),
                "EnableSkipIncompatibleRow");

            // The redirect linked service name and the dependency below both come from
            // RedirectIncompatibleRowSettings itself.
            if (copyActivityNode.RedirectIncompatibleRowSettings != null)
            {
                var settings = new Model.NestedTypeProperty(copyActivity.TypeProperties)
                {
                    Name = "redirectIncompatibleRowSettings"
                };

                var linkedService = new Model.NestedTypeProperty(settings)
                {
                    Name = "linkedServiceName"
                };

                linkedService.Properties.AddSimple(context, "referenceName", copyActivityNode.RedirectIncompatibleRowSettings.LinkedService.Name, (string)null, true, copyActivityNode?.RedirectIncompatibleRowSettings?.LinkedService?.GetType(), "Name");
                linkedService.Properties.AddSimple(context, "type", "LinkedServiceReference", (string)null, true, typeof(string));

                settings.Properties.Add(linkedService);

                settings.Properties.AddSimple(
                    context,
                    "path",
                    copyActivityNode.RedirectIncompatibleRowSettings.Path,
                    AstAdfCopyActivityRedirectIncompatibleRowSettingsNode.PathDefaultValue,
                    false,
                    copyActivityNode?.RedirectIncompatibleRowSettings?.GetType(),
                    "Path");

                parentItem.AddArmTemplateDependency(copyActivityNode.RedirectIncompatibleRowSettings.LinkedService.ArmTemplateId);

                copyActivity.TypeProperties.Properties.Add(settings);
            }

            copyActivity.TypeProperties.AddSimple(
                context,
                "dataIntegrationUnits",
                copyActivityNode.DataIntegrationUnits,
                AstAdfCopyActivityNode.DataIntegrationUnitsDefaultValue,
                false,
                copyActivityNode?.GetType(),
                "DataIntegrationUnits");

            // Each preserve rule becomes a plain list entry from its ToString value, in collection
            // order. The list is left out when the collection is null or empty.
            if (copyActivityNode.PreserveRules != null && copyActivityNode.PreserveRules.Count > 0)
            {
                var preserveRules = new Model.TypePropertyList(copyActivity) { Name = "preserveRules" };

                foreach (var preserveRule in copyActivityNode.PreserveRules)
                {
                    preserveRules.Properties.Add(new Model.TypeProperty(preserveRules) { Value = preserveRule.ToString() });
                }

                copyActivity.TypeProperties.Properties.Add(preserveRules);
            }

            // Log settings come last and are added only when the node has a LogSettings child.
            AddLogSettingsProperty(context, copyActivity.TypeProperties, copyActivityNode.LogSettings);

            return copyActivity;
        }

        /// <summary>
        /// Builds the logSettings object. Whenever a log settings node exists,
        /// enableCopyActivityLog is written as a literal true, followed by copyActivityLogSettings
        /// with the level and reliable-logging options, then logLocationSettings with the path and
        /// the log linked service reference. A null node adds nothing.
        /// </summary>
        private static void AddLogSettingsProperty(IR.Context context, Model.TypeProperties parent, AstAdfCopyActivityLogSettingsNode logSettingsNode)
        {
            if (logSettingsNode != null)
            {
                var logSettings = new Model.NestedTypeProperty(parent) { Name = "logSettings" };
                logSettings.Properties.AddSimple<bool>(context, "enableCopyActivityLog", true, true, true);

                var copyActivityLogSettings = new Model.NestedTypeProperty(logSettings) { Name = "copyActivityLogSettings" };

                copyActivityLogSettings.Properties.AddSimple(
                    context,
                    "logLevel",
                    logSettingsNode.LogLevel,
                    AstAdfCopyActivityLogSettingsNode.LogLevelDefaultValue,
                    true,
                    logSettingsNode?.GetType(),
                    "LogLevel");

                copyActivityLogSettings.Properties.AddSimple(
                    context,
                    "enableReliableLogging",
                    logSettingsNode.EnableReliableLogging,
                    AstAdfCopyActivityLogSettingsNode.EnableReliableLoggingDefaultValue,
                    true,
                    logSettingsNode?.GetType(),
                    "EnableReliableLogging");

                logSettings.Properties.Add(copyActivityLogSettings);

                var logLocationSettings = new Model.NestedTypeProperty(logSettings) { Name = "logLocationSettings" };

                logLocationSettings.Properties.AddSimple(
                    context,
                    "path",
                    logSettingsNode.Path,
                    AstAdfLogSettingsBaseNode.PathDefaultValue,
                    false,
                    logSettingsNode?.GetType(),
                    "Path");

                var linkedServiceName = new Model.NestedTypeProperty(logLocationSettings) { Name = "linkedServiceName" };

                // In this reference, type is added before referenceName, which is the reverse of
                // the order used for the staging and redirect references.
                linkedServiceName.Properties.AddSimple(context, "type", "LinkedServiceReference", (string)null, true, typeof(string));
                linkedServiceName.Properties.AddSimple(context, "referenceName", logSettingsNode.LinkedService.Name, (string)null, true, logSettingsNode?.LinkedService?.GetType(), "Name");

                logLocationSettings.Properties.Add(linkedServiceName);

                logSettings.Properties.Add(logLocationSettings);

                parent.Properties.Add(logSettings);
            }
        }

        /// <summary>
        /// Writes one side of a column mapping as a nested object named by the name argument
        /// ("source" or "sink"). It holds the column name, ordinal, path, data type, culture and
        /// format.
        /// </summary>
        private static void AddMappingProperties(
            IR.Context context, 
            Model.NestedTypeProperty mappingProperty,
            string name,
            AstAdfNamedCopyColumnMappingNode node)
        {
            var nestedMapping = new Model.NestedTypeProperty(mappingProperty) { Name = name };

            nestedMapping.Properties.AddSimple(context, "name", node.Column, (string)null, true, node?.GetType(), "Column");
            nestedMapping.Properties.AddSimple(context, "ordinal", node.Ordinal, AstAdfNamedCopyColumnMappingNode.OrdinalDefaultValue, false, node?.GetType(), "Ordinal");
            nestedMapping.Properties.AddSimple(context, "path", node.Path, AstAdfNamedCopyColumnMappingNode.PathDefaultValue, false, node?.GetType(), "Path");

            // The data type is converted with DataTypeEnumToString and passed with an empty-string
            // default and only the string type, with no node property name, unlike the other
            // entries.
            nestedMapping.Properties.AddSimple(context, "type", node.DataType.DataTypeEnumToString(), string.Empty, false, typeof(string));
            nestedMapping.Properties.AddSimple(context, "culture", node.Culture, AstAdfNamedCopyColumnMappingNode.CultureDefaultValue, false, node?.GetType(), "Culture");
            nestedMapping.Properties.AddSimple(context, "format", node.Format, AstAdfNamedCopyColumnMappingNode.FormatDefaultValue, false, node?.GetType(), "Format");

            mappingProperty.Properties.Add(nestedMapping);
        }

        /// <summary>
        /// Reads a property named Dataset from the node's runtime type by reflection, so any
        /// subtype that declares it works. Returns null for a null node, a type without that
        /// property, or a value that is not an AstAdfDatasetBaseNode.
        /// </summary>
        private static AstAdfDatasetBaseNode GetDataset(AstAdfDatasetSourceBaseNode datasetSourceBaseNode)
        {
            if (datasetSourceBaseNode != null)
            {
                var datasetProperty = datasetSourceBaseNode.GetType().GetProperty("Dataset");
                if (datasetProperty != null)
                {
                    return datasetProperty.GetValue(datasetSourceBaseNode) as AstAdfDatasetBaseNode;
                }
            }

            return null;
        }

        /// <summary>
        /// Same lookup for the sink side; the two overloads differ only in their parameter type.
        /// </summary>
        private static AstAdfDatasetBaseNode GetDataset(AstAdfDatasetSinkBaseNode datasetSinkBaseNode)
        {
            if (datasetSinkBaseNode != null)
            {
                var datasetProperty = datasetSinkBaseNode.GetType().GetProperty("Dataset");
                if (datasetProperty != null)
                {
                    return datasetProperty.GetValue(datasetSinkBaseNode) as AstAdfDatasetBaseNode;
                }
            }

            return null;
        }
    }
}
