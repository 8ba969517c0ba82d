/*
 * Emits an SAP tabular copy source from the dataset-source properties plus queryTimeout and an
 * optional additionalColumns list. It skips the queryable and tabular translators, so this method
 * adds no query property itself. The timeout default is taken from the SAP tabular node type.
 */
using Ixvatro.Biml.AdfEmitter.IR;
using Ixvatro.Biml.AdfEmitter.Model;
using Ixvatro.Flow.FlowFramework.Model;
using Ixvatro.Languages.Biml.DataFactory;

namespace Ixvatro.Biml.AdfEmitter.Translators.Sources
{
	internal class SapTabularSourceBaseTranslator
	{
		internal static NestedTypeProperty GetSource(Context context, IFrameworkItem parentItem, AstAdfSapTabularSourceBaseNode sourceNode)
		{
			NestedTypeProperty sourceProperty = DatasetSourceBaseTranslator.GetSource(context, parentItem, sourceNode);
			sourceProperty.Properties.AddSimple(context, "queryTimeout", sourceNode.QueryTimeout, AstAdfSapTabularSourceBaseNode.QueryTimeoutDefaultValue, false, sourceNode?.GetType(), "QueryTimeout");
			if (sourceNode.AdditionalColumns != null && sourceNode.AdditionalColumns.Count > 0)
			{
				TypePropertyList typePropertyList = new TypePropertyList(sourceProperty)
				{
					Name = "additionalColumns"
				};
				// Each column yields one nested object with name and value entries. Nothing is
				// added when the collection is null or empty.
				foreach (AstAdfCopySourceAdditionalColumnNode additionalColumn in sourceNode.AdditionalColumns)
				{
					NestedTypeProperty nestedTypeProperty = new NestedTypeProperty(typePropertyList);
					nestedTypeProperty.Properties.AddSimple(context, "name", additionalColumn.Name, null, true, additionalColumn?.GetType(), "Name");
					nestedTypeProperty.Properties.AddSimple(context, "value", additionalColumn.Value, null, true, additionalColumn?.GetType(), "Value");
					typePropertyList.Properties.Add(nestedTypeProperty);
				}
				sourceProperty.Properties.Add(typePropertyList);
			}
			return sourceProperty;
		}
	}
}
