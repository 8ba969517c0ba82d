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
    using Ixvatro.Biml.SsisEmitter.Model;
    using Ixvatro.Biml.SsisImporter;
    using Ixvatro.Biml.SsisImporter.IR;
    using Ixvatro.Biml.SsisImporter.Translator;
    using Ixvatro.Biml.SsisImporter.Translator.PlugIns;
    using DataflowComponentType = Ixvatro.Biml.SsisEmitter.Model.Dataflow.Component;
    using Component = Ixvatro.Biml.SsisEmitter.Model.Dataflow.Component;
    
    #region Generated Code
    
    /// <summary>
    /// LookupTranslator class.
    /// </summary>
    internal static class LookupTranslator {
        
        /// <summary>
        /// Translate method.
        /// </summary>
        [ComponentTranslatorMapping("{0FB4AABB-C027-4440-809A-1198049BF117}")] // Lookup
        [ComponentTranslatorMapping("{27648839-180F-45E6-838D-AFF53DF682D2}")] // Lookup 2005
        [ComponentTranslatorMapping("{671046B0-AA63-4C9F-90E4-C06E0B710CE3}")] // Lookup 2008
        public static AstTransformationNode Translate(DataflowComponentType component, IFrameworkItem parentItem, Context context) {
            // All three mapped component IDs share one translation.
            return TranslateLookup(component, parentItem, context);
		}

        /// <summary>
        /// Lookup Transformation Translator method.
        /// </summary>
        /// <returns>AstLookupNode</returns>
        private static AstLookupNode TranslateLookup(DataflowComponentType component, IFrameworkItem parentItem, Context context) {
            // Incremental change tracking follows the global importer setting for every node built
            // here.
            AstLookupNode result = new AstLookupNode(parentItem) { ForceDisableIncrementalChangeTracking = Utility.ForceDisableIncrementalChangeTracking };
            // Common component properties are applied before the lookup-specific paths and
            // settings.
            ComponentTranslator.Translate(context, component, result);
			// The match output is the one whose ErrorOrTruncationOperation is "Lookup". If no
			// output carries that marker, the first output is taken, so the result depends on
			// output order.
			var matchOutput = component.outputs.FirstOrDefault(output => output.ErrorOrTruncationOperation == "Lookup") ?? component.outputs[0];
			// First throws when no output is flagged as an error output, so a lookup component
			// must always have one.
			var errorOutput = component.outputs.First(output => output.IsErrorOut);
            // Any output that is neither the match output nor the error output is treated as the
            // no-match output. A component with only those two outputs leaves this null.
            var noMatchOutput = component.outputs.FirstOrDefault(output => output != matchOutput && output != errorOutput);
            
			// The match and error paths are always registered. The no-match path is registered
			// only when such an output exists.
			context.DataflowIdManager.RegisterOutputPath(context, matchOutput, result.MatchPath);
            context.DataflowIdManager.RegisterOutputPath(context, errorOutput, result.ErrorPath);

            if(noMatchOutput != null)
                context.DataflowIdManager.RegisterOutputPath(context, noMatchOutput, result.NoMatchPath);

            // Each cache setting falls back to the node's default when the property is absent.
            result.CacheMode = Utility.GetSsisPropertyValue(component, "CacheType", AstLookupNode.CacheModeDefaultValue);
            result.CacheSize32 = Utility.GetSsisPropertyValue(component, "MaxMemoryUsage", AstLookupNode.CacheSize32DefaultValue);
            result.CacheSize64 = Utility.GetSsisPropertyValue(component, "MaxMemoryUsage64", AstLookupNode.CacheSize64DefaultValue);
            result.TreatDuplicateKeysAsError = Utility.GetSsisPropertyValue(component, "TreatDuplicateKeysAsError", AstLookupNode.TreatDuplicateKeysAsErrorDefaultValue);

            var defaultCodePage = Utility.GetSsisPropertyValue(component, "DefaultCodePage", 0);

            // The code page is kept only when it is nonzero and differs from the machine's default
            // ANSI code page. For example, with a default of 1252, a stored 1252 is dropped and
            // 65001 is kept.
            if(defaultCodePage != 0 && defaultCodePage != System.Text.Encoding.Default.CodePage)
                result.DefaultCodePage = defaultCodePage;

            // A NoMatchBehavior property of 1 sends unmatched rows to the no-match output. Any
            // other value, including a missing property read as 0, takes the behavior from the
            // match output's row disposition instead.
            if (Utility.GetSsisPropertyValue(component, "NoMatchBehavior", 0) == 1)
                result.NoMatchBehavior = LookupNoMatchBehavior.RedirectRowsToNoMatchOutput;
            else {
                switch (matchOutput.ErrorRowDisposition) {
                    case SsisRowDisposition.RD_FailComponent:
                        result.NoMatchBehavior = LookupNoMatchBehavior.FailComponent;
                        break;
                    case SsisRowDisposition.RD_IgnoreFailure:
                        result.NoMatchBehavior = LookupNoMatchBehavior.IgnoreFailureAndIgnoreRows;
                        break;
                    case SsisRowDisposition.RD_RedirectRow:
                        result.NoMatchBehavior = LookupNoMatchBehavior.RedirectRowsToErrorOutput;
                        break;
                    // RD_NotUsed is treated like RD_FailComponent. A disposition outside these
                    // four cases leaves NoMatchBehavior at its current value.
                    case SsisRowDisposition.RD_NotUsed:
                        result.NoMatchBehavior = LookupNoMatchBehavior.FailComponent;
                        break;
                }
            }

            // A missing NoMatchCachePercentage keeps the node's default.
            result.NoMatchCachePercentage = Utility.GetSsisPropertyValue(component, "NoMatchCachePercentage", AstLookupNode.NoMatchCachePercentageDefaultValue);

            #region Connection

            // Get the manager reference for the connection
            // Note that there will only be one connection in the Lookup
            foreach(var connection in component.connections)
                result.Connection = context.ConnectionManagerTranslator.TranslateReference(context, connection, result);

			// A cache connection supplies its reference data directly, so no query, parameter list
			// or parameterized query is created for it.
			if(!(result.Connection is AstCacheConnectionNode))
			{
                #region ParameterizedQuery

                // Create ParameterizedQuery If Needed
                result.Query = new AstDirectResourceNode(result) { 
                    ForceDisableIncrementalChangeTracking = Utility.ForceDisableIncrementalChangeTracking, 
                    Body = Utility.GetSsisPropertyValue(component, "SqlCommand", AstDirectResourceNode.BodyDefaultValue) };

                // ParameterMap is a semicolon-separated list of lineage IDs, and empty entries are
                // removed. For example, "12;;15;" yields "12" and "15", giving two parameters in
                // that order.
                foreach(var param in Utility.GetSsisPropertyValue(component, "ParameterMap", string.Empty).Split(new string[] { ";" }, StringSplitOptions.RemoveEmptyEntries))
                {
                    if(!string.IsNullOrEmpty(param))
                    {
                        string parameter = context.DataflowIdManager.GetOutputColumnName(param);

                        // An ID that does not resolve to a column name is skipped silently. The
                        // parameter list can therefore end up shorter than the map.
                        if(parameter != null)
                        {
                            var paramColumnMapping = new AstDataflowColumnMappingNode(result) { ForceDisableIncrementalChangeTracking = Utility.ForceDisableIncrementalChangeTracking, SourceColumn = parameter };
                            result.Parameters.Add(paramColumnMapping);
                        }
                    }
                }
                
                // A null or empty SqlCommandParam leaves ParameterizedQuery unset.
                string sqlCommandParam = Utility.GetSsisPropertyValue(component, "SqlCommandParam", (string)null);
                
                if (!string.IsNullOrEmpty(sqlCommandParam)) {
                    result.ParameterizedQuery = new AstDirectResourceNode(result) { ForceDisableIncrementalChangeTracking = Utility.ForceDisableIncrementalChangeTracking, Body = sqlCommandParam };
                }

                #endregion
			}

			#endregion

			#region Inputs

			// transpose the input and pass it into our object tree
            result.InputPath = new AstDataflowInputPathNode(result) { ForceDisableIncrementalChangeTracking = Utility.ForceDisableIncrementalChangeTracking };
            // Only the first input is translated, and indexing it throws when the component has no
            // inputs.
            InputPathTranslator.TranslateDataflowInputPath(component.inputs[0], result.InputPath, context);

            // Passthrough mappings are added to Outputs before the match-output columns, so they
            // come first in that list.
            foreach(var inputColumn in component.inputs[0].inputColumns) {
				var joinToReferenceColumn = Utility.GetSsisPropertyValue(inputColumn, "JoinToReferenceColumn", (string)null);
			
				// This check and the passthrough check below are independent. A passthrough column
				// that also names a JoinToReferenceColumn produces both a join mapping and an
				// output mapping.
				if(inputColumn.UsageType == SsisUsageType.Join || joinToReferenceColumn != null) {
                    var columnMapping = new AstDataflowColumnMappingNode(result) { ForceDisableIncrementalChangeTracking = Utility.ForceDisableIncrementalChangeTracking };

					Utility.ApplyDescription(context, inputColumn, columnMapping);					
					columnMapping.SourceColumn = context.DataflowIdManager.GetOutputColumnName(inputColumn.LineageId);
					// For a Join column with no JoinToReferenceColumn property, the target stays
					// null.
					columnMapping.TargetColumn = joinToReferenceColumn;
                    
                    result.Inputs.Add(columnMapping);
				}

				if(inputColumn.UsageType == SsisUsageType.Passthrough) {
                    var columnMapping = new AstLookupOutputColumnMappingNode(result) { ForceDisableIncrementalChangeTracking = Utility.ForceDisableIncrementalChangeTracking };

					Utility.ApplyDescription(context, inputColumn, columnMapping);

					// ReplaceColumn is the upstream column name taken from the lineage ID. The
					// value copied from the reference column overwrites that column.
					columnMapping.ReplaceColumn = context.DataflowIdManager.GetOutputColumnName(inputColumn.LineageId);
					columnMapping.SourceColumn = Utility.GetSsisPropertyValue(inputColumn, "CopyFromReferenceColumn", AstDataflowColumnMappingNode.SourceColumnDefaultValue);
					// When the input column has no name, the replaced column's name is used as the
					// target.
					columnMapping.TargetColumn = inputColumn.Name ?? columnMapping.ReplaceColumn;
					
                    result.Outputs.Add(columnMapping);
				}
			}

			#endregion

			#region Outputs

			// Go through the output columns and build the references.
			foreach(var column in matchOutput.outputColumns) {
                var columnMapping = new AstLookupOutputColumnMappingNode(result) { ForceDisableIncrementalChangeTracking = Utility.ForceDisableIncrementalChangeTracking };
				
                Utility.ApplyDescription(context, column, columnMapping);
				// The sort key position is carried over so downstream sorted-ness is preserved.
				columnMapping.SortKeyPosition = column.SortKeyPosition;				
                columnMapping.SourceColumn = Utility.GetSsisPropertyValue(column, "CopyFromReferenceColumn", AstDataflowColumnMappingNode.SourceColumnDefaultValue);
                columnMapping.TargetColumn = column.Name;

                result.Outputs.Add(columnMapping);
			}

			#endregion			
			
			return result;
		}
		
    }
    
    #endregion
}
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

            AstMulticastNode result = new AstMulticastNode(parentItem) { ForceDisableIncrementalChangeTracking = Utility.ForceDisableIncrementalChangeTracking };
			ComponentTranslator.Translate(context, component, result);

			Utility.RegisterInputPaths(result, component, context);

			foreach(var output in component.outputs) {
				// Dangling outputs get no path node and no registered output path, so nothing
				// downstream can resolve to them.
				if(!output.Dangling) {
                    var outputPath = new AstDataflowOutputPathNode(result) { ForceDisableIncrementalChangeTracking = Utility.ForceDisableIncrementalChangeTracking };

					OutputPathTranslator.TranslateDataflowOutputPath(output, outputPath, context, true);

					// Path nodes are added in the component's output order.
					result.OutputPaths.Add(outputPath);
					context.DataflowIdManager.RegisterOutputPath(context, output, outputPath);
				}
			}

			return result;
		}
		
    }
    
    #endregion
}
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
            AstRowCountNode result = new AstRowCountNode(parentItem) { ForceDisableIncrementalChangeTracking = Utility.ForceDisableIncrementalChangeTracking };
			ComponentTranslator.Translate(context, component, result);

			Utility.RegisterInputPaths(result, component, context);
			// The row count's single output path is registered through the shared helper.
			Utility.RegisterOutputPaths(component, context, result.OutputPath);

            var variableName = Utility.GetSsisPropertyValue(component, "VariableName", (string)null);
            // When VariableName is absent, a null name is passed to the variable lookup.
            result.Variable = Utility.LookupVariable(context, result, variableName);

            return result;
		}
		
    }
    
    #endregion
}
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
            // All three mapped component IDs share one translation.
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
			// The first output is taken as the selected path and the second as the unselected
			// path. A component with fewer than two outputs throws here.
			context.DataflowIdManager.RegisterOutputPath(context, component.outputs[0], result.SelectedPath);
			context.DataflowIdManager.RegisterOutputPath(context, component.outputs[1], result.UnselectedPath);

            // A missing SamplingValue or SamplingSeed keeps the node's default.
            result.NumberOfRows = Utility.GetSsisPropertyValue(component, "SamplingValue", AstRowSamplingNode.NumberOfRowsDefaultValue);
            result.SamplingSeed = Utility.GetSsisPropertyValue(component, "SamplingSeed", AstRowSamplingNode.SamplingSeedDefaultValue);

            // Only the first output's columns are mapped, which is the same output registered
            // above as the selected path.
            var output = component.outputs.FirstOrDefault();
            if (output != null) {
                foreach (var column in output.outputColumns) {
                    // A column without InputColumnLineageID falls back to "-1" before the name
                    // lookup.
                    var inputColumnId = Utility.GetSsisPropertyValue(column, "InputColumnLineageID", "-1");

                    AstDataflowColumnMappingNode rowSamplingColumn = new AstDataflowColumnMappingNode(result) { ForceDisableIncrementalChangeTracking = Utility.ForceDisableIncrementalChangeTracking };
				    rowSamplingColumn.SourceColumn = context.DataflowIdManager.GetOutputColumnName(inputColumnId.ToString(CultureInfo.InvariantCulture));				
				    rowSamplingColumn.TargetColumn = column.Name;
				    rowSamplingColumn.SortKeyPosition = column.SortKeyPosition;
    				
				    result.Columns.Add(rowSamplingColumn);
                }

                // Runs only when an output exists, after all columns have been added, so it sees
                // the complete mapping list.
                Biml.SsisImporter.Translator.Components.Destinations.DestinationUtility.ProcessUnusedColumns(result, result.Columns, component, context);
            }
    					
			return result;
		}
		
    }
    
    #endregion
}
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
    /// ScriptTransformationTranslator class.
    /// </summary>
    internal static class ScriptTransformationTranslator {
        
        /// <summary>
        /// Translate method.
        /// </summary>
        public static AstTransformationNode Translate(DataflowComponentType component, IFrameworkItem parentItem, Context context) {
            
            // Outputs are checked before inputs. A script component with neither inputs nor
            // outputs is translated as a destination.
            if (component.outputs.Count == 0)
                return Destinations.ScriptDestinationTranslator.Translate(component, parentItem, context);

            // A component with outputs but no inputs is a source. Only one with both becomes a
            // transformation.
            if (component.inputs.Count == 0)
                return Sources.ScriptSourceTranslator.Translate(component, parentItem, context);

            return TranslateScriptComponentTransformation(component, parentItem, context);
		}

        /// <summary>
        /// Script Component Transformation Translator method.
        /// </summary>
        /// <returns>AstScriptComponentTransformationNode</returns>
        private static AstScriptComponentTransformationNode TranslateScriptComponentTransformation(DataflowComponentType component, IFrameworkItem parentItem, Context context) {
            var result = new AstScriptComponentTransformationNode(parentItem) { ForceDisableIncrementalChangeTracking = Utility.ForceDisableIncrementalChangeTracking };

            // The script project is parented to the root node rather than to this component.
            var scriptProject = new AstComponentScriptProjectNode(context.SsisImportOptions.AstRootNode) { 
                ForceDisableIncrementalChangeTracking = Utility.ForceDisableIncrementalChangeTracking,
				ProjectCoreName = Utility.GetSsisPropertyValue(component, "VSTAProjectName", AstScriptComponentTransformationNode.ProjectCoreNameDefaultValue) };
            // The project name is set equal to its core name before the project is translated and
            // registered.
            scriptProject.Name = scriptProject.ProjectCoreName;

            ScriptProjectUtility.TranslateScriptProject(context, component, scriptProject, result);

            // Registration may return a different instance than the one passed in. The variable is
            // reassigned so that the reference below and the later processing calls use the
            // registered project.
            scriptProject = context.SsisImportResults.RegisterScriptProject(scriptProject) as AstComponentScriptProjectNode;
            
            // This runs after the script project is translated and registered, and before the
            // project reference is attached.
            ComponentTranslator.Translate(context, component, result);

			result.ScriptProject = new AstComponentScriptProjectReferenceResourceNode(result) { ForceDisableIncrementalChangeTracking = Utility.ForceDisableIncrementalChangeTracking, ScriptComponentProject = scriptProject };
            
            // Read again with the same default as the project's core name, so node and project
            // agree.
            result.ProjectCoreName = Utility.GetSsisPropertyValue(component, "VSTAProjectName", AstScriptComponentTransformationNode.ProjectCoreNameDefaultValue);
            
            // Connections, inputs and outputs are processed against the registered project, not
            // the locally built one.
            ScriptProjectUtility.ProcessScriptConnections(scriptProject, component, context);
            ScriptProjectUtility.ProcessScriptComponentInputs(scriptProject, component, context, result);
            ScriptProjectUtility.ProcessScriptComponentOutputs(scriptProject, component, context, result);

			return result;
		}
    }
	
    #endregion
}
