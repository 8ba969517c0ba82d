/*
 * Builds a stored-procedure activity from an execution-activity base. It adds an optional
 * linked-service reference, the procedure name and its parameters.
 */
using Ixvatro.Biml.AdfEmitter.IR;
using Ixvatro.Biml.AdfEmitter.Model;
using Ixvatro.Flow.FlowFramework.Model;
using Ixvatro.Languages.Biml.DataFactory;

namespace Ixvatro.Biml.AdfEmitter.Translators.Activities
{
	internal static class SqlServerStoredProcedureActivityTranslator
	{
		internal static Activity GetActivity(Context context, IFrameworkItem parentItem, AstAdfSqlServerStoredProcedureActivityNode activityNode)
		{
			var activity = ExecutionActivityBaseTranslator.GetActivity(context, parentItem, activityNode);

			// Without a linked service, LinkedServiceName stays unset and no ARM template
			// dependency is recorded.
			if (activityNode.LinkedService != null)
			{
				activity.LinkedServiceName = new LinkedServiceReference(activity);
				activity.LinkedServiceName.Type = "LinkedServiceReference";
				activity.LinkedServiceName.ReferenceName = activityNode.LinkedService.Name;

				parentItem.AddArmTemplateDependency(activityNode.LinkedService.ArmTemplateId);
			}

			// The procedure name goes on TypeProperties itself, while the parameters below go into
			// its Properties collection.
			activity.TypeProperties.AddSimple(context, "storedProcedureName", activityNode.StoredProcedure, AstAdfSqlServerStoredProcedureActivityNode.StoredProcedureDefaultValue, true, activityNode?.GetType(), nameof(AstAdfSqlServerStoredProcedureActivityNode.StoredProcedure));

			activity.TypeProperties.Properties.AddStoredProcedureParametersProperty(context, "storedProcedureParameters", activityNode.StoredProcedureParameters);

			return activity;
		}
	}
}
