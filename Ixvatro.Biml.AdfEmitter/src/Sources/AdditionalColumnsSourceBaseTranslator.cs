/*
 * Turns a source node's additional-columns collection into an additionalColumns list on the
 * emitted source object. GetSource does this as a step after the queryable-source properties, and
 * AddAdditionalColumns does it alone for callers that already hold a source property. The two
 * GetSource overloads differ only in the query property name, which defaults to "query".
 * AddAdditionalColumns adds nothing when the collection is null or empty.
 */
using Ixvatro.Biml.AdfEmitter.IR;
using Ixvatro.Biml.AdfEmitter.Model;
using Ixvatro.Flow.FlowFramework.Model;
using Ixvatro.Languages.Biml.DataFactory;

namespace Ixvatro.Biml.AdfEmitter.Translators.Sources
{
	internal class AdditionalColumnsSourceBaseTranslator
	{
		internal static NestedTypeProperty GetSource(Context context, IFrameworkItem parentItem, AstAdfAdditionalColumnsSourceBaseNode sourceNode)
		{
			return GetSource(context, parentItem, sourceNode, "query");
		}

		internal static NestedTypeProperty GetSource(Context context, IFrameworkItem parentItem, AstAdfAdditionalColumnsSourceBaseNode sourceNode, string queryPropertyName)
		{
			NestedTypeProperty nestedTypeProperty = QueryableSourceBaseTranslator.GetSource(context, parentItem, sourceNode, queryPropertyName);
			AddAdditionalColumns(context, sourceNode, nestedTypeProperty);
			return nestedTypeProperty;
		}

		internal static void AddAdditionalColumns(Context context, AstAdfAdditionalColumnsSourceBaseNode sourceNode, NestedTypeProperty sourceProperty)
		{
			if (sourceNode.AdditionalColumns != null && sourceNode.AdditionalColumns.Count > 0)
			{
				TypePropertyList typePropertyList = new TypePropertyList(sourceProperty)
				{
					Name = "additionalColumns"
				};
				foreach (AstAdfCopySourceAdditionalColumnNode additionalColumn in sourceNode.AdditionalColumns)
				{
					// Each column becomes a nested object holding a name and a value, so two
					// columns yield a list of two two-entry objects.
					NestedTypeProperty nestedTypeProperty = new NestedTypeProperty(typePropertyList);
					nestedTypeProperty.Properties.AddSimple(context, "name", additionalColumn.Name, null, true, additionalColumn?.GetType(), "Name");
					nestedTypeProperty.Properties.AddSimple(context, "value", additionalColumn.Value, null, true, additionalColumn?.GetType(), "Value");
					typePropertyList.Properties.Add(nestedTypeProperty);
				}
				sourceProperty.Properties.Add(typePropertyList);
			}
		}
	}
}
