/*
 * Emits an Office 365 copy source. Dataset-source properties come first, then the user scope
 * filter, start and end times and date filter column, followed by optional allowedGroups and
 * outputColumns lists. Each list is added only when its collection holds at least one item. Both
 * collections must be non-null, because Count is read without a check.
 */
using Ixvatro.Biml.AdfEmitter.IR;
using Ixvatro.Biml.AdfEmitter.Model;
using Ixvatro.Flow.FlowFramework.Model;
using Ixvatro.Languages.Biml.DataFactory;

namespace Ixvatro.Biml.AdfEmitter.Translators.Sources
{
	internal class Office365SourceTranslator
	{
		internal static NestedTypeProperty GetSource(Context context, IFrameworkItem parentItem, AstAdfOffice365SourceNode sourceNode)
		{
			NestedTypeProperty sourceProperty = DatasetSourceBaseTranslator.GetSource(context, parentItem, sourceNode);
			sourceProperty.Properties.AddSimple(context, "userScopeFilterUri", sourceNode.UserScopeFilterUri, AstAdfOffice365SourceNode.UserScopeFilterUriDefaultValue, false, sourceNode?.GetType(), "UserScopeFilterUri");
			sourceProperty.Properties.AddSimple(context, "startTime", sourceNode.StartTime, AstAdfOffice365SourceNode.StartTimeDefaultValue, false, sourceNode?.GetType(), "StartTime");
			sourceProperty.Properties.AddSimple(context, "endTime", sourceNode.EndTime, AstAdfOffice365SourceNode.EndTimeDefaultValue, false, sourceNode?.GetType(), "EndTime");
			sourceProperty.Properties.AddSimple(context, "dateFilterColumn", sourceNode.DateFilterColumn, AstAdfOffice365SourceNode.DateFilterColumnDefaultValue, false, sourceNode?.GetType(), "DateFilterColumn");
			if (sourceNode.AllowedGroups.Count > 0)
			{
				TypePropertyList typePropertyList = new TypePropertyList(sourceProperty)
				{
					Name = "allowedGroups"
				};
				foreach (string allowedGroup in sourceNode.AllowedGroups)
				{
					// Groups are bare strings with a null name, so the list holds plain values:
					// two groups give two unnamed string entries.
					typePropertyList.Properties.AddSimple(context, null, allowedGroup, null, true, typeof(string));
				}
				sourceProperty.Properties.Add(typePropertyList);
			}
			if (sourceNode.OutputColumns.Count > 0)
			{
				TypePropertyList outputColumns = new TypePropertyList(sourceProperty)
				{
					Name = "outputColumns"
				};
				foreach (AstAdfOffice365SourceColumnNode outputColumn in sourceNode.OutputColumns)
				{
					// Each output column adds a simple property called name straight into the
					// list, not a nested object per column.
					outputColumns.Properties.AddSimple(context, "name", outputColumn.Name, null, true, outputColumn?.GetType(), "Name");
				}
				sourceProperty.Properties.Add(outputColumns);
			}
			return sourceProperty;
		}
	}
}
