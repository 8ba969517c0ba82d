/*
 * Translates a recordset destination component into a Biml node that writes rows into an SSIS
 * variable. The node is filled in this order: the standard properties, the input paths, the target
 * variable resolved from the VariableName property, and then the column mappings. The mappings are
 * built from the input columns, not from external metadata.
 */
using Ixvatro.Biml.SsisEmitter.Model.Dataflow;
using Ixvatro.Biml.SsisImporter.IR;
using Ixvatro.Biml.SsisImporter.Translator.PlugIns;
using Ixvatro.Languages.Biml.Transformation;
using Ixvatro.Languages.Biml.Transformation.Destination;
using Ixvatro.Flow.FlowFramework.Model;

namespace Ixvatro.Biml.SsisImporter.Translator.Components.Destinations
{
    internal static class RecordsetDestinationTranslator
    {
        [ComponentTranslatorMapping("{FFF3C376-C5BF-45BC-A3A3-C8C9DEDD2CF5}")]
        [ComponentTranslatorMapping("{167AF7E9-BA81-425F-B73D-E30C2DCC0F09}")]
        [ComponentTranslatorMapping("{C457FD7E-CE98-4C4B-AEFE-F3AE0044F181}")]
        public static AstTransformationNode Translate(Component component, IFrameworkItem parentItem, Context context)
        {
            return TranslateDestination(component, parentItem, context);
        }

        private static AstRecordSetDestinationNode TranslateDestination(Component component, IFrameworkItem parentItem, Context context)
        {
            var recordsetDestinationNode = new AstRecordSetDestinationNode(parentItem) { ForceDisableIncrementalChangeTracking = Utility.ForceDisableIncrementalChangeTracking };

            ComponentTranslator.Translate(context, component, recordsetDestinationNode);

            Utility.RegisterInputPaths(recordsetDestinationNode, component, context);

            // When VariableName is missing, null is passed on to the variable lookup.
            string variableName = Utility.GetSsisPropertyValue<string>(component, "VariableName", null);
            recordsetDestinationNode.Variable = Utility.LookupVariable(context, recordsetDestinationNode, variableName);

            DestinationUtility.ProcessInputColumnMappings(recordsetDestinationNode, recordsetDestinationNode.Columns, component, context);

            return recordsetDestinationNode;
        }
    }
}
