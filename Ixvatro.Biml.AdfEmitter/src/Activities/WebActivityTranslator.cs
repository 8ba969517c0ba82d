/*
 * Builds a web activity on top of the web-request base, which already supplies headers and body.
 * It then adds method, url, timeout, async and certificate settings, and authentication. Optional
 * lists of linked-service and dataset references follow, and an optional integration-runtime
 * reference. Every referenced linked service and dataset has its ARM template id recorded on the
 * parent item.
 */
using Ixvatro.Biml.AdfEmitter.IR;
using Ixvatro.Biml.AdfEmitter.Model;
using Ixvatro.Flow.FlowFramework.Model;
using Ixvatro.Languages.Biml;
using Ixvatro.Languages.Biml.DataFactory;

namespace Ixvatro.Biml.AdfEmitter.Translators.Activities
{
	internal static class WebActivityTranslator
	{
		internal static Activity GetActivity(Context context, IFrameworkItem parentItem, AstAdfWebActivityNode activityNode)
		{
			var activity = WebRequestActivityBaseTranslator.GetActivity(context, parentItem, activityNode);

			activity.TypeProperties.AddSimple(context, "method", activityNode.Method, AstAdfWebActivityNode.MethodDefaultValue, true, activityNode?.GetType(), nameof(AstAdfWebActivityNode.Method));
			activity.TypeProperties.AddSimple(context, "url", activityNode.Url, null, true, activityNode?.GetType(), nameof(AstAdfWebActivityNode.Url));
			
			activity.TypeProperties.AddSimple(context, "httpRequestTimeout", activityNode.HttpRequestTimeout, AstAdfWebActivityNode.HttpRequestTimeoutDefaultValue, true, activityNode?.GetType(), nameof(AstAdfWebActivityNode.HttpRequestTimeout));
			// The node's DisableAsyncPattern value is written under the key "turnOffAsync".
			activity.TypeProperties.AddSimple(context, "turnOffAsync", activityNode.DisableAsyncPattern, AstAdfWebActivityNode.DisableAsyncPatternDefaultValue, true, activityNode?.GetType(), nameof(AstAdfWebActivityNode.DisableAsyncPattern));
			
			activity.TypeProperties.AddSimple(context, "disableCertValidation", activityNode.DisableCertificateValidation, AstAdfWebActivityNode.DisableCertificateValidationDefaultValue, true, activityNode?.GetType(), nameof(AstAdfWebActivityNode.DisableCertificateValidation));

			activity.TypeProperties.AddWebAuthentication(context, activityNode.Authentication);

			// A null collection omits the "linkedServices" property; an empty collection still
			// adds it as an empty list.
			if (activityNode.LinkedServices != null)
			{
				var linkedServicesProperty = new TypePropertyList(activity);
				linkedServicesProperty.Name = "linkedServices";

				foreach (var linkedServiceNode in activityNode.LinkedServices)
				{
					// List entries get no Name, so each is written as an unnamed element holding
					// only type and referenceName.
					var linkedServiceProperty = new NestedTypeProperty(linkedServicesProperty);
					linkedServiceProperty.Properties.AddSimple(context, "type", "LinkedServiceReference", null, true, typeof(string));
					linkedServiceProperty.Properties.AddSimple(context, "referenceName", linkedServiceNode.LinkedService.Name, null, true, linkedServiceNode?.LinkedService?.GetType(), nameof(AstNamedNode.Name));
					linkedServicesProperty.Properties.Add(linkedServiceProperty);

					// Records each linked service's ARM template id on the parent item, one call
					// per entry.
					parentItem.AddArmTemplateDependency(linkedServiceNode.LinkedService.ArmTemplateId);
				}

				activity.TypeProperties.Properties.Add(linkedServicesProperty);
			}

			// Works like the linked-service list, but each entry also carries the dataset's
			// parameters.
			if (activityNode.Datasets != null)
			{
				var datasetsProperty = new TypePropertyList(activity);
				datasetsProperty.Name = "datasets";

				foreach (var datasetNode in activityNode.Datasets)
				{
					var datasetProperty = new NestedTypeProperty(datasetsProperty);
					datasetProperty.Properties.AddSimple(context, "type", "DatasetReference", null, true, typeof(string));
					datasetProperty.Properties.AddSimple(context, "referenceName", datasetNode.Dataset.Name, null, true, datasetNode?.Dataset?.GetType(), nameof(AstNamedNode.Name));
					datasetProperty.Properties.AddDatasetParametersProperty(context, datasetNode.Parameters);
					datasetsProperty.Properties.Add(datasetProperty);

					parentItem.AddArmTemplateDependency(datasetNode.Dataset.ArmTemplateId);
				}

				activity.TypeProperties.Properties.Add(datasetsProperty);
			}

			// connectVia is added only when set; its referenceName comes from
			// GetIntegrationRuntimeName on the runtime, with the fixed type
			// "IntegrationRuntimeReference".
			if (activityNode.ConnectVia != null)
			{
				var connectViaProperty = new NestedTypeProperty(activity.TypeProperties);
				connectViaProperty.Name = "connectVia";
				
				string integrationRuntimeName = activityNode.ConnectVia.IntegrationRuntime.GetIntegrationRuntimeName();
				
				connectViaProperty.Properties.AddSimple(context, "referenceName", integrationRuntimeName, null, true, typeof(string));
				connectViaProperty.Properties.AddSimple(context, "type", "IntegrationRuntimeReference", null, true, typeof(string));

				activity.TypeProperties.Properties.Add(connectViaProperty);
			}

			return activity;
		}
	}
}
