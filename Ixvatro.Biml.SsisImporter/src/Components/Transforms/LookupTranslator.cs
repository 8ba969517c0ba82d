/*
 * Converts a lookup component from an imported data flow into an AstLookupNode. The public entry
 * point is registered for three component identifiers and hands off to one private routine. That
 * routine lets the shared component translator fill common settings first, then binds the match,
 * error and optional no-match outputs to the node's paths. It copies the cache, code page and
 * no-match settings, attaches the connection and, unless that is a cache connection, the query and
 * its parameters. Input columns become join mappings or replacement outputs, match-output columns
 * become added outputs, and every column name is resolved through the context's dataflow id
 * manager.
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
            // All three mapped component identifiers share one translation, so the lookup variants
            // are handled identically.
            return TranslateLookup(component, parentItem, context);
		}

        /// <summary>
        /// Lookup Transformation Translator method.
        /// </summary>
        /// <returns>AstLookupNode</returns>
        private static AstLookupNode TranslateLookup(DataflowComponentType component, IFrameworkItem parentItem, Context context) {
            // The node is created with the parent item so each child node built below can be
            // parented to it.
            AstLookupNode result = new AstLookupNode(parentItem) { ForceDisableIncrementalChangeTracking = Utility.ForceDisableIncrementalChangeTracking };
            // Common component settings are applied before the lookup-specific ones, so the
            // assignments below take precedence over anything it sets on the same properties.
            ComponentTranslator.Translate(context, component, result);
			// The output tagged with the "Lookup" operation is the match output; with no such tag,
			// the first output is used. For example, with outputs [A, B, Error] and no tag, A is
			// the match output and B the no-match output.
			var matchOutput = component.outputs.FirstOrDefault(output => output.ErrorOrTruncationOperation == "Lookup") ?? component.outputs[0];
			// First throws if the component has no error output, so the translation requires one.
			var errorOutput = component.outputs.First(output => output.IsErrorOut);
            // Any third output is the no-match output; it is null when the component has only the
            // match and error outputs.
            var noMatchOutput = component.outputs.FirstOrDefault(output => output != matchOutput && output != errorOutput);
            
			// Each source output is bound to the node path it corresponds to, through the id
			// manager.
			context.DataflowIdManager.RegisterOutputPath(context, matchOutput, result.MatchPath);
            context.DataflowIdManager.RegisterOutputPath(context, errorOutput, result.ErrorPath);

            // The no-match path is registered only when that output exists.
            if(noMatchOutput != null)
                context.DataflowIdManager.RegisterOutputPath(context, noMatchOutput, result.NoMatchPath);

            // Each cache setting passes the node's own default value as the fallback.
            result.CacheMode = Utility.GetSsisPropertyValue(component, "CacheType", AstLookupNode.CacheModeDefaultValue);
            result.CacheSize32 = Utility.GetSsisPropertyValue(component, "MaxMemoryUsage", AstLookupNode.CacheSize32DefaultValue);
            result.CacheSize64 = Utility.GetSsisPropertyValue(component, "MaxMemoryUsage64", AstLookupNode.CacheSize64DefaultValue);
            result.TreatDuplicateKeysAsError = Utility.GetSsisPropertyValue(component, "TreatDuplicateKeysAsError", AstLookupNode.TreatDuplicateKeysAsErrorDefaultValue);

            // A value of 0 is used here to mean that no code page was read.
            var defaultCodePage = Utility.GetSsisPropertyValue(component, "DefaultCodePage", 0);

            // The code page is stored only when it is nonzero and differs from the default
            // encoding of the running process. For example, 1252 on a machine whose default is
            // already 1252 is left unset.
            if(defaultCodePage != 0 && defaultCodePage != System.Text.Encoding.Default.CodePage)
                result.DefaultCodePage = defaultCodePage;

            // A NoMatchBehavior of 1 sends unmatched rows to the no-match output; any other value
            // derives the behavior from the match output's error row disposition.
            if (Utility.GetSsisPropertyValue(component, "NoMatchBehavior", 0) == 1)
                result.NoMatchBehavior = LookupNoMatchBehavior.RedirectRowsToNoMatchOutput;
            else {
                // A disposition not listed below leaves NoMatchBehavior unchanged.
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
                    // An unused disposition is treated the same as failing the component.
                    case SsisRowDisposition.RD_NotUsed:
                        result.NoMatchBehavior = LookupNoMatchBehavior.FailComponent;
                        break;
                }
            }

            result.NoMatchCachePercentage = Utility.GetSsisPropertyValue(component, "NoMatchCachePercentage", AstLookupNode.NoMatchCachePercentageDefaultValue);

            #region Connection

            // Get the manager reference for the connection
            // Note that there will only be one connection in the Lookup
            foreach(var connection in component.connections)
                result.Connection = context.ConnectionManagerTranslator.TranslateReference(context, connection, result);

			// A cache connection needs no query, so the SQL command and parameters are read only
			// for other connection types.
			if(!(result.Connection is AstCacheConnectionNode))
			{
                #region ParameterizedQuery

                // Create ParameterizedQuery If Needed
                result.Query = new AstDirectResourceNode(result) { 
                    ForceDisableIncrementalChangeTracking = Utility.ForceDisableIncrementalChangeTracking, 
                    Body = Utility.GetSsisPropertyValue(component, "SqlCommand", AstDirectResourceNode.BodyDefaultValue) };

                // ParameterMap is a semicolon-separated list with empty entries removed. For
                // example, "a;b;" yields two entries, and each entry becomes one parameter in list
                // order.
                foreach(var param in Utility.GetSsisPropertyValue(component, "ParameterMap", string.Empty).Split(new string[] { ";" }, StringSplitOptions.RemoveEmptyEntries))
                {
                    if(!string.IsNullOrEmpty(param))
                    {
                        // Each entry goes through the same id manager lookup that input column
                        // lineage ids use below. An entry that resolves to null adds no parameter.
                        string parameter = context.DataflowIdManager.GetOutputColumnName(param);

                        if(parameter != null)
                        {
                            var paramColumnMapping = new AstDataflowColumnMappingNode(result) { ForceDisableIncrementalChangeTracking = Utility.ForceDisableIncrementalChangeTracking, SourceColumn = parameter };
                            result.Parameters.Add(paramColumnMapping);
                        }
                    }
                }
                
                string sqlCommandParam = Utility.GetSsisPropertyValue(component, "SqlCommandParam", (string)null);
                
                // The parameterized query is created only when a non-empty command is present;
                // otherwise the property is left as it was.
                if (!string.IsNullOrEmpty(sqlCommandParam)) {
                    result.ParameterizedQuery = new AstDirectResourceNode(result) { ForceDisableIncrementalChangeTracking = Utility.ForceDisableIncrementalChangeTracking, Body = sqlCommandParam };
                }

                #endregion
			}

			#endregion

			#region Inputs

			// transpose the input and pass it into our object tree
            result.InputPath = new AstDataflowInputPathNode(result) { ForceDisableIncrementalChangeTracking = Utility.ForceDisableIncrementalChangeTracking };
            // Only the first input is translated, and indexing it throws if the component has no
            // inputs.
            InputPathTranslator.TranslateDataflowInputPath(component.inputs[0], result.InputPath, context);

            foreach(var inputColumn in component.inputs[0].inputColumns) {
				var joinToReferenceColumn = Utility.GetSsisPropertyValue(inputColumn, "JoinToReferenceColumn", (string)null);
			
				// A column counts as a join key either by its usage type or by having a reference
				// column, so a join column with no JoinToReferenceColumn gets a null target.
				if(inputColumn.UsageType == SsisUsageType.Join || joinToReferenceColumn != null) {
                    var columnMapping = new AstDataflowColumnMappingNode(result) { ForceDisableIncrementalChangeTracking = Utility.ForceDisableIncrementalChangeTracking };

					Utility.ApplyDescription(context, inputColumn, columnMapping);					
					columnMapping.SourceColumn = context.DataflowIdManager.GetOutputColumnName(inputColumn.LineageId);
					columnMapping.TargetColumn = joinToReferenceColumn;
                    
                    result.Inputs.Add(columnMapping);
				}

				// This test is separate from the join test, so one column can produce both a join
				// mapping and an output mapping.
				if(inputColumn.UsageType == SsisUsageType.Passthrough) {
                    var columnMapping = new AstLookupOutputColumnMappingNode(result) { ForceDisableIncrementalChangeTracking = Utility.ForceDisableIncrementalChangeTracking };

					Utility.ApplyDescription(context, inputColumn, columnMapping);

					// ReplaceColumn is the upstream column being overwritten, and its value comes
					// from the reference column named by CopyFromReferenceColumn.
					columnMapping.ReplaceColumn = context.DataflowIdManager.GetOutputColumnName(inputColumn.LineageId);
					columnMapping.SourceColumn = Utility.GetSsisPropertyValue(inputColumn, "CopyFromReferenceColumn", AstDataflowColumnMappingNode.SourceColumnDefaultValue);
					// When the input column has no name, the output keeps the name of the column
					// it replaces.
					columnMapping.TargetColumn = inputColumn.Name ?? columnMapping.ReplaceColumn;
					
                    result.Outputs.Add(columnMapping);
				}
			}

			#endregion

			#region Outputs

			// Go through the output columns and build the references.
			foreach(var column in matchOutput.outputColumns) {
                // Each match-output column becomes a new output that copies a reference column
                // into the data flow.
                var columnMapping = new AstLookupOutputColumnMappingNode(result) { ForceDisableIncrementalChangeTracking = Utility.ForceDisableIncrementalChangeTracking };
				
                Utility.ApplyDescription(context, column, columnMapping);
				// The sort key position is copied so that sort order information carries over to
				// the added output.
				columnMapping.SortKeyPosition = column.SortKeyPosition;				
                columnMapping.SourceColumn = Utility.GetSsisPropertyValue(column, "CopyFromReferenceColumn", AstDataflowColumnMappingNode.SourceColumnDefaultValue);
                columnMapping.TargetColumn = column.Name;

                result.Outputs.Add(columnMapping);
			}

			#endregion			
			
			// The node returned has all paths, settings, parameters and column mappings attached.
			return result;
		}
		
    }
    
    #endregion
}
