/*
 * Builds an unpivot AST node. Automatic pass-through is turned off, and the node gets one column
 * node for each column of the first input. Each column node carries its pivot key value, its
 * source name, and a target taken from the output column named by DestinationColumn. A scan of the
 * first output then finds the column flagged PivotKey and copies its name and type details onto
 * the node.
 */
using System.Linq;

using Ixvatro.Biml.SsisEmitter.Model.Dataflow;
using Ixvatro.Biml.SsisImporter.IR;
using Ixvatro.Biml.SsisImporter.Translator.Components.Destinations;
using Ixvatro.Biml.SsisImporter.Translator.PlugIns;
using Ixvatro.Flow.FlowFramework.Model;
using Ixvatro.Languages.Biml.Transformation;

namespace Ixvatro.Biml.SsisImporter.Translator.Components.Transforms
{
	internal static class UnpivotTranslator
	{
		#region Component Translation

		[ComponentTranslatorMapping("{CDEA2A77-9235-47FC-9D9E-B32EC6F8ACE9}")]
		[ComponentTranslatorMapping("{8F25687E-2ACA-4EF3-88A3-53099FDAAF43}")]
		[ComponentTranslatorMapping("{B8B094A9-8809-4E06-8874-5C55606A9FDF}")]
		public static AstTransformationNode Translate(Component component, IFrameworkItem parentItem, Context context)
		{
			return TranslateUnpivot(component, parentItem, context);
		}

		private static AstUnpivotNode TranslateUnpivot(Component component, IFrameworkItem parentItem, Context context)
		{
			AstUnpivotNode astNode = new AstUnpivotNode(parentItem) { ForceDisableIncrementalChangeTracking = Utility.ForceDisableIncrementalChangeTracking };

			ComponentTranslator.Translate(context, component, astNode);

			Utility.RegisterInputPaths(astNode, component, context);
			Utility.RegisterOutputPaths(component, context, astNode.OutputPath);

			// AutoPassThrough is set to false before any columns are added, and every input column
			// is then listed explicitly in Columns.
			astNode.AutoPassThrough = false;
			foreach (InputColumn inputColumn in component.inputs[0].inputColumns)
			{
				AstUnpivotColumnNode columnNode = new AstUnpivotColumnNode(astNode) { ForceDisableIncrementalChangeTracking = Utility.ForceDisableIncrementalChangeTracking };

				// When PivotKeyValue is absent, the node's default value is used.
				columnNode.PivotKeyValue = Utility.GetSsisPropertyValue(inputColumn, "PivotKeyValue", AstUnpivotColumnNode.PivotKeyValueDefaultValue);

				OutputColumn outputColumn = context.DataflowIdManager.GetOutputColumn(inputColumn.LineageId);
				columnNode.SortKeyPosition = outputColumn.SortKeyPosition;
				columnNode.SourceColumn = outputColumn.Name;

				string destinationColumnId = Utility.GetSsisPropertyValue(inputColumn, "DestinationColumn", "-1");
				// DestinationColumn holds the ID of an output column (#{refId} from the 2012 format
				// on). When it is missing (-1) or matches nothing, the target falls back to the
				// source column name.
				OutputColumn destinationColumn = component.outputs[0].outputColumns.FirstOrDefault(column => column == context.DataflowIdManager.GetOutputColumn(destinationColumnId));

				// A matched destination with an empty name also falls back to the source. For
				// example, input "Jan" with a destination named "Sales" targets "Sales", and with
				// no destination it targets "Jan".
				if (destinationColumn != null)
				{
					columnNode.TargetColumn = string.IsNullOrEmpty(destinationColumn.Name)
											  ? outputColumn.Name
											  : destinationColumn.Name;
				}
				else
				{
					columnNode.TargetColumn = outputColumn.Name;
				}

				astNode.Columns.Add(columnNode);
			}

			// If several output columns are flagged PivotKey, the last one wins. If none are
			// flagged, the pivot key value column properties are not set here.
			foreach (OutputColumn outputColumn in component.outputs[0].outputColumns)
			{
				if (Utility.GetSsisPropertyValue(outputColumn, "PivotKey", false))
				{
					astNode.PivotKeyValueColumnName = outputColumn.Name;
					// The SSIS data type is converted by Utility.ConvertToDbType. Length,
					// precision, scale and code page are copied unchanged.
					astNode.PivotKeyValueColumnDataType = Utility.ConvertToDbType(outputColumn.SsisDataType);
					astNode.PivotKeyValueColumnLength = outputColumn.Length;
					astNode.PivotKeyValueColumnPrecision = outputColumn.Precision;
					astNode.PivotKeyValueColumnScale = outputColumn.Scale;
					astNode.PivotKeyValueColumnCodePage = outputColumn.CodePage;
				}
			}

			return astNode;
		}

		#endregion
	}
}
