/*
 * Turns a data-conversion component into an AstDataConversionNode with one entry per converted
 * output column. Translate only delegates to TranslateDataConversion. That method applies shared
 * component translation and registers the input paths, then the output and error paths, in that
 * order. It then copies each column's source, target name and type settings into a column node.
 */
using Ixvatro.Biml.SsisImporter.IR;
using Ixvatro.Biml.SsisImporter.Translator.PlugIns;

namespace Ixvatro.Biml.SsisImporter.Translator.Components.Transforms
{
	using Flow.FlowFramework.Model;

	using Languages.Biml.Transformation;

	static class DataConversionTranslator
	{
		#region Component translators

		[ComponentTranslatorMapping("{C3BF62C8-7C5C-4F85-83C3-E0B6F6BE267C}")]
		[ComponentTranslatorMapping("{BD06A22E-BC69-4AF7-A69B-C44C2EF684BB}")]
		[ComponentTranslatorMapping("{62B1106C-7DB8-4EC8-ADD6-4C664DFFC54A}")]
		public static AstTransformationNode Translate(Biml.SsisEmitter.Model.Dataflow.Component component, IFrameworkItem parentItem, Context context)
		{			
			return TranslateDataConversion(component, parentItem, context);
		}
		#endregion

		private static AstDataConversionNode TranslateDataConversion(Biml.SsisEmitter.Model.Dataflow.Component component, IFrameworkItem parentItem, Context context)
		{
			AstDataConversionNode astDataConversionNode = new AstDataConversionNode(parentItem) {ForceDisableIncrementalChangeTracking = Utility.ForceDisableIncrementalChangeTracking};
			ComponentTranslator.Translate(context, component, astDataConversionNode);

			Utility.RegisterInputPaths(astDataConversionNode, component, context);
			Utility.RegisterOutputPaths(component, context, astDataConversionNode.OutputPath, astDataConversionNode.ErrorPath);

			// Only the first output's columns are converted, each yielding one
			// AstDataConversionColumnNode in the same order, so the component must have at least
			// one output.
			foreach (Biml.SsisEmitter.Model.Dataflow.OutputColumn column in component.outputs[0].outputColumns)
			{
				AstDataConversionColumnNode dataConversionColumnNode = new AstDataConversionColumnNode(astDataConversionNode) {ForceDisableIncrementalChangeTracking = Utility.ForceDisableIncrementalChangeTracking};
				dataConversionColumnNode.SortKeyPosition = column.SortKeyPosition;
				// SourceInputColumnLineageID names the input column being converted; a missing
				// property makes the lookup use "-1".
				dataConversionColumnNode.SourceColumn = context.DataflowIdManager.GetOutputColumnName(Utility.GetSsisPropertyValue(column, "SourceInputColumnLineageID", "-1"));
				dataConversionColumnNode.TargetColumn = column.Name;
				// Type, length, precision, scale and code page describe the converted column and
				// are taken as stored on the output column; only the data type goes through
				// ConvertToDbType.
				dataConversionColumnNode.DataType = Utility.ConvertToDbType(column.SsisDataType);
				dataConversionColumnNode.Length = column.Length;
				dataConversionColumnNode.Precision = column.Precision;
				dataConversionColumnNode.Scale = column.Scale;
				dataConversionColumnNode.CodePage = column.CodePage;
				// FastParse falls back to the node's own default when the column doesn't carry the
				// property.
				dataConversionColumnNode.FastParse = Utility.GetSsisPropertyValue(column, "FastParse", AstDataConversionColumnNode.FastParseDefaultValue);

				Utility.ApplyDescription(context, column, dataConversionColumnNode);

				astDataConversionNode.Columns.Add(dataConversionColumnNode);
			}

			return astDataConversionNode;
		}
	}
}
