/*
 * Sends an SSIS script component to a translator chosen by its shape: a destination when it has no
 * outputs, a source when it has no inputs, and otherwise a script transformation. For a
 * transformation, the script project is built under the import's root node, translated and then
 * registered with the import results. The transformation then points at the project the
 * registration returns, through a reference node, before the script connections, inputs and
 * outputs are processed against that project.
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
    /// ScriptTransformationTranslator class.
    /// </summary>
    internal static class ScriptTransformationTranslator {
        
        /// <summary>
        /// Translate method.
        /// </summary>
        public static AstTransformationNode Translate(DataflowComponentType component, IFrameworkItem parentItem, Context context) {
            
            // Outputs are checked before inputs, so a component with neither inputs nor outputs is
            // translated as a destination.
            if (component.outputs.Count == 0)
                return Destinations.ScriptDestinationTranslator.Translate(component, parentItem, context);

            // Reached only when the component has outputs, so a component with outputs but no
            // inputs is a source.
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

            // The project is parented to the import's root node, not to the transformation, and is
            // named after the VSTA project name, falling back to the node's default.
            var scriptProject = new AstComponentScriptProjectNode(context.SsisImportOptions.AstRootNode) { 
                ForceDisableIncrementalChangeTracking = Utility.ForceDisableIncrementalChangeTracking,
				ProjectCoreName = Utility.GetSsisPropertyValue(component, "VSTAProjectName", AstScriptComponentTransformationNode.ProjectCoreNameDefaultValue) };
            scriptProject.Name = scriptProject.ProjectCoreName;

            ScriptProjectUtility.TranslateScriptProject(context, component, scriptProject, result);

            // From here on, the reference and the processing steps use the project returned by the
            // registration rather than the one just built.
            scriptProject = context.SsisImportResults.RegisterScriptProject(scriptProject) as AstComponentScriptProjectNode;
            
            ComponentTranslator.Translate(context, component, result);

			result.ScriptProject = new AstComponentScriptProjectReferenceResourceNode(result) { ForceDisableIncrementalChangeTracking = Utility.ForceDisableIncrementalChangeTracking, ScriptComponentProject = scriptProject };
            
            // The transformation keeps its own copy of the project name, read with the same
            // property and default as the project.
            result.ProjectCoreName = Utility.GetSsisPropertyValue(component, "VSTAProjectName", AstScriptComponentTransformationNode.ProjectCoreNameDefaultValue);
            
            // These steps run only after the project has been registered and referenced, and they
            // all work on the registered project.
            ScriptProjectUtility.ProcessScriptConnections(scriptProject, component, context);
            ScriptProjectUtility.ProcessScriptComponentInputs(scriptProject, component, context, result);
            ScriptProjectUtility.ProcessScriptComponentOutputs(scriptProject, component, context, result);

			return result;
		}
    }
	
    #endregion
}
