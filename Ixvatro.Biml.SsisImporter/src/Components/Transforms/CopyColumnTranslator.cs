/*
 * Turns a copy-column component into an AstCopyColumnNode with one mapping per output column, each
 * naming the copied source column and the new column's name. Translate, marked with three
 * component identifiers, only delegates to TranslateCopyColumn. That method applies shared
 * component translation, registers the paths and then fills the mappings.
 */
using Ixvatro.Biml.SsisImporter.IR;
using Ixvatro.Biml.SsisImporter.Translator.PlugIns;

namespace Ixvatro.Biml.SsisImporter.Translator.Components.Transforms
{
	using Flow.FlowFramework.Model;

	using Languages.Biml.Transformation;

	static class CopyColumnTranslator
	{
		#region Component translators

		[ComponentTranslatorMapping("{9A9C066E-59CB-4332-B899-8783F6049B08}")]
		[ComponentTranslatorMapping("{98F16A65-E02F-4B0F-87D4-C217EA074619}")]
		[ComponentTranslatorMapping("{D231ABC4-4754-481B-8F7A-CD4BD8D09832}")]
		public static AstTransformationNode Translate(Biml.SsisEmitter.Model.Dataflow.Component component, IFrameworkItem parentItem, Context context)
		{			
			return TranslateCopyColumn(component, parentItem, context);
		}
		#endregion

		private static AstCopyColumnNode TranslateCopyColumn(Biml.SsisEmitter.Model.Dataflow.Component component, IFrameworkItem parentItem, Context context)
		{
			AstCopyColumnNode astCopyColumnNode = new AstCopyColumnNode(parentItem) {ForceDisableIncrementalChangeTracking = Utility.ForceDisableIncrementalChangeTracking};
			ComponentTranslator.Translate(context, component, astCopyColumnNode);

			Utility.RegisterInputPaths(astCopyColumnNode, component, context);
			// Only the regular output path is passed here; no error path is registered for this
			// node.
			Utility.RegisterOutputPaths(component, context, astCopyColumnNode.OutputPath);

			// Only the first output is read, so the component needs at least one; its column order
			// becomes the mapping order.
			foreach (Biml.SsisEmitter.Model.Dataflow.OutputColumn column in component.outputs[0].outputColumns)
			{
				AstDataflowColumnMappingNode dataflowColumnMappingNode = new AstDataflowColumnMappingNode(astCopyColumnNode) {ForceDisableIncrementalChangeTracking = Utility.ForceDisableIncrementalChangeTracking};
				dataflowColumnMappingNode.SortKeyPosition = column.SortKeyPosition;
				// copyColumnId on the output column identifies the column being copied; when the
				// property is absent, "-1" is handed to the id manager instead.
				dataflowColumnMappingNode.SourceColumn = context.DataflowIdManager.GetOutputColumnName(Utility.GetSsisPropertyValue(column, "copyColumnId", "-1"));
				dataflowColumnMappingNode.TargetColumn = column.Name;

				Utility.ApplyDescription(context, column, dataflowColumnMappingNode);

				astCopyColumnNode.Columns.Add(dataflowColumnMappingNode);
			}

			return astCopyColumnNode;
		}
	}
}
