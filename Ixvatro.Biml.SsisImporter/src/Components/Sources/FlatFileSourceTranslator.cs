/*
 * Turns a flat file source component into a Biml flat file source node. Shared component settings
 * are copied first and the output and error paths are registered. Two flat-file properties are
 * then read, falling back to node defaults, and the connection reference is resolved. Column
 * mappings are processed last, against the output that was registered.
 */
using Ixvatro.Biml.SsisEmitter.Model.Dataflow;
using Ixvatro.Biml.SsisImporter.IR;
using Ixvatro.Biml.SsisImporter.Translator.PlugIns;
using Ixvatro.Flow.FlowFramework.Model;
using Ixvatro.Languages.Biml;
using Ixvatro.Languages.Biml.Connection;
using Ixvatro.Languages.Biml.Transformation;
using Ixvatro.Utility.Logging;

namespace Ixvatro.Biml.SsisImporter.Translator.Components.Sources
{
  internal static class FlatFileSourceTranslator
  {
    [ComponentTranslatorMapping("{90C7770B-DE7C-435E-880E-E718C92C0573}")]
    [ComponentTranslatorMapping("{5ACD952A-F16A-41D8-A681-713640837664}")]
    [ComponentTranslatorMapping("{D23FD76B-F51D-420F-BBCB-19CBF6AC1AB4}")]
    public static AstTransformationNode Translate(
      Component component,
      IFrameworkItem parentItem,
      Context context)
    {
      return (AstTransformationNode) FlatFileSourceTranslator.TranslateFlatFileSource(component, parentItem, context);
    }

    private static AstFlatFileSourceNode TranslateFlatFileSource(
      Component component,
      IFrameworkItem parentItem,
      Context context)
    {
      AstFlatFileSourceNode flatFileSourceNode = new AstFlatFileSourceNode(parentItem);
      flatFileSourceNode.ForceDisableIncrementalChangeTracking = Utility.ForceDisableIncrementalChangeTracking;
      AstFlatFileSourceNode ast = flatFileSourceNode;
      ComponentTranslator.Translate(context, component, ast);
      // The Output returned here is the one passed to ProcessColumnMappings at the end, so
      // registration must happen before mapping.
      Output output = Utility.RegisterOutputPaths(component, context, ast.OutputPath, ast.ErrorPath);
      ast.RetainNulls = Utility.GetSsisPropertyValue<bool>((PipelinePropertyProvider) component, "RetainNulls", AstFlatFileSourceNode.RetainNullsDefaultValue);
      ast.FileNameColumnName = Utility.GetSsisPropertyValue<string>((PipelinePropertyProvider) component, "FileNameColumnName", AstFlatFileSourceNode.FileNameColumnNameDefaultValue);
      // Each connection is translated and assigned in turn, so when there are several connections
      // the last one is kept. A reference that is not a flat file connection node leaves
      // Connection null because of the as cast.
      foreach (Connection connection in component.connections)
        ast.Connection = context.ConnectionManagerTranslator.TranslateReference(context, connection, (AstNode) ast) as AstFlatFileConnectionNode;
      ComponentTranslator.ProcessColumnMappings(context, ast, output, ast.Columns);
      return ast;
    }
  }
}
