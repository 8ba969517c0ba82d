/*
 * Builds a pivot AST node. It applies the shared component translation, copies
 * PassThroughUnmatchedPivotKeys and registers paths. The first pass turns every column of the
 * first input into an input node with a usage, and records pivot-key columns by lineage ID. The
 * second pass over the first output reads each column's SourceColumn reference. Columns that point
 * at a non-key input and carry a PivotKeyValue become output nodes. Columns that point at the
 * pivot-key input only rename that input's target. The dictionary links the two passes, so the
 * input pass must come first.
 */
using System.Collections.Generic;

using Ixvatro.Biml.SsisEmitter.Model.Dataflow;
using Ixvatro.Biml.SsisImporter.IR;
using Ixvatro.Biml.SsisImporter.Translator.PlugIns;
using Ixvatro.Flow.FlowFramework.Model;
using Ixvatro.Languages.Biml.Transformation;

namespace Ixvatro.Biml.SsisImporter.Translator.Components.Transforms
{
	using System.Collections.Generic;
	using System.Globalization;

	using Ixvatro.Biml.SsisEmitter.Model.Dataflow;
	using Ixvatro.Biml.SsisImporter.IR;
	using Ixvatro.Biml.SsisImporter.Translator.Components.Destinations;
	using Ixvatro.Biml.SsisImporter.Translator.PlugIns;
	using Ixvatro.Flow.FlowFramework.Model;
	using Ixvatro.Languages.Biml.Transformation;

	internal static class PivotTranslator
	{
		#region Component Translation

		/// <summary>
		/// All three registered component identifiers lead to the same conversion.
		/// </summary>
		[ComponentTranslatorMapping("{49EB1DDB-8127-47C6-8B28-B97F7685DD59}")]
		[ComponentTranslatorMapping("{DD5A6456-8430-422B-9F50-7EF5A1B63CA8}")]
		[ComponentTranslatorMapping("{AEB2AFAE-2201-48B1-B290-42BB8C9149DD}")]
		public static AstTransformationNode Translate(Component component, IFrameworkItem parentItem, Context context)
		{
			return TranslatePivot(component, parentItem, context);
		}

		private static AstPivotNode TranslatePivot(Component component, IFrameworkItem parentItem, Context context)
		{
			AstPivotNode astNode = new AstPivotNode(parentItem) { ForceDisableIncrementalChangeTracking = Utility.ForceDisableIncrementalChangeTracking };

			ComponentTranslator.Translate(context, component, astNode);

			astNode.PassThroughUnmatchedPivotKeys = Utility.GetSsisPropertyValue(
				component,
				"PassThroughUnmatchedPivotKeys",
				AstPivotNode.PassThroughUnmatchedPivotKeysDefaultValue);

			Utility.RegisterInputPaths(astNode, component, context);
			Utility.RegisterOutputPaths(component, context, astNode.OutputPath, astNode.ErrorPath);

			Dictionary<string, AstPivotInputColumnNode> pivotKeyColumns = new Dictionary<string, AstPivotInputColumnNode>();
			foreach (InputColumn inputColumn in component.inputs[0].inputColumns)
			{
				AstPivotInputColumnNode pivotInputColumnNode = new AstPivotInputColumnNode(astNode) { ForceDisableIncrementalChangeTracking = Utility.ForceDisableIncrementalChangeTracking };
				OutputColumn outputColumn = context.DataflowIdManager.GetOutputColumn(inputColumn.LineageId);

				pivotInputColumnNode.SourceColumn = outputColumn.Name;
				// When the input column has no name of its own, the target falls back to the
				// upstream column name.
				pivotInputColumnNode.TargetColumn = string.IsNullOrEmpty(inputColumn.Name)
														? outputColumn.Name
														: inputColumn.Name;
				pivotInputColumnNode.SortKeyPosition = outputColumn.SortKeyPosition;

				// The usage defaults to -1 when the property is absent, which maps to Ignore.
				int ssisPivotUsage = Utility.GetSsisPropertyValue(inputColumn, "PivotUsage", -1);
				pivotInputColumnNode.PivotUsage = GetPivotKeyUsage(ssisPivotUsage);

				if (pivotInputColumnNode.PivotUsage == PivotUsage.PivotKey)
				{
					// Add throws if two pivot-key input columns share a lineage ID.
					pivotKeyColumns.Add(inputColumn.LineageId, pivotInputColumnNode);
				}

				astNode.Inputs.Add(pivotInputColumnNode);
			}

			// This runs only after the Inputs list is complete, and it receives that list together
			// with the whole component.
			DestinationUtility.ProcessUnusedColumns(astNode, astNode.Inputs, component, context, typeof(AstPivotInputColumnNode));

			foreach (OutputColumn outputColumn in component.outputs[0].outputColumns)
			{
				// SourceColumn holds an integer ID. It is turned into an invariant-culture string
				// so it matches the string lineage IDs used as keys, so 42 becomes "42".
				int inputColumnId = Utility.GetSsisPropertyValue(outputColumn, "SourceColumn", -1);
				OutputColumn refOutputColumn = context.DataflowIdManager.GetOutputColumn(inputColumnId.ToString(CultureInfo.InvariantCulture));
				string pivotKeyValue = Utility.GetSsisPropertyValue(outputColumn, "PivotKeyValue", (string)null);

				// For example, an output column whose SourceColumn points at a set-key input and
				// whose PivotKeyValue is "Q1" becomes an output node. That node maps the input's
				// name to this output column's name whenever the key equals "Q1".
				if (refOutputColumn != null && !pivotKeyColumns.ContainsKey(inputColumnId.ToString(CultureInfo.InvariantCulture)) && pivotKeyValue != null)
				{
					AstPivotOutputColumnNode outputColumnNode = new AstPivotOutputColumnNode(astNode) { ForceDisableIncrementalChangeTracking = Utility.ForceDisableIncrementalChangeTracking };

					outputColumnNode.SourceColumn = refOutputColumn.Name;
					outputColumnNode.TargetColumn = outputColumn.Name;
					outputColumnNode.SortKeyPosition = outputColumn.SortKeyPosition;
					outputColumnNode.PivotKeyValue = pivotKeyValue;

					astNode.Outputs.Add(outputColumnNode);
				}
				else if (pivotKeyColumns.ContainsKey(inputColumnId.ToString(CultureInfo.InvariantCulture)))
				{
					pivotKeyColumns[inputColumnId.ToString(CultureInfo.InvariantCulture)].TargetColumn = outputColumn.Name;
				}
			}

			return astNode;
		}

		/// <summary>
		/// Usage codes 1, 2 and 3 map to PivotKey, SetKey and Passthrough. Every other code,
		/// including the absent value -1, maps to Ignore.
		/// </summary>
		private static PivotUsage GetPivotKeyUsage(int pivotKeyUsage)
		{
			switch (pivotKeyUsage)
			{
				case 1:

					return PivotUsage.PivotKey;

				case 2:

					return PivotUsage.SetKey;

				case 3:

					return PivotUsage.Passthrough;
			}

			return PivotUsage.Ignore;
		}

		#endregion
	}
}
