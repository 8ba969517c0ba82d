/*
 * Converts an SSIS term extraction component into an AstTermExtractionNode. The node gets the
 * shared component translation, its input paths, and its output and error paths. It then copies
 * the extraction settings and builds a column reference resource for the exclusion term table and
 * column. It resolves the exclusion connection under its own property name and picks the text
 * column from the first input. Finally it sorts each output column into the term or score role by
 * its SSIS data type.
 */
#region Imports
    using System.Xml.XPath;

    using Ixvatro.Biml.SsisEmitter.Model;
    using Ixvatro.Biml.SsisEmitter.Model.ControlFlow;
    using Ixvatro.Biml.SsisEmitter.Model.Dataflow;
    using Ixvatro.Biml.SsisImporter.IR;
    using Ixvatro.Biml.SsisImporter.Translator.PlugIns;
    using Ixvatro.Biml.SsisImporter.Translator.Tasks;
    using Ixvatro.Flow.FlowFramework.Model;
    using Ixvatro.Languages.Biml;
    using Ixvatro.Languages.Biml.Connection;
    using Ixvatro.Languages.Biml.Task;
    using Ixvatro.Languages.Biml.Transformation;
    using Ixvatro.Utility.DataType;
    using Ixvatro.Utility.Logging;
    using Ixvatro.Languages.Biml.CustomSsisConversion;
#endregion

namespace Ixvatro.Biml.SsisImporter.Translator.Components.Transforms
{
    internal static class TermExtractionTranslator
    {
        #region Transform
        [ComponentTranslatorMapping("{23BE9BA6-240C-4525-8E7D-4E5AE16010A6}")]
        [ComponentTranslatorMapping("{119D450D-E2A3-4DB0-A7BC-ACDE2536673E}")]
        [ComponentTranslatorMapping("{056F53D1-8081-4D07-8134-1D4DAC244BB2}")]
        public static AstTransformationNode Translate(Component component, IFrameworkItem parentItem, Context context)
        {
            return TranslateTermExtraction(component, parentItem, context);
        }

        private static AstTermExtractionNode TranslateTermExtraction(Component component, IFrameworkItem parentItem, Context context)
        {
            var astNode = new AstTermExtractionNode(parentItem) { ForceDisableIncrementalChangeTracking = Utility.ForceDisableIncrementalChangeTracking };
            ComponentTranslator.Translate(context, component, astNode);
            Utility.RegisterInputPaths(astNode, component, context);
            // Unlike the sampling and SCD translators, this node has a single regular output plus
            // an error output, so the shared helper registers both.
            Utility.RegisterOutputPaths(component, context, astNode.OutputPath, astNode.ErrorPath);
         
            // SSIS property names differ from the node's: WordOrPhrase feeds TermType,
            // FrequencyThreshold feeds TermFrequencyThreshold, MaxLengthOfTerm feeds
            // TermMaxLength, and IsCaseSensitive feeds CaseSensitiveTermExtraction.
            astNode.TermType = Utility.GetSsisPropertyValue(component, "WordOrPhrase", AstTermExtractionNode.TermTypeDefaultValue);
            astNode.ScoreType = Utility.GetSsisPropertyValue(component, "ScoreType", AstTermExtractionNode.ScoreTypeDefaultValue);
            astNode.TermFrequencyThreshold = Utility.GetSsisPropertyValue(component, "FrequencyThreshold", AstTermExtractionNode.TermFrequencyThresholdDefaultValue);
            astNode.TermMaxLength = Utility.GetSsisPropertyValue(component, "MaxLengthOfTerm", AstTermExtractionNode.TermMaxLengthDefaultValue);
            astNode.CaseSensitiveTermExtraction = Utility.GetSsisPropertyValue(component, "IsCaseSensitive", AstTermExtractionNode.CaseSensitiveTermExtractionDefaultValue);

            // Absent table or column names become empty strings, and both are still passed on to
            // build the exclusion column reference.
            string outTermTable = Utility.GetSsisPropertyValue(component, "OutTermTable", string.Empty);
            string outTermColumn = Utility.GetSsisPropertyValue(component, "OutTermColumn", string.Empty);
            astNode.ExclusionTermColumn = TaskResourceTranslator.GetColumnReferenceResource(astNode, outTermTable, outTermColumn);

            foreach (Connection connection in component.connections)
            {
                // The extra "ExclusionTableConnection" argument names the node property the
                // reference is made for. The last connection wins, and a non-OLE DB result becomes
                // null.
                astNode.ExclusionTableConnection = context.ConnectionManagerTranslator.TranslateReference(context, connection, astNode, "ExclusionTableConnection") as AstOleDbConnectionNode;
            }

            // Each iteration overwrites TermExtractionColumn. With several input columns only the
            // last one's upstream name remains; with none, the property stays unset.
            foreach (InputColumn inputColumn in component.inputs[0].inputColumns)
            {
                astNode.TermExtractionColumn = context.DataflowIdManager.GetOutputColumnName(inputColumn.LineageId);
            }

            foreach (OutputColumn outputColumn in component.outputs[0].outputColumns)
            {
                SsisDataType dataType = outputColumn.SsisDataType;

                // The four string types (DT_NTEXT, DT_TEXT, DT_WSTR, DT_STR) mark the term column,
                // and any other type marks the score column. For example, outputs "Term" as
                // DT_WSTR and "Score" as DT_R8 give TermOutputColumn "Term" and ScoreOutputColumn
                // "Score". If two string columns exist, the later one wins.
                if (dataType == SsisDataType.DT_NTEXT
                    || dataType == SsisDataType.DT_TEXT || dataType == SsisDataType.DT_WSTR || dataType == SsisDataType.DT_STR)
                {
                    astNode.TermOutputColumn = outputColumn.Name;
                }
                else
                {
                    astNode.ScoreOutputColumn = outputColumn.Name;
                }
            }

            return astNode;
        }
        #endregion
    }
}
