/*
 * Turns an imported Multicast data flow component into an AstMulticastNode. The node is created
 * under the parent item, goes through the shared component translation, and has its input paths
 * registered. It then gets one output path node for each output that is not dangling. Each path
 * node is registered in the context's DataflowIdManager against the component output it came from,
 * which links the importer's output to its Biml path.
 */
namespace Ixvatro.Biml.SsisImporter.Translator.Components.Transforms {

    using System;
    using System.Linq;
    using System.ComponentModel;
    using Ixvatro.Flow.FlowFramework.AST.Enums;
    using Ixvatro.Flow.FlowFramework.AST.Interfaces;
    using Ixvatro.Flow.FlowFramework.Model;
    using Ixvatro.Flow.FlowFramework.Transformations.Interfaces;
    using Ixvatro.Languages.Biml.Extensions;
    using Ixvatro.Languages.Biml.Task;
    using Ixvatro.Languages.Biml.Connection;
    using Ixvatro.Languages.Biml.FileFormat;
    using Ixvatro.Languages.Biml.Table;
    using Ixvatro.Languages.Biml.Transformation;
    using Ixvatro.Languages.Biml.Script;
    using Ixvatro.Languages.Biml;
    using Ixvatro.Biml.SsisImporter;
    using Ixvatro.Biml.SsisImporter.IR;
    using Ixvatro.Biml.SsisImporter.Translator;
    using Ixvatro.Biml.SsisImporter.Translator.PlugIns;
    using DataflowComponentType = Ixvatro.Biml.SsisEmitter.Model.Dataflow.Component;
    using Component = Ixvatro.Biml.SsisEmitter.Model.Dataflow.Component;
    
    #region Generated Code
    
    /// <summary>
    /// MulticastTranslator class.
    /// </summary>
    internal static class MulticastTranslator {
        
        /// <summary>
        /// Translate method.
        /// </summary>
        [ComponentTranslatorMapping("{EC139FBC-694E-490B-8EA7-35690FB0F445}")] // Multicast
        [ComponentTranslatorMapping("{1ACA4459-ACE0-496F-814A-8611F9C27E23}")] // Multicast 2005
        [ComponentTranslatorMapping("{F1CEE4CE-066D-4FBE-9DC4-4C697A617264}")] // Multicast 2008
        public static AstTransformationNode Translate(DataflowComponentType component, IFrameworkItem parentItem, Context context) {
            // All three mapped component IDs share one translation.
            return TranslateMulticast(component, parentItem, context);
		}

        /// <summary>
        /// Multicast Transformation Translator method.
        /// </summary>
        /// <returns>AstMulticastNode</returns>
        private static AstMulticastNode TranslateMulticast(DataflowComponentType component, IFrameworkItem parentItem, Context context) {

            // The change-tracking flag is copied from Utility here and again for each output path
            // node, so the node and its paths carry the same setting.
            AstMulticastNode result = new AstMulticastNode(parentItem) { ForceDisableIncrementalChangeTracking = Utility.ForceDisableIncrementalChangeTracking };
			ComponentTranslator.Translate(context, component, result);

			// This runs once per component, outside the output loop, so inputs are registered even
			// when every output is dangling.
			Utility.RegisterInputPaths(result, component, context);

			foreach(var output in component.outputs) {
				// Dangling outputs get no path node and no registered output path, so nothing
				// downstream can resolve to them.
				if(!output.Dangling) {
                    var outputPath = new AstDataflowOutputPathNode(result) { ForceDisableIncrementalChangeTracking = Utility.ForceDisableIncrementalChangeTracking };

					OutputPathTranslator.TranslateDataflowOutputPath(output, outputPath, context, true);

					// Path nodes are added in the component's output order.
					result.OutputPaths.Add(outputPath);
					// Registration happens only after the path node is translated and attached, so
					// the output is paired with the finished node.
					context.DataflowIdManager.RegisterOutputPath(context, output, outputPath);
				}
			}

			// A component whose outputs are all dangling yields a node with an empty OutputPaths
			// list.
			return result;
		}
		
    }
    
    #endregion
}
