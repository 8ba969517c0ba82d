/*
 * Translates a script component source into a Biml script component source node and a separate
 * component script project. The project node is created under the import's root node, named from
 * the VSTAProjectName property, filled from the component and registered with the import results.
 * The instance that registration returns is then referenced from the source node and used to
 * process the script's connections and outputs.
 */
using System.Runtime.CompilerServices;
using Ixvatro.Biml.SsisEmitter.Model.Dataflow;
using Ixvatro.Biml.SsisImporter.IR;
using Ixvatro.Biml.SsisImporter.Translator.PlugIns;
using Ixvatro.Flow.FlowFramework.Model;
using Ixvatro.Languages.Biml;
using Ixvatro.Languages.Biml.Script;
using Ixvatro.Languages.Biml.Task;
using Ixvatro.Languages.Biml.Transformation;
using Ixvatro.Utility.Logging;

namespace Ixvatro.Biml.SsisImporter.Translator.Components.Sources
{
  internal static class ScriptSourceTranslator
  {
    [ComponentTranslatorMapping("")]
    public static AstTransformationNode Translate(
      Component component,
      IFrameworkItem parentItem,
      Context context)
    {
      return (AstTransformationNode) ScriptSourceTranslator.TranslateScriptSource(component, parentItem, context);
    }

    private static AstScriptComponentSourceNode TranslateScriptSource(
      Component component,
      IFrameworkItem parentItem,
      Context context)
    {
      AstScriptComponentSourceNode componentSourceNode = new AstScriptComponentSourceNode(parentItem);
      componentSourceNode.ForceDisableIncrementalChangeTracking = Utility.ForceDisableIncrementalChangeTracking;
      AstScriptComponentSourceNode ast = componentSourceNode;
      AstComponentScriptProjectNode scriptProjectNode = new AstComponentScriptProjectNode((IFrameworkItem) context.SsisImportOptions.AstRootNode);
      scriptProjectNode.ForceDisableIncrementalChangeTracking = Utility.ForceDisableIncrementalChangeTracking;
      AstComponentScriptProjectNode node = scriptProjectNode;
      node.ProjectCoreName = Utility.GetSsisPropertyValue<string>((PipelinePropertyProvider) component, "VSTAProjectName", AstScriptComponentTransformationNode.ProjectCoreNameDefaultValue);
      node.Name = node.ProjectCoreName;
      ScriptProjectUtility.TranslateScriptProject(context, component, (AstScriptProjectNode) node, (AstTransformationNode) ast);
      // From here on, node is whatever RegisterScriptProject returns, cast with as. The reference
      // and the connection and output processing below therefore use the registered instance, not
      // the one just built.
      node = context.SsisImportResults.RegisterScriptProject((AstScriptProjectNode) node) as AstComponentScriptProjectNode;
      ComponentTranslator.Translate(context, component, ast);
      ast.ScriptProject = (AstTaskResourceNode) new AstComponentScriptProjectReferenceResourceNode((IFrameworkItem) ast)
      {
        ForceDisableIncrementalChangeTracking = Utility.ForceDisableIncrementalChangeTracking,
        ScriptComponentProject = node
      };
      // The same VSTAProjectName value and default used for the project name are also stored on
      // the source node, so the two names agree.
      ast.ProjectCoreName = Utility.GetSsisPropertyValue<string>((PipelinePropertyProvider) component, "VSTAProjectName", AstScriptComponentTransformationNode.ProjectCoreNameDefaultValue);
      ScriptProjectUtility.ProcessScriptConnections(node, component, context);
      ScriptProjectUtility.ProcessScriptComponentOutputs(node, component, context, ast);
      return ast;
    }
  }
}
