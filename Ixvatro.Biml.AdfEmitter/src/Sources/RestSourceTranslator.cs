/*
 * Emits a REST copy source by layering request settings onto the dataset-source properties. It
 * adds timeout, method and body, then optional paginationRules and additionalHeaders objects, then
 * the request interval, then an optional additionalColumns list. Pagination rules and headers
 * become objects whose keys are the entries' own names. Additional columns become a list of
 * name/value objects.
 */
using Ixvatro.Biml.AdfEmitter.IR;
using Ixvatro.Biml.AdfEmitter.Model;
using Ixvatro.Flow.FlowFramework.Model;
using Ixvatro.Languages.Biml.DataFactory;

namespace Ixvatro.Biml.AdfEmitter.Translators.Sources
{
	internal class RestSourceTranslator
	{
		internal static NestedTypeProperty GetSource(Context context, IFrameworkItem parentItem, AstAdfRestSourceNode sourceNode)
		{
			NestedTypeProperty sourceProperty = DatasetSourceBaseTranslator.GetSource(context, parentItem, sourceNode);
			// The emitted key is httpRequestTimeout, while the node member is RequestTimeout. The
			// trailing arguments name the node member the value was read from.
			sourceProperty.Properties.AddSimple(context, "httpRequestTimeout", sourceNode.RequestTimeout, AstAdfRestSourceNode.RequestTimeoutDefaultValue, false, sourceNode?.GetType(), "RequestTimeout");
			sourceProperty.Properties.AddSimple(context, "requestMethod", sourceNode.RequestMethod, AstAdfRestSourceNode.RequestMethodDefaultValue, true, sourceNode?.GetType(), "RequestMethod");
			sourceProperty.Properties.AddSimple(context, "requestBody", sourceNode.RequestBody, AstAdfRestSourceNode.RequestBodyDefaultValue, false, sourceNode?.GetType(), "RequestBody");
			if (sourceNode.PaginationRules != null && sourceNode.PaginationRules.Count > 0)
			{
				NestedTypeProperty nestedTypeProperty = new NestedTypeProperty(sourceProperty)
				{
					Name = "paginationRules"
				};
				// Each rule's Name becomes a property key and its Value becomes that key's value,
				// so a rule with Name X and Value Y yields the key X set to Y.
				foreach (AstAdfWebActivityKeyValueNode paginationRule in sourceNode.PaginationRules)
				{
					nestedTypeProperty.Properties.AddSimple(context, paginationRule.Name, paginationRule.Value, null, true, paginationRule?.GetType(), "Value");
				}
				sourceProperty.Properties.Add(nestedTypeProperty);
			}
			if (sourceNode.AdditionalHeaders != null && sourceNode.AdditionalHeaders.Count > 0)
			{
				NestedTypeProperty additionalHeaders = new NestedTypeProperty(sourceProperty)
				{
					Name = "additionalHeaders"
				};
				// Headers use the same key/value mapping as pagination rules. The block is skipped
				// when the collection is null or empty.
				foreach (AstAdfWebActivityKeyValueNode additionalHeader in sourceNode.AdditionalHeaders)
				{
					additionalHeaders.Properties.AddSimple(context, additionalHeader.Name, additionalHeader.Value, null, true, additionalHeader?.GetType(), "Value");
				}
				sourceProperty.Properties.Add(additionalHeaders);
			}
			// requestInterval is written after the optional objects, so it follows them in the
			// property list.
			sourceProperty.Properties.AddSimple(context, "requestInterval", sourceNode.RequestInterval, AstAdfRestSourceNode.RequestIntervalDefaultValue, false, sourceNode?.GetType(), "RequestInterval");
			// Additional columns use the same name/value list shape as the shared
			// additional-columns translator.
			if (sourceNode.AdditionalColumns != null && sourceNode.AdditionalColumns.Count > 0)
			{
				TypePropertyList typePropertyList = new TypePropertyList(sourceProperty)
				{
					Name = "additionalColumns"
				};
				foreach (AstAdfCopySourceAdditionalColumnNode additionalColumn in sourceNode.AdditionalColumns)
				{
					NestedTypeProperty additionalColumnProperty = new NestedTypeProperty(typePropertyList);
					additionalColumnProperty.Properties.AddSimple(context, "name", additionalColumn.Name, null, true, additionalColumn?.GetType(), "Name");
					additionalColumnProperty.Properties.AddSimple(context, "value", additionalColumn.Value, null, true, additionalColumn?.GetType(), "Value");
					typePropertyList.Properties.Add(additionalColumnProperty);
				}
				sourceProperty.Properties.Add(typePropertyList);
			}
			return sourceProperty;
		}
	}
}
