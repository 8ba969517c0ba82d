/*
 * Imports an Excel destination by creating the Excel destination node and letting the OLE DB
 * destination translation fill it. The two destinations therefore share one translation path.
 */
using Ixvatro.Biml.SsisEmitter.Model.Dataflow;
using Ixvatro.Biml.SsisImporter.IR;
using Ixvatro.Biml.SsisImporter.Translator.PlugIns;
using Ixvatro.Languages.Biml;
using Ixvatro.Languages.Biml.Transformation;
using Ixvatro.Languages.Biml.Transformation.Destination;
using IFrameworkItem = Ixvatro.Flow.FlowFramework.Model.IFrameworkItem;

namespace Ixvatro.Biml.SsisImporter.Translator.Components.Destinations
{
    internal static class ExcelDestinationTranslator
    {
        /// <summary>
        /// The three identifiers listed here all produce an Excel destination node.
        /// </summary>
        [ComponentTranslatorMapping("{4963CAED-CB38-4146-96F0-5910342FF3B9}")]
        [ComponentTranslatorMapping("{C9269E28-EBDE-4DED-91EB-0BF42842F9F4}")]
        [ComponentTranslatorMapping("{1F5D5712-2FBA-4CB9-A95A-86C1F336E1DA}")]
        public static AstTransformationNode Translate(Component component, IFrameworkItem parentItem, Context context)
        {
            return TranslateExcelDestination(component, parentItem, context);
        }

        private static AstExcelDestinationNode TranslateExcelDestination(Component component, IFrameworkItem parentItem, Context context)
        {
            var target = new AstExcelDestinationNode(parentItem) { ForceDisableIncrementalChangeTracking = Utility.ForceDisableIncrementalChangeTracking };
            // All translation work happens inside the OLE DB routine, so a change there also
            // changes how Excel destinations are imported.
            OleDbDestinationTranslator.TranslateOleDbDestination(target, component, context);

            return target;
        }
    }
}
