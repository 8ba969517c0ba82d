/*
 * Builds a Biml custom-component node from an imported SSIS pipeline component, copying its
 * properties, connection references, inputs and outputs into child AST nodes. Inputs are
 * translated before outputs because each input's key is recorded in a map to its new node's
 * Identifier. The output translator uses that map to resolve an output's synchronous input. The
 * key is the input's RefId from SSIS 2012 on and its numeric ID before that, the same form
 * DataflowIdManager uses.
 */
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Ixvatro.Biml.SsisEmitter.Model;
using Ixvatro.Biml.SsisEmitter.Model.Dataflow;
using Ixvatro.Biml.SsisImporter.IR;
using Ixvatro.Flow.FlowFramework.Model;
using Ixvatro.Languages.Biml;
using Ixvatro.Languages.Biml.Platform;
using Ixvatro.Languages.Biml.Transformation;

namespace Ixvatro.Biml.SsisImporter.Translator.Components
{
  internal static class CustomComponentTranslator
  {
    public static AstTransformationNode Translate(Component component, IFrameworkItem parentItem, Context context)
    {
      return TranslateCustomComponent(component, parentItem, context);
    }

    public static AstCustomComponentNode TranslateCustomComponent(Component component, IFrameworkItem parentItem, Context context)
    {
      AstCustomComponentNode astCustomComponentNode = new AstCustomComponentNode(parentItem) { ForceDisableIncrementalChangeTracking = Utility.ForceDisableIncrementalChangeTracking };
      ComponentTranslator.Translate(context, component, astCustomComponentNode);
      // "UserComponentTypeName" is left out of the generic custom properties because its value is
      // stored separately as ComponentTypeName below.
      CustomPropertyTranslator.TransformCustomProperties(context, component.properties, astCustomComponentNode.CustomProperties, astCustomComponentNode, new[] { "UserComponentTypeName" });

      var componentTypeNameProperty = component.properties.FirstOrDefault(property => property.Name == "UserComponentTypeName");
      if (componentTypeNameProperty != null)
      {
        // A present property with a null Value sets ComponentTypeName to null, while an absent
        // property leaves it untouched.
        astCustomComponentNode.ComponentTypeName = componentTypeNameProperty.Value == null ? (string)null : componentTypeNameProperty.Value.Xml;
      }

      astCustomComponentNode.Version = component.Version;
      astCustomComponentNode.ContactInfo = component.ContactInfo;

      foreach (var connection in component.connections)
      {
        var componentConnection = new AstComponentConnectionReferenceNode(astCustomComponentNode) { ForceDisableIncrementalChangeTracking = Utility.ForceDisableIncrementalChangeTracking };
        componentConnection.Name = connection.Name;
        // Each SSIS connection becomes a reference node named after that connection, and the
        // referenced connection is resolved by the ConnectionManagerTranslator held in the
        // context.
        componentConnection.Connection = context.ConnectionManagerTranslator.TranslateReference(context, connection, componentConnection);
        astCustomComponentNode.Connections.Add(componentConnection);
      }

      // Maps each input's SSIS key to the Identifier of its new input path node; Add throws if two
      // inputs share a key.
      var inputIdFixer = new Dictionary<string, string>();

      foreach (var input in component.inputs)
      {
        var astComponentInputPathNode = new AstComponentInputPathNode(astCustomComponentNode) { ForceDisableIncrementalChangeTracking = Utility.ForceDisableIncrementalChangeTracking };
        astCustomComponentNode.InputPaths.Add(astComponentInputPathNode);
        InputPathTranslator.TranslateComponentInputPath(input, astComponentInputPathNode, context);

        if (context.SsisImportOptions.SsisVersion >= SsisVersion.Ssis2012)
        {
          inputIdFixer.Add(input.RefId.ToString(CultureInfo.InvariantCulture), astComponentInputPathNode.Identifier);
        }
        else
        {
          inputIdFixer.Add(input.ID.ToString(CultureInfo.InvariantCulture), astComponentInputPathNode.Identifier);
        }
      }

      foreach (var output in component.outputs)
      {
        var astComponentOutputPathNode = new AstComponentOutputPathNode(astCustomComponentNode) { ForceDisableIncrementalChangeTracking = Utility.ForceDisableIncrementalChangeTracking };
        // The map is passed along so that an output whose SynchronousInputId equals an input key
        // is linked to that input path's Identifier.
        OutputPathTranslator.TranslateComponentOutputPath(output, astComponentOutputPathNode, context, inputIdFixer);
        astCustomComponentNode.OutputPaths.Add(astComponentOutputPathNode);
      }

      return astCustomComponentNode;
    }
  }
}
