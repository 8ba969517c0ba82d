/*
 * Builds a webhook activity from the plain activity base rather than the web-request base. So it
 * writes its own headers, using the same name-to-value pattern. It then adds method, url, timeout,
 * body and authentication.
 */
using Ixvatro.Biml.AdfEmitter.IR;
using Ixvatro.Biml.AdfEmitter.Model;
using Ixvatro.Flow.FlowFramework.Model;
using Ixvatro.Languages.Biml.DataFactory;

namespace Ixvatro.Biml.AdfEmitter.Translators.Activities
{
	internal static class WebhookActivityTranslator
	{
		internal static Activity GetActivity(Context context, IFrameworkItem parentItem, AstAdfWebhookActivityNode activityNode)
		{
			var activity = ActivityBaseTranslator.GetActivity(context, parentItem, activityNode);

			// As in the web-request base, headers are always added, even when the node has none.
			var header = new NestedTypeProperty(activity);
			header.Name = "headers";
			foreach (var headerItem in activityNode.Headers)
			{
				header.Properties.AddSimple(context, headerItem.Name, headerItem.Value, null, true, headerItem?.GetType(), nameof(AstAdfWebActivityKeyValueNode.Value));
			}

			activity.TypeProperties.Properties.Add(header);

			activity.TypeProperties.AddSimple(context, "method", activityNode.Method, AstAdfWebhookActivityNode.MethodDefaultValue, true, activityNode?.GetType(), nameof(AstAdfWebhookActivityNode.Method));
			activity.TypeProperties.AddSimple(context, "url", activityNode.Url, AstAdfWebhookActivityNode.UrlDefaultValue, true, activityNode?.GetType(), nameof(AstAdfWebhookActivityNode.Url));
			// Timeout and body are passed false where method and url pass true, the same flag the
			// base uses for body.
			activity.TypeProperties.AddSimple(context, "timeout", activityNode.Timeout, AstAdfWebhookActivityNode.TimeoutDefaultValue, false, activityNode?.GetType(), nameof(AstAdfWebhookActivityNode.Timeout));
			activity.TypeProperties.AddSimple(context, "body", activityNode.Body, AstAdfWebhookActivityNode.BodyDefaultValue, false, activityNode?.GetType(), nameof(AstAdfWebhookActivityNode.Body));

			// Authentication is added last, after all the simple settings.
			activity.TypeProperties.AddWebAuthentication(context, activityNode.Authentication);

			return activity;
		}
	}
}
