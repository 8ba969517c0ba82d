/*
 * Converts an XML source component into a Biml XML source node. The AccessMode property chooses
 * how the XML data is supplied: as a file name, as a variable holding a file name, or as a
 * variable holding the XML itself. The schema definition is always taken from a file name. After
 * both resources are set, the schema definitions are loaded, and each non-dangling output is tied
 * to a dataflow output path node, matched first by name and then by position.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using Ixvatro.Biml.SsisEmitter.Model.Dataflow;
using Ixvatro.Biml.SsisImporter.IR;
using Ixvatro.Biml.SsisImporter.Translator.PlugIns;
using Ixvatro.Flow.FlowFramework.Model;
using Ixvatro.Languages.Biml;
using Ixvatro.Languages.Biml.Transformation;
using Ixvatro.Languages.Biml.Connection;
using Ixvatro.Languages.Biml.Task;
using Ixvatro.Utility.Logging;
using System.Runtime.CompilerServices;

namespace Ixvatro.Biml.SsisImporter.Translator.Components.Sources
{
  internal static class XmlSourceTranslator
  {
    public static AstTransformationNode Translate(
      Component component,
      IFrameworkItem parentItem,
      Context context)
    {
      return (AstTransformationNode) XmlSourceTranslator.TranslateXmlSource(component, parentItem, context);
    }

    public static AstXmlSourceNode TranslateXmlSource(
      Component component,
      IFrameworkItem parentItem,
      Context context)
    {
      AstXmlSourceNode xmlSourceNode = new AstXmlSourceNode(parentItem);
      xmlSourceNode.ForceDisableIncrementalChangeTracking = Utility.ForceDisableIncrementalChangeTracking;
      AstXmlSourceNode ast = xmlSourceNode;
      ComponentTranslator.Translate(context, component, ast);
      // A missing AccessMode reads as 0, so by default the data is treated as a file name.
      int accessMode = Utility.GetSsisPropertyValue<int>((PipelinePropertyProvider) component, "AccessMode", 0);
      string xmlData = Utility.GetSsisPropertyValue<string>((PipelinePropertyProvider) component, "XMLData", (string) null);
      string xmlDataVariable = Utility.GetSsisPropertyValue<string>((PipelinePropertyProvider) component, "XMLDataVariable", (string) null);
      // The XMLIntegerMapping property is read directly as the enum type, falling back to the
      // node's default.
      ast.XmlIntegerMapping = Utility.GetSsisPropertyValue<XmlIntegerMapping>((PipelinePropertyProvider) component, "XMLIntegerMapping", AstXmlSourceNode.XmlIntegerMappingDefaultValue);
      switch (accessMode)
      {
          case 0:
              // If the XMLData path matches no file connection, the path itself is kept in an
              // external file resource. Otherwise a file resource points at the matched
              // connection.
              AstFileConnectionNode dataFileConnection = Utility.LookupFileConnection(context, xmlData, typeof (AstFileResourceNode), "FileConnection");
              if (dataFileConnection == null)
              {
                  AstXmlSourceNode externalDataTarget = ast;
                  AstExternalFileResourceNode externalDataResource = new AstExternalFileResourceNode((IFrameworkItem) ast);
                  externalDataResource.ForceDisableIncrementalChangeTracking = Utility.ForceDisableIncrementalChangeTracking;
                  externalDataResource.ExternalFilePath = xmlData;
                  AstExternalFileResourceNode externalDataSource = externalDataResource;
                  externalDataTarget.XmlDataSource = (AstTaskResourceNode) externalDataSource;
              }
              else
              {
                  AstXmlSourceNode fileDataTarget = ast;
                  AstFileResourceNode fileDataResource = new AstFileResourceNode((IFrameworkItem) ast);
                  fileDataResource.ForceDisableIncrementalChangeTracking = Utility.ForceDisableIncrementalChangeTracking;
                  fileDataResource.FileConnection = dataFileConnection;
                  AstFileResourceNode fileDataSource = fileDataResource;
                  fileDataTarget.XmlDataSource = (AstTaskResourceNode) fileDataSource;
              }
              break;
          // Modes 1 and 2 both read XMLDataVariable. In mode 1 the variable supplies a file name
          // and in mode 2 it supplies the XML data, which is why the resource types differ. Any
          // other value leaves XmlDataSource unset.
          case 1:
              AstXmlSourceNode fileNameVariableTarget = ast;
              AstFileNameFromVariableResourceNode fromVariableResourceNode = new AstFileNameFromVariableResourceNode((IFrameworkItem) ast);
              fromVariableResourceNode.ForceDisableIncrementalChangeTracking = Utility.ForceDisableIncrementalChangeTracking;
              fromVariableResourceNode.Variable = Utility.LookupVariable(context, (AstNode) ast, xmlDataVariable);
              AstFileNameFromVariableResourceNode fileNameVariableSource = fromVariableResourceNode;
              fileNameVariableTarget.XmlDataSource = (AstTaskResourceNode) fileNameVariableSource;
              break;
          case 2:
              AstXmlSourceNode variableTarget = ast;
              AstVariableResourceNode variableResourceNode = new AstVariableResourceNode((IFrameworkItem) ast);
              variableResourceNode.ForceDisableIncrementalChangeTracking = Utility.ForceDisableIncrementalChangeTracking;
              variableResourceNode.Variable = Utility.LookupVariable(context, (AstNode) ast, xmlDataVariable);
              AstVariableResourceNode variableSource = variableResourceNode;
              variableTarget.XmlDataSource = (AstTaskResourceNode) variableSource;
              break;
      }
      string schemaDefinition = Utility.GetSsisPropertyValue<string>((PipelinePropertyProvider) component, "XMLSchemaDefinition", (string) null);
      // The schema is resolved the same way as file-mode data, whatever the AccessMode. A matching
      // file connection gives a file resource, and anything else gives an external file path.
      AstFileConnectionNode fileConnection = Utility.LookupFileConnection(context, schemaDefinition, typeof (AstFileResourceNode), "FileConnection");
      if (fileConnection == null)
      {
          AstXmlSourceNode externalSchemaTarget = ast;
          AstExternalFileResourceNode externalSchemaResource = new AstExternalFileResourceNode((IFrameworkItem) ast);
          externalSchemaResource.ForceDisableIncrementalChangeTracking = Utility.ForceDisableIncrementalChangeTracking;
          externalSchemaResource.ExternalFilePath = schemaDefinition;
          AstExternalFileResourceNode externalSchemaSource = externalSchemaResource;
          externalSchemaTarget.XmlSchemaDefinition = (AstTaskResourceNode) externalSchemaSource;
      }
      else
      {
          AstXmlSourceNode fileSchemaTarget = ast;
          AstFileResourceNode fileSchemaResource = new AstFileResourceNode((IFrameworkItem) ast);
          fileSchemaResource.ForceDisableIncrementalChangeTracking = Utility.ForceDisableIncrementalChangeTracking;
          fileSchemaResource.FileConnection = fileConnection;
          AstFileResourceNode fileSchemaSource = fileSchemaResource;
          fileSchemaTarget.XmlSchemaDefinition = (AstTaskResourceNode) fileSchemaSource;
      }
      // Runs only after both XmlDataSource and XmlSchemaDefinition are assigned, and before the
      // outputs below are matched.
      ast.LoadXmlSchemaDefinitions();
      // This source registers its outputs one by one here rather than through
      // Utility.RegisterOutputPaths.
      foreach (Output output in (Collection<Output>) component.outputs)
      {
        // Dangling outputs are skipped and get no registered path.
        if (!((InputOutputBase) output).Dangling)
        {
          // A name match is tried first. index is the output's position in component.outputs, and
          // it is used as a fallback only when the node has more path nodes than that index. For
          // example, an unmatched output at index 2 takes DataflowOutputs[2] when there are 3 path
          // nodes, and stays unregistered when there are only 2.
          AstDataflowOutputPathNode outputPath = ((AstTransformationNode) ast).DataflowOutputs.FirstOrDefault<AstDataflowOutputPathNode>((Func<AstDataflowOutputPathNode, bool>) (item => item.Name == output.Name));
          int index = component.outputs.IndexOf(output);
          if (outputPath == null && ((Collection<AstDataflowOutputPathNode>) ((AstTransformationNode) ast).DataflowOutputs).Count > index)
            outputPath = ((Collection<AstDataflowOutputPathNode>) ((AstTransformationNode) ast).DataflowOutputs)[index];
          if (outputPath != null)
            context.DataflowIdManager.RegisterOutputPath(context, output, outputPath);
        }
      }
      return ast;
    }
  }
}
