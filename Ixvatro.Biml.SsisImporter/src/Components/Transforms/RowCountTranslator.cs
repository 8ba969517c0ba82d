/*
 * Turns an SSIS row count data-flow component into a row count node. The public Translate entry
 * point delegates to TranslateRowCount. That method builds the node under parentItem and copies
 * the common component settings onto it. It then registers the component's input and output paths
 * with the context and binds the variable named by the component's VariableName property.
 */
namespace Ixvatro.Biml.SsisImporter.Translator.Components.Transforms {

    using System;
    using System.Linq;
    using System.ComponentModel;
    using System.Globalization;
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
    /// RowCountTranslator class.
    /// </summary>
    internal static class RowCountTranslator {
        
        /// <summary>
        /// Translate method.
        /// </summary>
        [ComponentTranslatorMapping("{E2697D8C-70DA-42B2-8208-A19CE3A9FE41}")] // RowCount 2008
        [ComponentTranslatorMapping("{150E6007-7C6A-4CC3-8FF3-FC73783A972E}")] // RowCount 2005
        [ComponentTranslatorMapping("{DE50D3C7-41AF-4804-9247-CF1DEB147971}")] // RowCount
        public static AstTransformationNode Translate(DataflowComponentType component, IFrameworkItem parentItem, Context context) {
            // All three mapped component IDs share one translation.
            return TranslateRowCount(component, parentItem, context);
		}

        /// <summary>
        /// Row Count Transformation Translator method.
        /// </summary>
        /// <returns>AstRowCountNode</returns>
        private static AstRowCountNode TranslateRowCount(DataflowComponentType component, IFrameworkItem parentItem, Context context) {
            // The node takes the shared change-tracking setting, as the nodes built by the other
            // translators here do.
            AstRowCountNode result = new AstRowCountNode(parentItem) { ForceDisableIncrementalChangeTracking = Utility.ForceDisableIncrementalChangeTracking };
			// Common component settings go onto the node first, before its paths and variable are
			// set.
			ComponentTranslator.Translate(context, component, result);

			// Input paths are registered against the whole node, while the output registration
			// below is given only the node's OutputPath.
			Utility.RegisterInputPaths(result, component, context);
			// The row count's single output path is registered through the shared helper.
			Utility.RegisterOutputPaths(component, context, result.OutputPath);

            // The property holds a variable's name as a string, and LookupVariable resolves that
            // name into the node's Variable reference.
            var variableName = Utility.GetSsisPropertyValue(component, "VariableName", (string)null);
            // When VariableName is absent, a null name is passed to the variable lookup.
            result.Variable = Utility.LookupVariable(context, result, variableName);

            // The node is returned as AstRowCountNode, and Translate hands it on as its
            // AstTransformationNode base.
            return result;
		}
		
    }
    
    #endregion
}
