/*
 * Turns a data-mining query component into an AstDataMiningQueryNode carrying a connection, mining
 * model and structure identifiers, and the query text. Translate only delegates to
 * TranslateDataMiningQuery. That method applies shared component translation and registers the
 * input paths and the single output path. It then reads the component's connections and
 * component-level properties.
 */
using Ixvatro.Biml.SsisImporter.IR;
using Ixvatro.Biml.SsisImporter.Translator.PlugIns;

namespace Ixvatro.Biml.SsisImporter.Translator.Components.Transforms
{
	using System;

	using Flow.FlowFramework.Model;

	using Languages.Biml.Connection;
	using Languages.Biml.Task;
	using Languages.Biml.Transformation;

	static class DataMiningQueryTranslator
	{
		#region Component translators

		[ComponentTranslatorMapping("{4B0A1464-866E-49FD-A80C-A29BF3B5CDCF}")]
		[ComponentTranslatorMapping("{9C58B013-AF30-455F-B809-50F425AFBCAC}")]
		[ComponentTranslatorMapping("{CBDFF0CC-3758-4424-A431-3C2E103069AA}")]
		public static AstTransformationNode Translate(Biml.SsisEmitter.Model.Dataflow.Component component, IFrameworkItem parentItem, Context context)
		{			
			return TranslateDataMiningQuery(component, parentItem, context);
		}

		#endregion

		private static AstDataMiningQueryNode TranslateDataMiningQuery(Biml.SsisEmitter.Model.Dataflow.Component component, IFrameworkItem parentItem, Context context)
		{
			AstDataMiningQueryNode astDataMiningQueryNode = new AstDataMiningQueryNode(parentItem) {ForceDisableIncrementalChangeTracking = Utility.ForceDisableIncrementalChangeTracking};
			ComponentTranslator.Translate(context, component, astDataMiningQueryNode);

			Utility.RegisterInputPaths(astDataMiningQueryNode, component, context);
			Utility.RegisterOutputPaths(component, context, astDataMiningQueryNode.OutputPath);

			// Each connection is translated in turn and assigned to the same property, so with
			// several the last one is kept, and with none this method leaves Connection alone. The
			// as cast yields null when the translated reference isn't an
			// AstAnalysisServicesConnectionNode.
			foreach (Biml.SsisEmitter.Model.Dataflow.Connection ssisConnection in component.connections)
			{
				astDataMiningQueryNode.Connection =
					context.ConnectionManagerTranslator.TranslateReference(context, ssisConnection, astDataMiningQueryNode) as
						AstAnalysisServicesConnectionNode;
			}

			// Model and structure identifiers are read from the component itself, each falling
			// back to the node's default when absent.
			astDataMiningQueryNode.MiningModelId = Utility.GetSsisPropertyValue(component, "ModelName", AstDataMiningQueryNode.MiningModelIdDefaultValue);
			astDataMiningQueryNode.MiningStructureId = Utility.GetSsisPropertyValue(component, "ModelStructureName", AstDataMiningQueryNode.MiningStructureIdDefaultValue);
			// The query text defaults to String.Empty and becomes the body of a direct resource
			// node owned by the query node.
			var queryString = Utility.GetSsisPropertyValue(component, "QueryBuilderQueryString", String.Empty);
			astDataMiningQueryNode.Query = new AstDirectResourceNode(astDataMiningQueryNode) {ForceDisableIncrementalChangeTracking = Utility.ForceDisableIncrementalChangeTracking, Body = queryString};

			return astDataMiningQueryNode;
		}
	}
}
