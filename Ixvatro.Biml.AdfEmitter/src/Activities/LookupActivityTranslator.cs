/*
 * Builds a lookup activity from an execution-activity base and adds the firstRowOnly setting. When
 * the node has a dataset source, it also adds a dataset reference and the translated source
 * settings, and records the dataset's ARM template id on the parent item.
 */
using Ixvatro.Biml.AdfEmitter.IR;
using Ixvatro.Biml.AdfEmitter.Model;
using Ixvatro.Biml.AdfEmitter.Translators.Sources;
using Ixvatro.Flow.FlowFramework.Model;
using Ixvatro.Languages.Biml;
using Ixvatro.Languages.Biml.DataFactory;

namespace Ixvatro.Biml.AdfEmitter.Translators.Activities
{
	internal static class LookupActivityTranslator
	{
		internal static Activity GetActivity(Context context, IFrameworkItem parentItem, AstAdfLookupActivityNode activityNode)
		{
			var activity = ExecutionActivityBaseTranslator.GetActivity(context, parentItem, activityNode);

			activity.TypeProperties.Properties.AddSimple(context, "firstRowOnly", activityNode.FirstRowOnly, AstAdfLookupActivityNode.FirstRowOnlyDefaultValue, false, activityNode?.GetType(), nameof(AstAdfLookupActivityNode.FirstRowOnly));

			// The null-conditional yields null when DatasetSource is missing, and then no dataset,
			// source or ARM dependency is added.
			var datasetBaseNode = activityNode.DatasetSource?.DatasetBase;

			if (datasetBaseNode != null)
			{
				// The reference is emitted as a nested "dataset" property holding the dataset's
				// name and the fixed type "DatasetReference".
				var datasetProperty = new NestedTypeProperty(activity);
				datasetProperty.Name = "dataset";
				datasetProperty.Properties.AddSimple(context, "referenceName", datasetBaseNode.Name, null, true, typeof(string));
				datasetProperty.Properties.AddSimple(context, "type", "DatasetReference", null, true, typeof(string));
				activity.TypeProperties.Properties.Add(datasetProperty);

				activity.TypeProperties.Properties.Add(DatasetSourceBaseTranslator.Translate(context, activity.TypeProperties, activityNode.DatasetSource));

				// Records the dataset's ARM template id on the parent item.
				parentItem.AddArmTemplateDependency(datasetBaseNode.ArmTemplateId);
			}

			return activity;
		}
	}
}
