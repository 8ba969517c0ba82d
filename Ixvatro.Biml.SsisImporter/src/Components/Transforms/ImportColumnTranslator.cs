/*
 * Builds an import column AST node. It applies the shared component translation and registers the
 * input path along with both the output and error paths. It then makes one mapping for each column
 * of the first input. Each mapping takes the upstream column's name as its source. Its target is
 * the name of the column that the input column's FileDataColumnID property identifies.
 */
using Ixvatro.Biml.SsisEmitter.Model.Dataflow;

using Ixvatro.Biml.SsisImporter.IR;
using Ixvatro.Biml.SsisImporter.Translator.PlugIns;
using Ixvatro.Flow.FlowFramework.Model;
using Ixvatro.Languages.Biml.Transformation;

namespace Ixvatro.Biml.SsisImporter.Translator.Components.Transforms
{
	internal static class ImportColumnTranslator
	{
		#region Component Translation

		/// <summary>
		/// All three registered component identifiers lead to the same conversion.
		/// </summary>
		[ComponentTranslatorMapping("{B0779BAF-39EA-44A1-B7EA-C2FAF97E0AB8}")]
		[ComponentTranslatorMapping("{C8AEEE54-67A0-41A8-821D-D1C8BED62C68}")]
		[ComponentTranslatorMapping("{9053CAE0-140B-48E4-AEEC-4E6A26E9E436}")]
		public static AstTransformationNode Translate(Component component, IFrameworkItem parentItem, Context context)
		{
			return TranslateExportColumn(component, parentItem, context);
		}

		private static AstImportColumnNode TranslateExportColumn(Component component, IFrameworkItem parentItem, Context context)
		{
			AstImportColumnNode astNode = new AstImportColumnNode(parentItem) { ForceDisableIncrementalChangeTracking = Utility.ForceDisableIncrementalChangeTracking };

			ComponentTranslator.Translate(context, component, astNode);

			Utility.RegisterInputPaths(astNode, component, context);
			Utility.RegisterOutputPaths(component, context, astNode.OutputPath, astNode.ErrorPath);

			// Only the first input is read, and every column in it becomes a mapping, with no
			// filtering.
			foreach (InputColumn inputColumn in component.inputs[0].inputColumns)
			{				
				AstImportColumnMappingNode importColumnMapping = new AstImportColumnMappingNode(astNode) { ForceDisableIncrementalChangeTracking = Utility.ForceDisableIncrementalChangeTracking };

                // The lineage ID resolves to the upstream output column, which supplies both the
                // source name and the sort key position.
                OutputColumn outputColumn = context.DataflowIdManager.GetOutputColumn(inputColumn.LineageId);
				string strOutputColumnName = outputColumn.Name;
				string strFileColumnId = Utility.GetSsisPropertyValue(
					inputColumn,
					"FileDataColumnID",
					"-1");

				// The property holds a column ID as a string, with "-1" when it is absent. It is
				// resolved through the same ID manager as lineage IDs, and that column's name
				// becomes the target.
				string strFileColumnName = context.DataflowIdManager.GetOutputColumn(strFileColumnId).Name;

				importColumnMapping.ExpectByteOrderMark = Utility.GetSsisPropertyValue(
					inputColumn,
					"ExpectBOM",
					AstImportColumnMappingNode.ExpectByteOrderMarkDefaultValue);

				importColumnMapping.SortKeyPosition = outputColumn.SortKeyPosition;
				importColumnMapping.SourceColumn = strOutputColumnName;
				importColumnMapping.TargetColumn = strFileColumnName;

				astNode.Columns.Add(importColumnMapping);
			}

			return astNode;
		}		

		#endregion
	}
}
