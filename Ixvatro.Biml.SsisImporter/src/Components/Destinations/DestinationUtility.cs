/*
 * Turns a destination component's column wiring into column mapping nodes. One path matches input
 * columns to external metadata columns and maps only renamed pairs, and it can also tag external
 * columns that nothing feeds. The other path maps input columns to their upstream output columns,
 * or to a name held in an input-column property. Both paths then call the unused-column walk,
 * which follows data flow paths upstream through synchronous outputs and adds an unused mapping
 * for each upstream column the input does not read. The two mapping methods read only the first
 * input, while the walk covers every input.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Ixvatro.Biml.SsisEmitter.Model.Dataflow;
using Ixvatro.Biml.SsisImporter.IR;
using Ixvatro.Languages.Biml;
using Ixvatro.Languages.Biml.Transformation;
using Ixvatro.Utility.Collections;
using IFrameworkItem = Ixvatro.Flow.FlowFramework.Model.IFrameworkItem;

namespace Ixvatro.Biml.SsisImporter.Translator.Components.Destinations
{
    internal class DestinationUtility
    {
        /// <summary>
        /// Expects the component to have at least one input, because inputs[0] is read with no
        /// check.
        /// </summary>
        internal static void ProcessExternalColumnMappings(AstNode parentItem, VulcanCollection<AstDataflowColumnMappingNode> columnMappingNodes, Component component, Context context)
        {
            // Keyed by upstream output column name, with the external column name as value. If two
            // input columns resolve to the same upstream name, only the last external name is
            // kept. Mapping nodes are created from this only after the annotation pass.
            var processed = new Dictionary<String, String>();
            foreach (var inputColumn in component.inputs[0].inputColumns)
            {

                // Get external metadata column by current Input column
                ExternalMetadataColumn externalMetadataColumn;
                // From the 2012 format on, input columns refer to external columns by RefId; older
                // formats use ID. Both are compared as invariant-culture text against
                // ExternalMetadataColumnId.
                if ((int)context.SsisImportOptions.SsisVersion >= (int)SsisImporter.Features.ComponentVersion.V2012)
                {
                    externalMetadataColumn = component.inputs[0].ExternalMetadataColumns.Columns.FirstOrDefault(item => item.RefId.ToString(CultureInfo.InvariantCulture) == inputColumn.ExternalMetadataColumnId);
                }
                else
                {
                    externalMetadataColumn = component.inputs[0].ExternalMetadataColumns.Columns.FirstOrDefault(item => item.ID.ToString(CultureInfo.InvariantCulture) == inputColumn.ExternalMetadataColumnId);
                }

                // The name comes from the upstream output column that has the same lineage id.
                var outputColumnName = context.DataflowIdManager.GetOutputColumnName(inputColumn.LineageId);

                // Only renames are recorded. For example, upstream CustName feeding external
                // column CustomerName records CustName to CustomerName. Matching names, or a side
                // that cannot be resolved, record nothing.
                if (externalMetadataColumn != null && outputColumnName != null && externalMetadataColumn.Name != outputColumnName)
                {
                    processed[outputColumnName] = externalMetadataColumn.Name;
                }
            }

            // Add an annotation for each unmapped external column
            if (context.SsisImportOptions.AddUnmappedExternalDestinationColumnAnnotation)
            {
                IEnumerable<ExternalMetadataColumn> unMappedExternalColumns;
                if ((int)context.SsisImportOptions.SsisVersion >= (int)SsisImporter.Features.ComponentVersion.V2012)
                {
                    // An external column counts as unmapped when no input column of the first
                    // input refers to it, using the same version-dependent id as the lookup above.
                    unMappedExternalColumns = component.inputs[0].ExternalMetadataColumns.Columns.Where(e => !component.inputs[0].inputColumns.Any(i => i.ExternalMetadataColumnId == e.RefId.ToString(CultureInfo.InvariantCulture)));
                }
                else
                {
                    unMappedExternalColumns = component.inputs[0].ExternalMetadataColumns.Columns.Where(e => !component.inputs[0].inputColumns.Any(i => i.ExternalMetadataColumnId == e.ID.ToString(CultureInfo.InvariantCulture)));
                }

                foreach (var externalColumn in unMappedExternalColumns)
                {
                    // Each unmapped column becomes a tag annotation on the node, with the external
                    // column's name as its text.
                    var annotationNode = new AstAnnotationNode(parentItem)
                    {
                        AnnotationType = AnnotationType.Tag,
                        Tag            = "Ixvatro.Biml.SsisImporter.UnmappedExternalColumn",
                        Text           = externalColumn.Name
                    };

                    parentItem.Annotations.Add(annotationNode);
                }
            }

            // Each renamed pair becomes a mapping with the upstream name as source and the
            // external name as target.
            foreach (KeyValuePair<String, String> item in processed)
            {
                var columnMappingNode = new AstDataflowColumnMappingNode(parentItem) { ForceDisableIncrementalChangeTracking = Utility.ForceDisableIncrementalChangeTracking, SourceColumn = item.Key, TargetColumn = item.Value };
                columnMappingNodes.Add(columnMappingNode);
            }

            // Unused upstream columns are appended after the renames, using the base mapping type.
            ProcessUnusedColumns(parentItem, columnMappingNodes, component, context, typeof(AstDataflowColumnMappingNode));
        }

        /// <summary>
        /// Convenience overload: the target names come from the input columns themselves.
        /// </summary>
        internal static void ProcessInputColumnMappings(IFrameworkItem parentItem, VulcanCollection<AstDataflowColumnMappingNode> columnMappingNodes, Component component, Context context)
        {
            ProcessInputColumnMappings(parentItem, columnMappingNodes, component, context, null);
        }

        /// <summary>
        /// When customTargetColumnProperty is set, it names an input-column property that holds the
        /// target name. Otherwise the input column's own name is used, falling back to the upstream
        /// name when that is empty.
        /// </summary>
        internal static void ProcessInputColumnMappings(IFrameworkItem parentItem, VulcanCollection<AstDataflowColumnMappingNode> columnMappingNodes, Component component, Context context, String customTargetColumnProperty)
        {
            foreach (var inputColumn in component.inputs[0].inputColumns)
            {
                // Input columns whose lineage id has no registered upstream output column are
                // skipped entirely.
                OutputColumn outputColumn = context.DataflowIdManager.GetOutputColumn(inputColumn.LineageId);

                if (outputColumn == null)
                {
                    continue;
                }

                String sourceColumn = outputColumn.Name;
                String targetColumn;
                if (String.IsNullOrEmpty(customTargetColumnProperty))
                {
                    targetColumn = String.IsNullOrEmpty(inputColumn.Name) ? outputColumn.Name : inputColumn.Name;
                }
                else
                {
                    // When the named property is missing, the target is null. A non-null source
                    // then differs from it, so a mapping with a null target is still added.
                    targetColumn = inputColumn.GetSsisPropertyValue<String>(customTargetColumnProperty, null);
                }

                // Same-named pairs need no mapping. For example, input Amount fed by upstream
                // Amount is skipped, while an input named Total fed by Amount maps Amount to
                // Total.
                if (sourceColumn == targetColumn)
                {
                    continue;
                }

                // SortKeyPosition is copied from the upstream column, so sort-key information
                // travels with the mapping.
                var columnMappingNode = new AstDataflowColumnMappingNode(parentItem) { ForceDisableIncrementalChangeTracking = Utility.ForceDisableIncrementalChangeTracking, SourceColumn = sourceColumn, TargetColumn = targetColumn, SortKeyPosition = outputColumn.SortKeyPosition};

                Utility.ApplyDescription(context, outputColumn, columnMappingNode);

                columnMappingNodes.Add(columnMappingNode);
            }

            // Unused upstream columns are gathered for every input of the component, not only the
            // first.
            ProcessUnusedColumns(parentItem, columnMappingNodes, component, context);
        }

        /// <summary>
        /// Overloads that take no type use the base column mapping node type.
        /// </summary>
        internal static void ProcessUnusedColumns(IFrameworkItem parentItem, IList columnMappingNodes, Component component, Context context)
        {
            ProcessUnusedColumns(parentItem, columnMappingNodes, component, context, typeof(AstDataflowColumnMappingNode));
        }

        /// <summary>
        /// Runs the walk once per input, and every run appends to the same list.
        /// </summary>
        internal static void ProcessUnusedColumns(IFrameworkItem parentItem, IList columnMappingNodes, Component component, Context context, Type columnMappingType)
        {
            foreach (Input input in component.inputs)
            {
                ProcessUnusedColumns(parentItem, columnMappingNodes, input, context, columnMappingType);
            }
        }

        internal static void ProcessUnusedColumns(IFrameworkItem parentItem, IList columnMappingNodes, Input input, Context context)
        {
            ProcessUnusedColumns(parentItem, columnMappingNodes, input, context, typeof(AstDataflowColumnMappingNode));
        }

        /// <summary>
        /// columnMappingType must be AstDataflowColumnMappingNode or a subtype with a constructor
        /// that accepts parentItem; otherwise creation or the cast below throws.
        /// </summary>
        internal static void ProcessUnusedColumns(IFrameworkItem parentItem, IList columnMappingNodes, Input input, Context context, Type columnMappingType)
        {
            // Finds the path that ends at this input. If there is none, nothing is collected and
            // no unused columns are added.
            Path path = context.CurrentPipeline.paths.FirstOrDefault(item => item.EndId == context.DataflowIdManager.GetId(context, input));

            Input currentInput = input;

            // Holds every output reached on the way upstream, nearest first.
            var currentOutput = new List<Output>();
            // Example: a destination fed by a synchronous transform, which is fed by a source. The
            // first path yields the transform's output. Its synchronous input leads to the path
            // from the source, whose output is collected next. If that output has no synchronous
            // input, the walk stops there.
            while (path != null)
            {
                string currentOutputId = path.StartId;
                var output = context.DataflowIdManager.GetOutput(currentOutputId.ToString(CultureInfo.InvariantCulture));

                if (output != null)
                {
                    currentOutput.Add(output);

                    // A missing synchronous input id ("0" in older formats) marks an asynchronous output, which starts a
                    // new buffer, so the walk stops there.
                    if (string.IsNullOrEmpty(output.SynchronousInputId) || output.SynchronousInputId == "0")
                    {
                        break;
                    }

                    // The walk moves to the input this output is synchronous with, then looks for
                    // the path that feeds that input.
                    currentInput = context.DataflowIdManager.GetInput(output.SynchronousInputId);

                    path = context.CurrentPipeline.paths.FirstOrDefault(item => item.EndId == context.DataflowIdManager.GetId(context, currentInput));
                }
                else
                {
                    // An output id that the id manager cannot resolve ends the walk.
                    path = null;
                }
            }

            foreach (Output output in currentOutput)
            {
                foreach (OutputColumn outputColumn in output.outputColumns)
                {
                    // Columns are checked against the original input, not the input reached
                    // upstream. So every collected column the destination does not read is
                    // reported.
                    if (!input.inputColumns.Any(inputColumn => inputColumn.LineageId == outputColumn.LineageId))
                    {
                        // The node type is created through reflection, so callers can get a
                        // derived mapping node. It gets only a source name, no target, and is
                        // marked as not used.
                        var columnMappingNode = (AstDataflowColumnMappingNode)Activator.CreateInstance(columnMappingType, parentItem);
                        columnMappingNode.ForceDisableIncrementalChangeTracking = Utility.ForceDisableIncrementalChangeTracking;
                        columnMappingNode.SourceColumn = outputColumn.Name;
                        columnMappingNode.IsUsed = false;
                        columnMappingNodes.Add(columnMappingNode);
                    }
                }
            }
        }
    }
}
