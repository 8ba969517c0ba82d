/*
 * Builds a Biml raw file source node from a raw file source component. The shared settings are
 * copied and only the main output path is registered. The AccessMode property then decides where
 * the file comes from: either a file name, which is resolved to a file connection when one exists,
 * or a variable. The raw file format is rebuilt from the first output's external metadata columns
 * by the raw file destination translator, and column mappings are processed last.
 */
using System.Runtime.CompilerServices;
using Ixvatro.Biml.SsisEmitter.Model.Dataflow;
using Ixvatro.Biml.SsisImporter.IR;
using Ixvatro.Biml.SsisImporter.Translator.Components.Destinations;
using Ixvatro.Biml.SsisImporter.Translator.PlugIns;
using Ixvatro.Flow.FlowFramework.Model;
using Ixvatro.Languages.Biml;
using Ixvatro.Languages.Biml.Connection;
using Ixvatro.Languages.Biml.Task;
using Ixvatro.Languages.Biml.Transformation;
using Ixvatro.Utility.Logging;

namespace Ixvatro.Biml.SsisImporter.Translator.Components.Sources
{
  internal static class RawFileSourceTranslator
  {
    [ComponentTranslatorMapping("{E2568105-9550-4F71-A638-B7FE42E66930}")]
    [ComponentTranslatorMapping("{480C7D5A-CE63-405C-B338-3C7F26560EE3}")]
    [ComponentTranslatorMapping("{51DC0B24-7421-45C3-B4AB-9481A683D91D}")]
    public static AstTransformationNode Translate(
      Component component,
      IFrameworkItem parentItem,
      Context context)
    {
      return (AstTransformationNode) RawFileSourceTranslator.TranslateRawFileSource(component, parentItem, context);
    }

    private static AstRawFileSourceNode TranslateRawFileSource(
      Component component,
      IFrameworkItem parentItem,
      Context context)
    {
      AstRawFileSourceNode rawFileSourceNode = new AstRawFileSourceNode(parentItem);
      rawFileSourceNode.ForceDisableIncrementalChangeTracking = Utility.ForceDisableIncrementalChangeTracking;
      AstRawFileSourceNode ast = rawFileSourceNode;
      ComponentTranslator.Translate(context, component, ast);
      // Only the regular output path is passed, so this source registers no error path.
      Output output = Utility.RegisterOutputPaths(component, context, ast.OutputPath);
      // A missing AccessMode reads as 0, which is the file-name case. Values other than 0 and 1
      // match no case and leave Source as the node constructor set it.
      switch (Utility.GetSsisPropertyValue<int>((PipelinePropertyProvider) component, "AccessMode", 0))
      {
          case 0:
              string fileName = Utility.GetSsisPropertyValue<string>((PipelinePropertyProvider) component, "FileName", (string) null);
              AstFileConnectionNode fileConnection = Utility.LookupFileConnection(context, fileName, typeof (AstFileResourceNode), "FileConnection");
              // When no file connection matches the FileName value, the raw path is kept in an
              // external file resource. Otherwise the resource points at the connection that was
              // found.
              if (fileConnection == null)
              {
                  AstRawFileSourceNode externalTarget = ast;
                  AstExternalFileResourceNode externalFileResource = new AstExternalFileResourceNode((IFrameworkItem) ast);
                  externalFileResource.ForceDisableIncrementalChangeTracking = Utility.ForceDisableIncrementalChangeTracking;
                  externalFileResource.ExternalFilePath = fileName;
                  AstExternalFileResourceNode externalSource = externalFileResource;
                  externalTarget.Source = (AstTaskResourceNode) externalSource;
              }
              else
              {
                  AstRawFileSourceNode fileTarget = ast;
                  AstFileResourceNode fileResourceNode = new AstFileResourceNode((IFrameworkItem) ast);
                  fileResourceNode.ForceDisableIncrementalChangeTracking = Utility.ForceDisableIncrementalChangeTracking;
                  fileResourceNode.FileConnection = fileConnection;
                  AstFileResourceNode astFileResourceNode = fileResourceNode;
                  fileTarget.Source = (AstTaskResourceNode) astFileResourceNode;
              }
              break;
          case 1:
              string fileNameVariable = Utility.GetSsisPropertyValue<string>((PipelinePropertyProvider) component, "FileNameVariable", (string) null);
              // The variable named by FileNameVariable is looked up relative to this node and
              // wrapped in a variable resource.
              AstVariableBaseNode variableBaseNode = Utility.LookupVariable(context, (AstNode) ast, fileNameVariable);
              AstRawFileSourceNode variableTarget = ast;
              AstVariableResourceNode variableResource = new AstVariableResourceNode((IFrameworkItem) ast);
              variableResource.ForceDisableIncrementalChangeTracking = Utility.ForceDisableIncrementalChangeTracking;
              variableResource.Variable = variableBaseNode;
              AstVariableResourceNode variableSource = variableResource;
              variableTarget.Source = (AstTaskResourceNode) variableSource;
              break;
      }
      // outputs[0] must exist, because its external metadata columns define the format. The format
      // is named from the node's scoped name plus _Format, so a scoped name X gives X_Format.
      ast.RawFileFormat = RawFileDestinationTranslator.TranslateRawFileFormat(ast.SsisSafeScopedName + "_Format", ((InputOutputBase) component.outputs[0]).ExternalMetadataColumns, context);
      ComponentTranslator.ProcessColumnMappings(context, ast, output, ast.Columns);
      return ast;
    }
  }
}
