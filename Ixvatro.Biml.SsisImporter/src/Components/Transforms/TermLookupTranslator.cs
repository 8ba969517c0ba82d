/*
 * Converts an SSIS term lookup component into an AstTermLookupNode with an explicit column list.
 * After the shared translation and path registration, it reads the reference term table and
 * column, case sensitivity and the connection. Columns are then built in two passes that share a
 * set of already used input columns. The first pass covers output columns whose CustomLineageID
 * points at a column of the first input. The second pass covers every input column the first pass
 * did not reach, so no input column is emitted twice. The finished list is then handed to
 * DestinationUtility.ProcessUnusedColumns.
 */
#region Imports
    using System.Collections.Generic;
    using System.Linq;
    using System.Xml.XPath;

    using Ixvatro.Biml.SsisEmitter.Model;
    using Ixvatro.Biml.SsisEmitter.Model.Dataflow;
    using Ixvatro.Biml.SsisImporter.IR;
    using Ixvatro.Biml.SsisImporter.Translator.Components.Destinations;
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
    internal static class TermLookupTranslator
    {
        #region Transform
        [ComponentTranslatorMapping("{926AEDF2-887B-4935-A02C-3F33DC797D2E}")]
        [ComponentTranslatorMapping("{4CC3A325-9885-48B4-B451-147C2D523646}")]
        [ComponentTranslatorMapping("{ACCC729A-823D-49A7-B16D-F1999AEB1D4C}")]
        public static AstTransformationNode Translate(Component component, IFrameworkItem parentItem, Context context)
        {
            return TranslateTermLookup(component, parentItem, context);
        }

        private static AstTermLookupNode TranslateTermLookup(Component component, IFrameworkItem parentItem, Context context)
        {
            // AutoPassThrough is switched off here, and the columns are listed explicitly by the
            // two passes below.
            var astNode = new AstTermLookupNode(parentItem) { ForceDisableIncrementalChangeTracking = Utility.ForceDisableIncrementalChangeTracking, AutoPassThrough = false };
            ComponentTranslator.Translate(context, component, astNode);
            Utility.RegisterInputPaths(astNode, component, context);
            Utility.RegisterOutputPaths(component, context, astNode.OutputPath, astNode.ErrorPath);

            // Despite the local names, these read the RefTermTable and RefTermColumn properties.
            // Absent values become empty strings.
            string outTermTable = Utility.GetSsisPropertyValue(component, "RefTermTable", string.Empty);
            string outTermColumn = Utility.GetSsisPropertyValue(component, "RefTermColumn", string.Empty);
            astNode.ReferenceTermColumn = TaskResourceTranslator.GetColumnReferenceResource(astNode, outTermTable, outTermColumn);
            astNode.CaseSensitiveTermLookup = Utility.GetSsisPropertyValue(component, "IsCaseSensitive", AstTermLookupNode.CaseSensitiveTermLookupDefaultValue);

            foreach (Connection connection in component.connections)
            {
                // Only the last connection is kept, and the "as" cast gives null for a non-OLE DB
                // reference.
                astNode.Connection = context.ConnectionManagerTranslator.TranslateReference(context, connection, astNode) as AstOleDbConnectionNode;
            }

            // Records the input columns consumed by the first pass so the second pass skips them.
            // Membership relies on InputColumn equality.
            HashSet<InputColumn> usedInputColumns = new HashSet<InputColumn>();
            foreach (OutputColumn outputColumn in component.outputs[0].outputColumns)
            {
                // "-1" stands for an absent property, so output columns without a custom lineage
                // id are skipped in this pass.
                string customLineageId = Utility.GetSsisPropertyValue(outputColumn, "CustomLineageID", "-1");

                if (customLineageId != "-1")
                {
                    // Despite its name, this variable holds the upstream output column found by
                    // the custom lineage id; it supplies the source name.
                    var inputColumn = context.DataflowIdManager.GetOutputColumn(customLineageId);
                    // A column node is built only when the lineage id also matches a column of the
                    // first input. Otherwise the output column produces nothing.
                    var columnReferenced = component.inputs[0].inputColumns.FirstOrDefault(item => item.LineageId == customLineageId);
                    if (columnReferenced != null)
                    {
                        usedInputColumns.Add(columnReferenced);
                        AstTermLookupColumnNode column = new AstTermLookupColumnNode(astNode) { ForceDisableIncrementalChangeTracking = Utility.ForceDisableIncrementalChangeTracking };

                        column.SourceColumn = inputColumn.Name;
                        // The target name comes from the output column and falls back to the
                        // upstream name. For example, an empty output name with upstream name
                        // "Body" gives TargetColumn "Body".
                        column.TargetColumn = string.IsNullOrEmpty(outputColumn.Name) ? inputColumn.Name : outputColumn.Name;
                        
                        // In this pass the sort position comes from the output column, while the
                        // second pass takes it from the upstream column.
                        column.SortKeyPosition = outputColumn.SortKeyPosition;
                        // The usage type is read from the referenced input column, not from the
                        // output column.
                        column.InputColumnUsageType = Utility.GetSsisPropertyValue(columnReferenced, "InputColumnType", AstTermLookupColumnNode.InputColumnUsageTypeDefaultValue);

                        astNode.Columns.Add(column);
                    }
                }
            }

            // Input columns that no output column references are added as well
            foreach (InputColumn inputColumn in component.inputs[0].inputColumns)
            {
                // Input columns already mapped through a custom lineage id are skipped, which
                // avoids duplicate column nodes.
                if (!usedInputColumns.Contains(inputColumn))
                {
                    AstTermLookupColumnNode column = new AstTermLookupColumnNode(astNode) { ForceDisableIncrementalChangeTracking = Utility.ForceDisableIncrementalChangeTracking };

                    var outputColumn = context.DataflowIdManager.GetOutputColumn(inputColumn.LineageId);
                    column.SourceColumn = outputColumn.Name;

                    // The fallback order is the reverse of the first pass: the input column's own
                    // name first, then the upstream name when it is empty.
                    column.TargetColumn = string.IsNullOrEmpty(inputColumn.Name) ? outputColumn.Name : inputColumn.Name;
                    column.SortKeyPosition = outputColumn.SortKeyPosition;
                    column.InputColumnUsageType = Utility.GetSsisPropertyValue(inputColumn, "InputColumnType", AstTermLookupColumnNode.InputColumnUsageTypeDefaultValue);

                    astNode.Columns.Add(column);
                }
            }

            // Called only after both passes, so the list it receives holds every column node built
            // above, along with the column node type to use.
            DestinationUtility.ProcessUnusedColumns(astNode, astNode.Columns, component, context, typeof (AstTermLookupColumnNode));

            return astNode;
        }
        #endregion
    }
}
