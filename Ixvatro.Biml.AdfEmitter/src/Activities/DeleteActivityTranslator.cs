/*
 * Builds the pipeline activity for a delete node. The execution-activity base supplies the common
 * fields. typeProperties then receive a logging flag and log storage settings. When a source
 * dataset is given, they also get a dataset reference with its parameters and any storeSettings
 * taken from the source translator. The referenced dataset is recorded as an ARM template
 * dependency of the parent item.
 */
using System.Linq;
using Ixvatro.Biml.AdfEmitter.Model;
using Ixvatro.Biml.AdfEmitter.Translators;
using Ixvatro.Biml.AdfEmitter.Translators.Sources;
using Ixvatro.Flow.FlowFramework.Model;
using Ixvatro.Languages.Biml.DataFactory;

namespace Ixvatro.Biml.AdfEmitter.Translators.Activities
{
    internal static class DeleteActivityTranslator
    {
        internal static Activity GetActivity(IR.Context context, IFrameworkItem parentItem, AstAdfDeleteActivityNode activityNode)
        {
            Activity outputItem = ExecutionActivityBaseTranslator.GetActivity(context, parentItem, activityNode);
            
            // Starts an empty TypeProperties collection owned by the new activity before any
            // delete-specific property is added.
            outputItem.TypeProperties = new TypeProperties(outputItem);

            // enableLogging is derived, not configured: it is true exactly when LogStorageSettings
            // is present, and false is passed as its default.
            outputItem.TypeProperties.AddSimple(context, "enableLogging", activityNode.LogStorageSettings != null, false, true);
            outputItem.TypeProperties.AddLogStorageSettings(context, activityNode.LogStorageSettings);

            if (activityNode.SourceDataset != null)
            {
                AstAdfDatasetBaseNode source = GetDataset(activityNode.SourceDataset);
                
                NestedTypeProperty dataset = new NestedTypeProperty(outputItem.TypeProperties)
                {
                    Name = "dataset"
                };
                // If the source node yields no dataset, the dataset object is still emitted,
                // carrying only its parameters and no type or referenceName.
                if (source != null)
                {
                    dataset.Properties.AddSimple(context, "type", "DatasetReference", required: true);
                    dataset.Properties.AddSimple(context, "referenceName", source.Name, required: true);
                }

                NestedTypeProperty datasetParameters = new NestedTypeProperty(dataset)
                {
                    Name = "parameters"
                };

                // Parameter values come from the source node itself, not from the dataset it
                // resolves to.
                datasetParameters.AddDatasetParametersPropertyToCopyActivity(context, activityNode.SourceDataset.Parameters);

                dataset.Properties.Add(datasetParameters);
                outputItem.TypeProperties.Properties.Add(dataset);

                if (source != null)
                {
                    parentItem.AddArmTemplateDependency(source.ArmTemplateId);
                }

                // The full source translation is built only to reuse its storeSettings child,
                // which is copied across only when it exists and is a NestedTypeProperty.
                NestedTypeProperty storeSettings = DatasetSourceBaseTranslator.Translate(context, outputItem.TypeProperties, activityNode.SourceDataset).Properties.FirstOrDefault(x=> x.Name == "storeSettings") as NestedTypeProperty;
                if (storeSettings != null)
                {
                    outputItem.TypeProperties.Properties.Add(storeSettings);
                }
            }

            return outputItem;
        }

        /// <summary>
        /// Reads a public property named Dataset by reflection, so each source node type passed in
        /// must expose one. A null node gives null, as does a value that is not an
        /// AstAdfDatasetBaseNode.
        /// </summary>
        private static AstAdfDatasetBaseNode GetDataset(AstAdfDatasetSourceBaseNode datasetSourceBaseNode)
        {
            if (datasetSourceBaseNode == null)
            {
                return null;
            }

            return datasetSourceBaseNode.GetType().GetProperty("Dataset").GetValue(datasetSourceBaseNode) as AstAdfDatasetBaseNode;
        }
    }
}
