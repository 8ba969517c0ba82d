/*
 * Turns an export-column component into an AstExportColumnNode holding one mapping per input
 * column that points at another input column. TranslateExportColumn applies shared component
 * translation and registers the input, output and error paths. It then pairs each file-path column
 * with the data column it names and copies the append, truncate and byte-order-mark settings.
 */
using System.Linq;

using Ixvatro.Biml.SsisImporter.IR;
using Ixvatro.Biml.SsisImporter.Translator.PlugIns;

namespace Ixvatro.Biml.SsisImporter.Translator.Components.Transforms
{
	using Flow.FlowFramework.Model;

	using Languages.Biml.Transformation;

	class ExportColumnTranslator
	{		
		#region Component translators

		[ComponentTranslatorMapping("{DE059577-B5F1-4883-A22B-CB0A40E16D7B}")]
		[ComponentTranslatorMapping("{86151302-DCDB-49FB-92FE-772EC02712B6}")]
		[ComponentTranslatorMapping("{A9823821-0085-4483-952F-36277F63FFC5}")]
		public static AstTransformationNode Translate(Biml.SsisEmitter.Model.Dataflow.Component component, IFrameworkItem parentItem , Context context)
		{	
			return TranslateExportColumn(component, parentItem, context);
		}
		#endregion

		private static AstExportColumnNode TranslateExportColumn(Biml.SsisEmitter.Model.Dataflow.Component component, IFrameworkItem parentItem, Context context)
		{
			AstExportColumnNode astExportColumnNode = new AstExportColumnNode(parentItem) {ForceDisableIncrementalChangeTracking = Utility.ForceDisableIncrementalChangeTracking};
			ComponentTranslator.Translate(context, component, astExportColumnNode);

			Utility.RegisterInputPaths(astExportColumnNode, component, context);
			Utility.RegisterOutputPaths(component, context, astExportColumnNode.OutputPath, astExportColumnNode.ErrorPath);

			// Input columns of the first input are visited in order, so mappings keep that order.
			foreach (Biml.SsisEmitter.Model.Dataflow.InputColumn inputColumn in component.inputs[0].inputColumns)
			{
				// A FileDataColumnID of 0, or a missing property, means this input column supplies
				// no file path and gets no mapping. From the 2012 format on it is #{refId}.
				string fileDataColumnId = Utility.GetSsisPropertyValue(inputColumn, "FileDataColumnID", "0");

				//0 means ignored
				if (fileDataColumnId != "0")
				{
					AstExportColumnMappingNode mapping = new AstExportColumnMappingNode(astExportColumnNode) {ForceDisableIncrementalChangeTracking = Utility.ForceDisableIncrementalChangeTracking};

					// The referenced column is searched among the same input's columns, matching
					// either the id the id manager reports for a column or the #{refId} form; the
					// first match is used.
					var extractColumn =
						component.inputs[0].inputColumns.FirstOrDefault(item => fileDataColumnId == context.DataflowIdManager.GetId(context, item) || fileDataColumnId == "#{" + item.RefId + "}");

					// The column named by FileDataColumnID supplies the extracted data, while the
					// column carrying the property supplies the file path.
					mapping.ExtractColumn = context.DataflowIdManager.GetOutputColumnName(extractColumn.LineageId);
					mapping.FilePathColumn = context.DataflowIdManager.GetOutputColumnName(inputColumn.LineageId);
					// Each flag falls back to the mapping node's default when the input column
					// lacks the property.
					mapping.AllowAppend = Utility.GetSsisPropertyValue(inputColumn, "AllowAppend", AstExportColumnMappingNode.AllowAppendDefaultValue);
					mapping.ForceTruncate = Utility.GetSsisPropertyValue(inputColumn, "ForceTruncate", AstExportColumnMappingNode.ForceTruncateDefaultValue);
					mapping.WriteByteOrderMark = Utility.GetSsisPropertyValue(inputColumn, "WriteBOM", AstExportColumnMappingNode.WriteByteOrderMarkDefaultValue);
					astExportColumnNode.Columns.Add(mapping);
				}
			}

			return astExportColumnNode;
		}
	}
}
