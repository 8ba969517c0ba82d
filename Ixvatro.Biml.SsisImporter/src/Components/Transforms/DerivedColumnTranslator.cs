/*
 * Turns a derived-column component into an AstDerivedColumnListNode whose entries carry a name,
 * expression and target type. After shared translation and registering the input, output and error
 * paths, AddDerivedColumn runs in two passes. First come input columns holding an expression,
 * marked to replace an existing column. Then every column of the first output follows as a new
 * column.
 */
using System.Linq;

using Ixvatro.Biml.SsisImporter.IR;
using Ixvatro.Biml.SsisImporter.Translator.PlugIns;

namespace Ixvatro.Biml.SsisImporter.Translator.Components.Transforms
{
	using Flow.FlowFramework.Model;

	using Languages.Biml.Transformation;

	static class DerivedColumnTranslator
	{
		#region Component translators

		[ComponentTranslatorMapping("{9CF90BF0-5BCC-4C63-B91D-1F322DC12C26}")]
		[ComponentTranslatorMapping("{2932025B-AB99-40F6-B5B8-783A73F80E24}")]
		[ComponentTranslatorMapping("{49928E82-9C4E-49F0-AABE-3812B82707EC}")]
		public static AstTransformationNode Translate(Biml.SsisEmitter.Model.Dataflow.Component component, IFrameworkItem parentItem, Context context)
		{			
			return TranslateDerivedColumn(component, parentItem, context);
		}
		#endregion

		private static AstDerivedColumnListNode TranslateDerivedColumn(Biml.SsisEmitter.Model.Dataflow.Component component, IFrameworkItem parentItem, Context context)
		{
			AstDerivedColumnListNode astDerivedColumnListNode = new AstDerivedColumnListNode(parentItem) {ForceDisableIncrementalChangeTracking = Utility.ForceDisableIncrementalChangeTracking};
			ComponentTranslator.Translate(context, component, astDerivedColumnListNode);

			Utility.RegisterInputPaths(astDerivedColumnListNode, component, context);
			Utility.RegisterOutputPaths(component, context, astDerivedColumnListNode.OutputPath, astDerivedColumnListNode.ErrorPath);

			// Some derived column transformations actually have an input column defined with an expression in it, in addition to
			// output columns with expressions in them.

			foreach (Biml.SsisEmitter.Model.Dataflow.InputColumn inputColumn in component.inputs[0].inputColumns)
			{
				if(inputColumn.properties.Any(item => item.Name == "FriendlyExpression")){
					// For such a column the expression comes from the input column, while name,
					// description and type come from the output column the id manager finds for
					// its lineage id.
					AddDerivedColumn(context, astDerivedColumnListNode, inputColumn, context.DataflowIdManager.GetOutputColumn(inputColumn.LineageId), true);
				}
			}

			foreach (Biml.SsisEmitter.Model.Dataflow.OutputColumn column in component.outputs[0].outputColumns)
			{
				// Output columns supply both the expression and the column settings, and are never
				// marked as replacing.
				AddDerivedColumn(context, astDerivedColumnListNode, column, column, false);
			}

			return astDerivedColumnListNode;
		}

		/// <summary>
		/// Builds one entry and appends it to the list. expressionProvider supplies
		/// FriendlyExpression, outputColumn supplies everything else, and replaceExisting is stored
		/// as given. For example, an input column passes itself, its lineage-matched output column
		/// and true.
		/// </summary>
		private static void AddDerivedColumn(Context context, AstDerivedColumnListNode astDerivedColumnListNode, Biml.SsisEmitter.Model.Dataflow.PipelinePropertyProvider expressionProvider, Biml.SsisEmitter.Model.Dataflow.OutputColumn outputColumn, bool replaceExisting)
		{
			AstDerivedColumnNode astDerivedColumnNode = new AstDerivedColumnNode(astDerivedColumnListNode) {ForceDisableIncrementalChangeTracking = Utility.ForceDisableIncrementalChangeTracking};
			astDerivedColumnNode.Name = outputColumn.Name;

			Utility.ApplyDescription(context, outputColumn, astDerivedColumnNode);

			astDerivedColumnNode.CodePage = outputColumn.CodePage;
			astDerivedColumnNode.DataType = Utility.ConvertToDbType(outputColumn.SsisDataType);
			// A provider without FriendlyExpression gets the node's default expression.
			astDerivedColumnNode.Expression = Utility.GetSsisPropertyValue(expressionProvider, "FriendlyExpression", AstDerivedColumnNode.ExpressionDefaultValue);
			astDerivedColumnNode.Length = outputColumn.Length;
			astDerivedColumnNode.Name = outputColumn.Name;
			astDerivedColumnNode.Precision = outputColumn.Precision;
			astDerivedColumnNode.ReplaceExisting = replaceExisting;
			astDerivedColumnNode.Scale = outputColumn.Scale;

			astDerivedColumnListNode.Columns.Add(astDerivedColumnNode);
		}
	}
}
