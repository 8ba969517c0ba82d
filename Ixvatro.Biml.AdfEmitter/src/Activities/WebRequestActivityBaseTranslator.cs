/*
 * Builds the part shared by web-style activities: an execution-activity base plus a headers object
 * and an optional body.
 */
using Ixvatro.Biml.AdfEmitter.IR;
using Ixvatro.Biml.AdfEmitter.Model;
using Ixvatro.Flow.FlowFramework.Model;
using Ixvatro.Languages.Biml.DataFactory;

namespace Ixvatro.Biml.AdfEmitter.Translators.Activities
{
	internal static class WebRequestActivityBaseTranslator
	{
		internal static Activity GetActivity(Context context, IFrameworkItem parentItem, AstAdfWebRequestActivityBaseNode activityNode)
		{
			var activity = ExecutionActivityBaseTranslator.GetActivity(context, parentItem, activityNode);

			// The headers property is added even when Headers is empty, so it then appears as an
			// empty nested object.
			var header = new NestedTypeProperty(activity);
			header.Name = "headers";

			foreach (var headerItem in activityNode.Headers)
			{
				// Each header's Name becomes a property key and its Value becomes the value.
				header.Properties.AddSimple(context, headerItem.Name, headerItem.Value, null, true, headerItem?.GetType(), nameof(AstAdfWebActivityKeyValueNode.Value));
			}

			activity.TypeProperties.Properties.Add(header);

			activity.TypeProperties.AddSimple(context, "body", activityNode.Body, AstAdfWebRequestActivityBaseNode.BodyDefaultValue, false, activityNode?.GetType(), nameof(AstAdfWebRequestActivityBaseNode.Body));

			return activity;
		}
	}
}
