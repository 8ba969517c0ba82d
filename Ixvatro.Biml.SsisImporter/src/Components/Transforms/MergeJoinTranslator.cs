/*
 * Converts an SSIS Merge Join component into an AstMergeJoinNode, with input 0 as the left side
 * and input 1 as the right. Each output column is traced back through its InputColumnID to the
 * input it came from. Columns with a nonzero sort key position become join keys, and the partner
 * on the other side is found by matching upstream sort key positions. Other columns get a rename
 * mapping only when names differ. A set per side records the input columns handled, and the rest
 * are added afterwards as unused mappings.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Ixvatro.Languages.Biml;
using Ixvatro.Languages.Biml.Transformation;
using Ixvatro.Biml.SsisEmitter.Translator.Components.Transforms;
using Ixvatro.Biml.SsisImporter.Translator.PlugIns;
using Ixvatro.Biml.SsisImporter.IR;
using Ixvatro.Biml.SsisEmitter.Model;
using Ixvatro.Biml.SsisEmitter.Model.Dataflow;
using Ixvatro.Flow.FlowFramework.Model;
using Ixvatro.Biml.SsisImporter.Translator.Components.Destinations;

namespace Ixvatro.Biml.SsisImporter.Translator.Components.Transforms
{
    static class MergeJoinTranslator
    {
        /// <summary>
        /// Registered for three component class IDs; it only forwards to TranslateMergeJoin and
        /// returns the result as the base transformation node type.
        /// </summary>
        [ComponentTranslatorMapping("{0D598A60-0A32-4B1B-A72C-5030B64E3A20}")]   //Merge Join - SQL Server 2008
        [ComponentTranslatorMapping("{A18A4D58-7C7A-4448-8B98-AE2CEFE81B4C}")]   //Merge Join - Microsoft SQL Server 2012
        [ComponentTranslatorMapping("{14D43A4F-D7BD-489D-829E-6DE35750CFE4}")]   //Added to SsisToDag
        public static AstTransformationNode Translate(Component component, IFrameworkItem parentItem, Context context)
        {
            return TranslateMergeJoin(component, parentItem, context);
        }

        /// <summary>
        /// The order matters: the mapping loop writes into child.LeftInputPath and
        /// child.RightInputPath, so both paths must exist before it runs. The component must have
        /// at least two inputs and one output.
        /// </summary>
        private static AstMergeJoinNode TranslateMergeJoin(Component component, IFrameworkItem parentItem, Context context)
        {
            AstMergeJoinNode child = new AstMergeJoinNode(parentItem) { ForceDisableIncrementalChangeTracking = Utility.ForceDisableIncrementalChangeTracking };
            ComponentTranslator.Translate(context, component, child);

            child.LeftInputPath = new AstDataflowMappedInputPathNode(child) { ForceDisableIncrementalChangeTracking = Utility.ForceDisableIncrementalChangeTracking };
            // Index 0 is always the left side and index 1 the right; the loop and both
            // unused-column passes rely on the same indexes.
            InputPathTranslator.TranslateDataflowInputPath(component.inputs[0], child.LeftInputPath, context);

            child.RightInputPath = new AstDataflowMappedInputPathNode(child) { ForceDisableIncrementalChangeTracking = Utility.ForceDisableIncrementalChangeTracking };
            InputPathTranslator.TranslateDataflowInputPath(component.inputs[1], child.RightInputPath, context);

            Utility.RegisterOutputPaths(component, context, child.OutputPath);

            // The stored number, or -1 when the property is absent, is cast to SsisMergeJoinType,
            // turned into a name, and parsed by that name into MergeJoinTransformJoinType. Both
            // enums must therefore share member names, and Enum.Parse throws ArgumentException
            // when a name has no match.
            child.JoinType = (MergeJoinTransformJoinType)Enum.Parse(typeof(MergeJoinTransformJoinType), Utility.ConvertToFriendlyName((SsisMergeJoinType)Utility.GetSsisPropertyValue(component, "JoinType", -1)));
            child.TreatNullsAsEqual = Utility.GetSsisPropertyValue(component, "TreatNullsAsEqual", AstMergeJoinNode.TreatNullsAsEqualDefaultValue);
            child.MaxBuffersPerInput = Utility.GetSsisPropertyValue(component, "MaxBuffersPerInput", AstMergeJoinNode.MaxBuffersPerInputDefaultValue);

            // These collect the input columns that already have a mapping, so the
            // unused-column pass below can skip them.
            HashSet<InputColumn> leftInputColumnMappings = new HashSet<InputColumn>();
            HashSet<InputColumn> rightInputColumnMappings = new HashSet<InputColumn>();

            // Each output column points back to its source through InputColumnID (the numeric ID,
            // or #{refId} from the 2012 format on). The ID is searched in both inputs, and the
            // input where it is found decides the side.
            foreach (var outputColumn in component.outputs[0].outputColumns)
            {
                string inputColumnID = GetInputColumnId(outputColumn);
                // Both lookups compare against the id GetId produces. An output column whose id
                // appears in neither input gets no mapping.
                var leftInputColumn = component.inputs[0].inputColumns.FirstOrDefault(item => context.DataflowIdManager.GetId(context, item) == inputColumnID);
                var rightInputColumn = component.inputs[1].inputColumns.FirstOrDefault(item => context.DataflowIdManager.GetId(context, item) == inputColumnID);

                //Process sort keys
                if (outputColumn.SortKeyPosition != 0)
                {
                    if (leftInputColumn != null)
                    {
                        // The right partner is chosen by sort order, not by id. The upstream
                        // column feeding the left input supplies a position, and the first right
                        // input column whose upstream column has the same position replaces
                        // rightInputColumn. For example, a left key at position 2 pairs with the
                        // right column fed from position 2, even under another name.
                        var leftInputLineageColumn = context.DataflowIdManager.GetOutputColumn(leftInputColumn.LineageId);

                        foreach (var rightInputColumn2 in component.inputs[1].inputColumns)
                        {
                            var outputColumnLineage = context.DataflowIdManager.GetOutputColumn(rightInputColumn2.LineageId);

                            if (outputColumnLineage.SortKeyPosition == leftInputLineageColumn.SortKeyPosition)
                            {
                                rightInputColumn = rightInputColumn2;
                                break;
                            }
                        }
                    }
                    else if (rightInputColumn != null)
                    {
                        // This is the mirror case for a key found only in the right input.
                        var rightInputLineageColumn = context.DataflowIdManager.GetOutputColumn(rightInputColumn.LineageId);

                        foreach (var leftInputColumn2 in component.inputs[0].inputColumns)
                        {
                            var outputColumnLineage = context.DataflowIdManager.GetOutputColumn(leftInputColumn2.LineageId);

                            if (outputColumnLineage.SortKeyPosition == rightInputLineageColumn.SortKeyPosition)
                            {
                                leftInputColumn = leftInputColumn2;
                                break;
                            }
                        }
                    }

                    // A key is added only when both sides resolved. An empty input column name
                    // falls back to the upstream column's name.
                    if (leftInputColumn != null && rightInputColumn != null)
                    {
                        child.JoinKeys.Add(new AstMergeJoinKeyNode(child)
                        {
                            ForceDisableIncrementalChangeTracking = Utility.ForceDisableIncrementalChangeTracking,
                            LeftColumn = string.IsNullOrEmpty(leftInputColumn.Name) ? context.DataflowIdManager.GetOutputColumnName(leftInputColumn.LineageId) : leftInputColumn.Name,
                            RightColumn = string.IsNullOrEmpty(rightInputColumn.Name) ? context.DataflowIdManager.GetOutputColumnName(rightInputColumn.LineageId) : rightInputColumn.Name,
                        });

                        // Each side maps against the output column pointing back to that side's
                        // input column, which may not be the current outputColumn. When that
                        // column is not passed to the output, FindOutputColumn returns null and
                        // nothing is recorded.
                        AddColumnMapping(child, child.LeftInputPath.Columns, context, FindOutputColumn(component.outputs[0], context.DataflowIdManager.GetId(context, leftInputColumn)), leftInputColumn, leftInputColumnMappings);
                        AddColumnMapping(child, child.RightInputPath.Columns, context, FindOutputColumn(component.outputs[0], context.DataflowIdManager.GetId(context, rightInputColumn)), rightInputColumn, rightInputColumnMappings);
                    }
                }
                else if (leftInputColumn != null)
                {
                    // The left input is checked first, so an id found in both inputs maps to the
                    // left side only.
                    AddColumnMapping(child, child.LeftInputPath.Columns, context, outputColumn, leftInputColumn, leftInputColumnMappings);
                }
                else if (rightInputColumn != null)
                {
                    AddColumnMapping(child, child.RightInputPath.Columns, context, outputColumn, rightInputColumn, rightInputColumnMappings);
                }
            }

            DestinationUtility.ProcessUnusedColumns(child, child.LeftInputPath.Columns, component.inputs[0], context);
            DestinationUtility.ProcessUnusedColumns(child, child.RightInputPath.Columns, component.inputs[1], context);

            // This runs after the loop so both sets are complete. Input columns that had no output
            // column are also added here.
            ProcessUnusedColumns(child, child.LeftInputPath.Columns, component.inputs[0], context, leftInputColumnMappings);
            ProcessUnusedColumns(child, child.RightInputPath.Columns, component.inputs[1], context, rightInputColumnMappings);

            return child;
        }

        /// <summary>
        /// Adds a rename mapping only when the source name differs from the output name. The input
        /// column is recorded whenever the output column exists, so a column with the same name
        /// still counts as used.
        /// </summary>
        private static void AddColumnMapping(AstMergeJoinNode astMergeJoinNode, IList columns, Context context, OutputColumn outputColumn, InputColumn inputColumn, HashSet<InputColumn> inputColumnMappings)
        {
            if (outputColumn != null)
            {
                // An input column with no name takes the upstream column's name, the same rule the
                // join keys use.
                OutputColumn c = context.DataflowIdManager.GetOutputColumn(inputColumn.LineageId);
                var name = string.IsNullOrEmpty(inputColumn.Name) ? c.Name : inputColumn.Name;
                // For example, source CustId and output CustomerId give a mapping from CustId to
                // CustomerId that keeps the output's sort key position. Two equal names add no
                // node.
                if (name != outputColumn.Name)
                {
                    var inputColumnNode = new AstDataflowColumnMappingNode(astMergeJoinNode) {ForceDisableIncrementalChangeTracking = Utility.ForceDisableIncrementalChangeTracking};
                    inputColumnNode.SourceColumn = name;
                    inputColumnNode.TargetColumn = outputColumn.Name;
                    inputColumnNode.SortKeyPosition = outputColumn.SortKeyPosition;
                    columns.Add(inputColumnNode);
                }
                inputColumnMappings.Add(inputColumn);
            }
        }

        /// <summary>
        /// Adds every input column not in the mapping set as an unused mapping, with no target
        /// column.
        /// </summary>
        private static void ProcessUnusedColumns(IFrameworkItem parentItem, IList columns, Input input, Context context, HashSet<InputColumn> inputColumnMappings)
        {
            foreach (var inputColumn in input.inputColumns)
            {
                if (!inputColumnMappings.Contains(inputColumn))
                {
                    OutputColumn temp = context.DataflowIdManager.GetOutputColumn(inputColumn.LineageId);
                    var name = string.IsNullOrEmpty(inputColumn.Name) ? temp.Name : inputColumn.Name;
                    var inputColumnNode = new AstDataflowColumnMappingNode(parentItem) { ForceDisableIncrementalChangeTracking = Utility.ForceDisableIncrementalChangeTracking };
                    inputColumnNode.SourceColumn = name;
                    inputColumnNode.IsUsed = false;

                    columns.Add(inputColumnNode);
                }
            }
        }

        /// <summary>
        /// This is a linear scan that returns the first output column whose InputColumnID,
        /// normalized like the main loop's, equals the id given. It returns null when none matches.
        /// </summary>
        private static OutputColumn FindOutputColumn(Output output, string inputColumnID)
        {
            foreach (var outputColumn in output.outputColumns)
            {
                string outputInputColumnId = GetInputColumnId(outputColumn);

                if (inputColumnID == outputInputColumnId)
                    return outputColumn;
            }

            return null;
        }

        /// <summary>The InputColumnID property as the id GetId gives the input column: "-1" when absent, the "#{...}" wrapper stripped.</summary>
        private static string GetInputColumnId(OutputColumn outputColumn)
        {
            string id = Utility.GetSsisPropertyValue(outputColumn, "InputColumnID", "-1");
            // For example, "#{abc}" has length 6, so Substring(2, 3) yields "abc". An id missing
            // the prefix or the closing brace is returned unchanged.
            return id.StartsWith("#{", StringComparison.Ordinal) && id.EndsWith("}", StringComparison.Ordinal) ? id.Substring(2, id.Length - 3) : id;
        }
    }
}
