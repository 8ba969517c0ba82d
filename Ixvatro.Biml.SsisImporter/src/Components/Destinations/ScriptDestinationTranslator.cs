/*
 * Translates a script destination component into a Biml script destination node plus a separate
 * component script project. The project is created under the root node, filled from the component,
 * registered with the import results, and then referenced from the node. After the node's standard
 * properties are set, the project's connections and inputs are processed against the registered
 * project. The project name and ProjectCoreName both come from VSTAProjectName.
 */
using Ixvatro.Biml.SsisEmitter.Model.Dataflow;
using Ixvatro.Biml.SsisImporter.IR;
using Ixvatro.Biml.SsisImporter.Translator.PlugIns;
using Ixvatro.Languages.Biml;
using Ixvatro.Languages.Biml.Script;
using Ixvatro.Languages.Biml.Task;
using Ixvatro.Languages.Biml.Transformation;
using Ixvatro.Languages.Biml.Transformation.Destination;
using Ixvatro.Flow.FlowFramework.Model;

namespace Ixvatro.Biml.SsisImporter.Translator.Components.Destinations
{
    internal static class ScriptDestinationTranslator
    {
        /// <summary>
        /// Registers this translator under an empty mapping value.
        /// </summary>
        [ComponentTranslatorMapping("")]
        public static AstTransformationNode Translate(Component component, IFrameworkItem parentItem, Context context)
        {
            return TranslateScriptDestination(component, parentItem, context); ;
        }

        private static AstScriptComponentDestinationNode TranslateScriptDestination(Component component, IFrameworkItem parentItem, Context context)
        {
            var scriptDestinationNode = new AstScriptComponentDestinationNode(parentItem) { ForceDisableIncrementalChangeTracking = Utility.ForceDisableIncrementalChangeTracking };

            // ScriptProject
            AstComponentScriptProjectNode scriptProjectNode = new AstComponentScriptProjectNode(context.SsisImportOptions.AstRootNode)
            { 
                ForceDisableIncrementalChangeTracking = Utility.ForceDisableIncrementalChangeTracking,
                ProjectCoreName = Utility.GetSsisPropertyValue(component, "VSTAProjectName", AstScriptComponentTransformationNode.ProjectCoreNameDefaultValue)
            };
            // The project's Name equals its core name, so two components with the same
            // VSTAProjectName give projects with the same name.
            scriptProjectNode.Name = scriptProjectNode.ProjectCoreName;
            ScriptProjectUtility.TranslateScriptProject(context, component, scriptProjectNode, scriptDestinationNode);
            // The registered result replaces the local reference, and the project reference and
            // all later processing use it. The `as` cast yields null if registration returns a
            // different project type.
            scriptProjectNode = context.SsisImportResults.RegisterScriptProject(scriptProjectNode) as AstComponentScriptProjectNode;

            ComponentTranslator.Translate(context, component, scriptDestinationNode);
            scriptDestinationNode.ScriptProject = new AstComponentScriptProjectReferenceResourceNode(scriptDestinationNode) 
                { 
                    ScriptComponentProject = scriptProjectNode,
                    ForceDisableIncrementalChangeTracking = Utility.ForceDisableIncrementalChangeTracking
                };
            // This reads the same property with the same default as the project's core name, so
            // the node and its project match.
            scriptDestinationNode.ProjectCoreName = Utility.GetSsisPropertyValue(component, "VSTAProjectName", AstScriptComponentTransformationNode.ProjectCoreNameDefaultValue);

            ScriptProjectUtility.ProcessScriptConnections(scriptProjectNode, component, context);
            ScriptProjectUtility.ProcessScriptComponentInputs(scriptProjectNode, component, context, scriptDestinationNode);

            return scriptDestinationNode;
        }
    }
}
