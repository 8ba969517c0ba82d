/*
 * Builds a GetMetadata activity on the execution-activity base. When a source dataset is set, it
 * emits a dataset reference with its parameters and records an ARM deployment dependency on the
 * dataset. Later it copies the storeSettings block produced by the dataset source translator for
 * that same source. The fieldList is always emitted, with five known field names rewritten to
 * camel case. The dataset itself is read by reflection from the source node's Dataset property.
 */
using System.Linq;
using Ixvatro.Biml.AdfEmitter.IR;
using Ixvatro.Biml.AdfEmitter.Model;
using Ixvatro.Biml.AdfEmitter.Translators.Sources;
using Ixvatro.Flow.FlowFramework.Model;
using Ixvatro.Languages.Biml;
using Ixvatro.Languages.Biml.DataFactory;

namespace Ixvatro.Biml.AdfEmitter.Translators.Activities
{
    static internal class GetMetadataActivityTranslator
    {
        internal static Activity GetActivity(Context context, IFrameworkItem parentItem, AstAdfGetMetadataActivityNode activityNode)
        {
            Activity activity = ExecutionActivityBaseTranslator.GetActivity(context, parentItem, activityNode);

            // The dataset block, its parameters and its ARM dependency are all skipped when the
            // activity has no source dataset.
            if (activityNode.SourceDataset != null)
            {
                AstAdfDatasetBaseNode dataset = GetDataset(activityNode.SourceDataset);
                // The dataset node is built even when reflection finds no dataset; it then carries
                // only the parameters node, without type or referenceName.
                var datasetNode = new NestedTypeProperty(activity.TypeProperties) { Name = "dataset" };

                if (dataset != null)
                {
                    datasetNode.Properties.AddSimple(context, "type", "DatasetReference", isRequired: true);
                    datasetNode.Properties.AddSimple(context, "referenceName", dataset.Name, null, true, dataset?.GetType(), "Name");
                }

                // The parameters node is always attached to the dataset node, filled from the
                // source's Parameters.
                var parametersNode = new NestedTypeProperty(datasetNode) { Name = "parameters" };
                parametersNode.AddDatasetParametersPropertyToCopyActivity(context, activityNode.SourceDataset.Parameters);
                datasetNode.Properties.Add(parametersNode);
                activity.TypeProperties.Properties.Add(datasetNode);
                //We need to add the 'dataset' as an ARM Dependency, so the pipeline doesn't get deployed before the dataset is. 
                if (dataset != null)
                {
                    ((AstAdfRootObjectNode)dataset).ArmTemplateId.AddArmTemplateDependency(parentItem);
                }
            }

            // Called between the two dataset blocks, so typeProperties receive dataset, then
            // fieldList, then storeSettings.
            AddFieldList(activity, activityNode);

            if (activityNode.SourceDataset != null)
            {
                // The whole source is translated only to pick out its storeSettings child. If no
                // child has that name, FirstOrDefault returns null; if the child is not a
                // NestedTypeProperty, the as cast returns null. In either case the value added is
                // null.
                TypePropertyBase storeSettings = DatasetSourceBaseTranslator.Translate(context, activity.TypeProperties, activityNode.SourceDataset)
                                                                             .Properties.FirstOrDefault(x => x.Name == "storeSettings");

                activity.TypeProperties.Properties.Add(storeSettings as NestedTypeProperty);
            }

            return activity;
        }

        /// <summary>
        /// Returns null for a null source. Otherwise it looks up a property named Dataset on the
        /// source's runtime type and reads it by reflection; a value that is not an
        /// AstAdfDatasetBaseNode becomes null through the as cast.
        /// </summary>
        private static AstAdfDatasetBaseNode GetDataset(AstAdfDatasetSourceBaseNode datasetSourceBaseNode)
        {
            if (datasetSourceBaseNode == null)
            {
                return null;
            }

            return datasetSourceBaseNode.GetType().GetProperty("Dataset").GetValue(datasetSourceBaseNode) as AstAdfDatasetBaseNode;
        }

        private static void AddFieldList(Activity activity, AstAdfGetMetadataActivityNode activityNode)
        {
            // The list is created and added in every case, so a null or empty FieldList still
            // emits an empty fieldList.
            TypePropertyList fieldList = new TypePropertyList(activity) { Name = "fieldList" };

            if (activityNode.FieldList != null && activityNode.FieldList.Count > 0)
            {
                foreach (AstAdfGetMetadataFieldListNode p in activityNode.FieldList)
                {
                    string updated = p.Name.ToString();

                    // Rewrites five known names to camel case, for example ChildItems becomes
                    // childItems; any other name passes through unchanged.
                    switch (p.Name)
                    {
                        case "ChildItems":
                            updated = "childItems";
                            break;
                        case "Exists":
                            updated = "exists";
                            break;
                        case "LastModified":
                            updated = "lastModified";
                            break;
                        case "ItemName":
                            updated = "itemName";
                            break;
                        case "ItemType":
                            updated = "itemType";
                            break;
                    }

                    fieldList.Properties.Add(new TypeProperty(fieldList) { Value = updated });
                }
            }

            activity.TypeProperties.Properties.Add(fieldList);
        }
    }
}
