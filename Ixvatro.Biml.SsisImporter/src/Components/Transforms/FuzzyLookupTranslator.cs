/*
 * Converts an imported SSIS fuzzy lookup component into a Biml AstFuzzyLookupNode. Translate is
 * the entry point for three component IDs and hands off to TranslateFuzzyLookup. That method
 * creates the node, runs the shared component translation and path registration, and copies the
 * component-level properties. It then walks the first input's columns to build join mappings and
 * the first output's columns to build copy-from-reference mappings. ExpandExtendedComparisonFlags
 * splits a bit mask into enum members for the join mappings, and unused-column processing runs
 * last, once Inputs is filled.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Ixvatro.Biml.SsisEmitter.Model;
using Ixvatro.Biml.SsisEmitter.Model.Dataflow;
using Ixvatro.Biml.SsisImporter.IR;
using Ixvatro.Biml.SsisImporter.Translator.Components.Destinations;
using Ixvatro.Biml.SsisImporter.Translator.PlugIns;
using Ixvatro.Flow.FlowFramework.Model;
using Ixvatro.Languages.Biml;
using Ixvatro.Languages.Biml.Connection;
using Ixvatro.Languages.Biml.Task;
using Ixvatro.Languages.Biml.Transformation;

namespace Ixvatro.Biml.SsisImporter.Translator.Components.Transforms
{
    internal static class FuzzyLookupTranslator
    {
        /// <summary>
        /// Each of these three component IDs routes to this same translation.
        /// </summary>
        [ComponentTranslatorMapping("{9F4EB4D4-AD71-496D-B70B-31ECE1139884}")]
        [ComponentTranslatorMapping("{5056651F-F227-4978-94DF-53CDF9E8CCB6}")] 
        [ComponentTranslatorMapping("{E4A5F949-EC93-45AB-8B36-B52936257EC2}")]
        public static AstTransformationNode Translate(Component component, IFrameworkItem parentItem, Context context)
        {
            return TranslateFuzzyLookup(component, parentItem, context);
        }

        private static AstFuzzyLookupNode TranslateFuzzyLookup(Component component, IFrameworkItem parentItem, Context context)
        {
            // Every node created in this file takes its incremental change tracking switch from
            // the same Utility setting.
            var astFuzzyLookupNode = new AstFuzzyLookupNode(parentItem) { ForceDisableIncrementalChangeTracking = Utility.ForceDisableIncrementalChangeTracking };

            // The shared translation runs before any fuzzy-lookup-specific property is set on the
            // node.
            ComponentTranslator.Translate(context, component, astFuzzyLookupNode);

            Utility.RegisterInputPaths(astFuzzyLookupNode, component, context);
            Utility.RegisterOutputPaths(component, context, astFuzzyLookupNode.OutputPath);

            astFuzzyLookupNode.MatchIndexOptions = Utility.ConvertSsisPropertyToBiml<FuzzyLookupTransformMatchIndexOption, SsisFuzzyLookupMatchIndexOption>(component, "MatchIndexOptions", AstFuzzyLookupNode.MatchIndexOptionsDefaultValue);
            astFuzzyLookupNode.MaxMemoryUsage = Utility.GetSsisPropertyValue(component, "MaxMemoryUsage", AstFuzzyLookupNode.MaxMemoryUsageDefaultValue);
            astFuzzyLookupNode.MatchIndexName = Utility.DecodeHexToSpecialCharacters(Utility.GetSsisPropertyValue<string>(component, "MatchIndexName", null));
            astFuzzyLookupNode.MaxOutputMatches = Utility.GetSsisPropertyValue(component, "MaxOutputMatchesPerInput", AstFuzzyLookupNode.MaxOutputMatchesDefaultValue);
            // SSIS stores the similarity as a fraction, and Biml takes an integer percentage; the
            // decimal cast truncates, so 0.805 becomes 80.5 and then 80.
            astFuzzyLookupNode.MinSimilarity = (int)((decimal)Utility.GetSsisPropertyValue(component, "MinSimilarity", 0.0) * 100);
            astFuzzyLookupNode.Delimiters = Utility.DecodeHexToSpecialCharacters(Utility.GetSsisPropertyValue<string>(component, "Delimiters", null));
            astFuzzyLookupNode.Exhaustive = Utility.GetSsisPropertyValue(component, "Exhaustive", AstFuzzyLookupNode.ExhaustiveDefaultValue);
            astFuzzyLookupNode.WarmCaches = Utility.GetSsisPropertyValue(component, "WarmCaches", AstFuzzyLookupNode.WarmCachesDefaultValue);
            // These two flags arrive as integers; only the value 1 gives true, and a missing
            // property (default 0) gives false.
            astFuzzyLookupNode.DropExistingIndex = Utility.GetSsisPropertyValue(component, "DropExistingMatchIndex", 0) == 1;
            astFuzzyLookupNode.CopyReferenceTable = Utility.GetSsisPropertyValue(component, "CopyReferenceTable", 0) == 1;
            string tableName = Utility.GetSsisPropertyValue<string>(component, "ReferenceTableName", null);
            // The reference table is resolved by name against the node; a missing
            // ReferenceTableName is passed on as null.
            astFuzzyLookupNode.ReferenceTable = TaskResourceTranslator.GetTableReferenceResource(astFuzzyLookupNode, tableName);

            // Each connection overwrites the previous assignment, so with several connections the
            // last one's result is kept; a result that is not an OLE DB node becomes null through
            // the as cast.
            foreach (var connection in component.connections)
            {
                astFuzzyLookupNode.Connection = context.ConnectionManagerTranslator.TranslateReference(context, connection, astFuzzyLookupNode) as AstOleDbConnectionNode;
            }

            // Pass-through output columns (ColumnType 0, no CopyFromReferenceColumn), keyed by the
            // lineage ID of the input they copy. ToDictionary throws if two of them share a key,
            // for example two that both lack the property and fall back to "-1".
            var outputCols = component.outputs[0].outputColumns
                            .Where(item => Utility.GetSsisPropertyValue(item, "ColumnType", -1) == 0 && string.IsNullOrEmpty(Utility.GetSsisPropertyValue<string>(item, "CopyFromReferenceColumn", null)))
                            .ToDictionary(item => Utility.GetSsisPropertyValue(item, "SourceInputColumnLineageID", "-1"), item => item);

            foreach (InputColumn inputColumn in component.inputs[0].inputColumns)
            {
                string joinCol = Utility.GetSsisPropertyValue<string>(inputColumn, "JoinToReferenceColumn", null);

                // Only join columns are mapped, meaning those with Join usage or an explicit
                // JoinToReferenceColumn.
                if (inputColumn.UsageType == SsisUsageType.Join || joinCol != null)
                {
                    int minSim = (int)(100m * (decimal)Utility.GetSsisPropertyValue(inputColumn, "MinSimilarity", 0.0));
                    int comparisonFlags = Utility.GetSsisPropertyValue(inputColumn, "FuzzyComparisonFlags", 1);
                    int comparisonFlagsEx = Utility.GetSsisPropertyValue(inputColumn, "FuzzyComparisonFlagsEx", 0);
                    // JoinType 1 is stored as an exact match, and a missing property defaults to
                    // exact.
                    bool matchType = Utility.GetSsisPropertyValue(inputColumn, "JoinType", 1) == 1;
                    string sourceName = context.DataflowIdManager.GetOutputColumnName(inputColumn.LineageId);

                    // A full mapping is written whenever any setting differs from its default:
                    // minimum similarity 0, flags 1, extended flags 0, fuzzy match type, and a
                    // join column equal to the source name. Because an exact match alone is
                    // enough, only fuzzy columns with all defaults fall through to the branch
                    // below.
                    if (minSim != 0 || comparisonFlags != 1 || comparisonFlagsEx != 0 || matchType || (joinCol != null && sourceName != joinCol))
                    {
                        var fuzzyLookupColumnMappingNode = new AstFuzzyLookupColumnMappingNode(astFuzzyLookupNode) { ForceDisableIncrementalChangeTracking = Utility.ForceDisableIncrementalChangeTracking };

                        Utility.ApplyDescription(context, inputColumn, fuzzyLookupColumnMappingNode);
                        fuzzyLookupColumnMappingNode.MinSimilarity = minSim;
                        fuzzyLookupColumnMappingNode.MatchTypeExact = matchType;

                        // A flags value of 0 is recorded explicitly as None, the value 1 leaves
                        // the list empty, and any other value is split into individual flags.
                        if (comparisonFlags == 0)
                        {
                            fuzzyLookupColumnMappingNode.ComparisonFlags.Add(ComparisonFlags.None);
                        }
                        else if (comparisonFlags != 1)
                        {
                            Utility.ExpandComparisonFlags(comparisonFlags, fuzzyLookupColumnMappingNode.ComparisonFlags);
                        }
                        // A mask of 0 adds nothing, since no member's bits can overlap it.
                        ExpandExtendedComparisonFlags(comparisonFlagsEx, fuzzyLookupColumnMappingNode.ExtendedComparisonFlags);

                        // With no pass-through output column carrying this lineage, the input is
                        // not passed through.
                        if (!outputCols.Keys.Any(item => item.ToString(CultureInfo.InvariantCulture) == inputColumn.LineageId))
                        {
                            fuzzyLookupColumnMappingNode.PassThrough = false;
                        }

                        fuzzyLookupColumnMappingNode.SourceColumn = sourceName;

                        // The pass-through output column's name takes precedence, and otherwise
                        // the join column name is used, which may be null when the column only has
                        // Join usage.
                        if (outputCols.ContainsKey(inputColumn.LineageId))
                        {
                            fuzzyLookupColumnMappingNode.TargetColumn = outputCols[inputColumn.LineageId].Name;
                        }
                        else
                        {
                            fuzzyLookupColumnMappingNode.TargetColumn = joinCol;
                        }

                        astFuzzyLookupNode.Inputs.Add(fuzzyLookupColumnMappingNode);
                    }
                    else if (!component.outputs[0].outputColumns.Any(c => string.Equals(c.Name, sourceName, StringComparison.Ordinal) && Utility.GetSsisPropertyValue<string>(c, "SourceInputColumnLineageID", null) == inputColumn.LineageId))
                    {
                        //Mark as unused
                        var fuzzyLookupColumnMappingNode = new AstFuzzyLookupColumnMappingNode(astFuzzyLookupNode) { ForceDisableIncrementalChangeTracking = Utility.ForceDisableIncrementalChangeTracking };

                        // Reached for a default-setting join column when no output column has both
                        // the same name and this lineage ID. The column is still listed, but with
                        // pass-through off and IsUsed false.
                        Utility.ApplyDescription(context, inputColumn, fuzzyLookupColumnMappingNode);
                        fuzzyLookupColumnMappingNode.SourceColumn = sourceName;
                        fuzzyLookupColumnMappingNode.PassThrough = false;
                        fuzzyLookupColumnMappingNode.IsUsed = false;

                        astFuzzyLookupNode.Inputs.Add(fuzzyLookupColumnMappingNode);
                    }
                }
            }

            // Output columns copied from the reference table become mappings from the reference
            // column name to the output column name.
            foreach (OutputColumn outputColumn in component.outputs[0].outputColumns)
            {
                string copyFromReference = Utility.GetSsisPropertyValue<string>(outputColumn, "CopyFromReferenceColumn", null);

                if (!string.IsNullOrEmpty(copyFromReference))
                {
                    var outputMapNode = new AstDataflowColumnMappingNode(astFuzzyLookupNode) { ForceDisableIncrementalChangeTracking = Utility.ForceDisableIncrementalChangeTracking };

                    Utility.ApplyDescription(context, outputColumn, outputMapNode);
                    // The sort key position is carried over so ordering information on the output
                    // survives.
                    outputMapNode.SortKeyPosition = outputColumn.SortKeyPosition;
                    outputMapNode.SourceColumn = copyFromReference;
                    outputMapNode.TargetColumn = outputColumn.Name;

                    astFuzzyLookupNode.Outputs.Add(outputMapNode);
                }
            }

            // Runs after every mapping above has been added to Inputs, and receives the first
            // input and the mapping node type.
            DestinationUtility.ProcessUnusedColumns(astFuzzyLookupNode, astFuzzyLookupNode.Inputs, component.inputs[0], context, typeof(AstFuzzyLookupColumnMappingNode));

            return astFuzzyLookupNode;
        }

        /// <summary>
        /// Adds each enum member whose bits overlap the mask, in Enum.GetValues order. For example,
        /// with members 1 and 2, a mask of 3 adds both, and a mask of 2 adds only the second. A
        /// zero-valued member is never added.
        /// </summary>
        private static void ExpandExtendedComparisonFlags(int comparisonFlags, IList<FuzzyLookupTransformExtendedComparisonOptions> comparisonFlagsList)
        {
            foreach (FuzzyLookupTransformExtendedComparisonOptions value in Enum.GetValues(typeof(FuzzyLookupTransformExtendedComparisonOptions)))
            {
                if ((comparisonFlags & (int)value) > 0)
                {
                    comparisonFlagsList.Add(value);
                }
            }
        }
    }
}
