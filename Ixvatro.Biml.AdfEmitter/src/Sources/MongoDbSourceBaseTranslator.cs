/*
 * Builds a MongoDB copy source on top of the dataset-source properties. It adds filter, batchSize
 * and queryTimeout, then a cursorMethods object, then an additionalColumns list. Each value is
 * passed together with its node default, and the filled object is returned to the caller. The V2
 * translator reuses this method unchanged.
 */
using Ixvatro.Biml.AdfEmitter.IR;
using Ixvatro.Biml.AdfEmitter.Model;
using Ixvatro.Flow.FlowFramework.Model;
using Ixvatro.Languages.Biml.DataFactory;

namespace Ixvatro.Biml.AdfEmitter.Translators.Sources
{
	internal class MongoDbSourceBaseTranslator
	{
		internal static NestedTypeProperty GetSource(Context context, IFrameworkItem parentItem, AstAdfMongoDbSourceBaseNode sourceNode)
		{
			NestedTypeProperty sourceProperty = DatasetSourceBaseTranslator.GetSource(context, parentItem, sourceNode);
			sourceProperty.Properties.AddSimple(context, "filter", sourceNode.Filter, AstAdfMongoDbSourceBaseNode.FilterDefaultValue, false, sourceNode?.GetType(), "Filter");
			sourceProperty.Properties.AddSimple(context, "batchSize", sourceNode.BatchSize, AstAdfMongoDbSourceBaseNode.BatchSizeDefaultValue, false, sourceNode?.GetType(), "BatchSize");
			// The queryTimeout default comes from the tabular source node type, not from the
			// MongoDB node.
			sourceProperty.Properties.AddSimple(context, "queryTimeout", sourceNode.QueryTimeout, AstAdfTabularSourceBaseNode.QueryTimeoutDefaultValue, false, sourceNode?.GetType(), "QueryTimeout");
			// cursorMethods is always added, even when all four of its values are absent.
			// CursorMethods must be non-null, because its members are read directly.
			NestedTypeProperty nestedTypeProperty = new NestedTypeProperty(sourceProperty)
			{
				Name = "cursorMethods"
			};
			nestedTypeProperty.Properties.AddSimple(context, "project", sourceNode.CursorMethods.Project, AstAdfCursorMethodsNode.ProjectDefaultValue, false, sourceNode?.CursorMethods?.GetType(), "Project");
			nestedTypeProperty.Properties.AddSimple(context, "skip", sourceNode.CursorMethods.Skip, AstAdfCursorMethodsNode.SkipDefaultValue, false, sourceNode?.CursorMethods?.GetType(), "Skip");
			nestedTypeProperty.Properties.AddSimple(context, "limit", sourceNode.CursorMethods.Limit, AstAdfCursorMethodsNode.LimitDefaultValue, false, sourceNode?.CursorMethods?.GetType(), "Limit");
			nestedTypeProperty.Properties.AddSimple(context, "sort", sourceNode.CursorMethods.Sort, AstAdfCursorMethodsNode.SortDefaultValue, false, sourceNode?.CursorMethods?.GetType(), "Sort");
			sourceProperty.Properties.Add(nestedTypeProperty);
			// This has the same shape as
			// AdditionalColumnsSourceBaseTranslator.AddAdditionalColumns: it is skipped when the
			// collection is null or empty, and otherwise adds one name/value object per column.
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
				// The list is attached only after every column entry has been added to it.
				sourceProperty.Properties.Add(typePropertyList);
			}
			return sourceProperty;
		}
	}
}
