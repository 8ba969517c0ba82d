/*
 * Builds the Biml node for Excel source components. A new Excel source node is created under the
 * parent item, and the OLE DB source translator then fills it, so all its settings are read the
 * same way as for an OLE DB source.
 */
using Ixvatro.Biml.SsisEmitter.Model.Dataflow;
using Ixvatro.Biml.SsisImporter.IR;
using Ixvatro.Biml.SsisImporter.Translator.PlugIns;
using Ixvatro.Flow.FlowFramework.Model;
using Ixvatro.Languages.Biml.Transformation;
using Ixvatro.Utility.Logging;

namespace Ixvatro.Biml.SsisImporter.Translator.Components.Sources
{
  internal static class ExcelSourceTranslator
  {
    /// <summary>
    /// Each attribute maps one component identifier to this translator, so all three component
    /// kinds are translated in the same way.
    /// </summary>
    [ComponentTranslatorMapping("{8C084929-27D1-479F-9641-ABB7CDADF1AC}")]
    [ComponentTranslatorMapping("{A4B1E1C8-17F3-46C8-AAD0-34F0C6FE42DE}")]
    [ComponentTranslatorMapping("{B551FCA8-23BD-4719-896F-D8F352A5283C}")]
    public static AstTransformationNode Translate(
      Component component,
      IFrameworkItem parentItem,
      Context context)
    {
      return (AstTransformationNode) ExcelSourceTranslator.TranslateExcelSource(component, parentItem, context);
    }

    private static AstExcelSourceNode TranslateExcelSource(
      Component component,
      IFrameworkItem parentItem,
      Context context)
    {
      AstExcelSourceNode excelSourceNode = new AstExcelSourceNode(parentItem);
      excelSourceNode.ForceDisableIncrementalChangeTracking = Utility.ForceDisableIncrementalChangeTracking;
      AstExcelSourceNode ast = excelSourceNode;
      OleDbSourceTranslator.TranslateOleDbSourceComponent(component, context, (AstOleDbSourceNode) ast);
      return ast;
    }
  }
}
