/*
 * Turns an SSIS row sampling component into a row sampling node. Translate is registered for three
 * component class ids and hands off to TranslateRowSampling, which copies the shared component
 * settings, wires the input paths and both outputs, reads the sample size and seed, and maps each
 * column of the first output back to its source column through its lineage id.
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
    /// RowSamplingTranslator class.
    /// </summary>
    internal static class RowSamplingTranslator {
        
        /// <summary>
        /// Translate method.
        /// </summary>
        [ComponentTranslatorMapping("{284A868A-7C3D-498C-ABBF-028CEF6AB288}")] // Row Sampling 2008
        [ComponentTranslatorMapping("{A44C46A3-0A3F-454B-B3BD-0BC23D4BCE94}")] // Row Sampling 2005
        [ComponentTranslatorMapping("{19FBD9D1-7707-49F8-8EB2-BD7C6DA183C2}")] // Row Sampling
        public static AstTransformationNode Translate(DataflowComponentType component, IFrameworkItem parentItem, Context context) {
            return TranslateRowSampling(component, parentItem, context);
		}

        /// <summary>
        /// Row Sampling Transformation Translator method.
        /// </summary>
        /// <returns>AstRowSamplingNode</returns>
        private static AstRowSamplingNode TranslateRowSampling(DataflowComponentType component, IFrameworkItem parentItem, Context context) {
            var result = new AstRowSamplingNode(parentItem) { ForceDisableIncrementalChangeTracking = Utility.ForceDisableIncrementalChangeTracking };			
            ComponentTranslator.Translate(context, component, result);

			Utility.RegisterInputPaths(result, component, context);			
			// The first output is registered as the selected path and the second as the unselected
			// path, so the component is expected to carry at least two outputs in that order.
			context.DataflowIdManager.RegisterOutputPath(context, component.outputs[0], result.SelectedPath);
			context.DataflowIdManager.RegisterOutputPath(context, component.outputs[1], result.UnselectedPath);

            // The node's own defaults are passed as the fallback values for the sample size and
            // the seed.
            result.NumberOfRows = Utility.GetSsisPropertyValue(component, "SamplingValue", AstRowSamplingNode.NumberOfRowsDefaultValue);
            result.SamplingSeed = Utility.GetSsisPropertyValue(component, "SamplingSeed", AstRowSamplingNode.SamplingSeedDefaultValue);

            // Columns are taken only from the first output, the one registered as the selected
            // path; with no outputs, no columns are mapped and the unused-column step is skipped.
            var output = component.outputs.FirstOrDefault();
            if (output != null) {
                foreach (var column in output.outputColumns) {
                    // A column without an InputColumnLineageID property gets "-1" here, and that
                    // is the id handed to the column-name lookup.
                    var inputColumnId = Utility.GetSsisPropertyValue(column, "InputColumnLineageID", "-1");

                    AstDataflowColumnMappingNode rowSamplingColumn = new AstDataflowColumnMappingNode(result) { ForceDisableIncrementalChangeTracking = Utility.ForceDisableIncrementalChangeTracking };
				    // The source name comes from the data-flow id manager, which resolves the
				    // upstream column registered under that lineage id.
				    rowSamplingColumn.SourceColumn = context.DataflowIdManager.GetOutputColumnName(inputColumnId.ToString(CultureInfo.InvariantCulture));				
				    rowSamplingColumn.TargetColumn = column.Name;
				    rowSamplingColumn.SortKeyPosition = column.SortKeyPosition;
    				
				    result.Columns.Add(rowSamplingColumn);
                }

                // Runs once, after every output column has been added, so that the shared
                // destination step sees the complete column list.
                Biml.SsisImporter.Translator.Components.Destinations.DestinationUtility.ProcessUnusedColumns(result, result.Columns, component, context);
            }
    					
			return result;
		}
		
    }
    
    #endregion
}
