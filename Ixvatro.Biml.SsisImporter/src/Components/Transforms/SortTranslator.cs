/*
 * Converts an imported sort component into a sort node. The shared component translator fills the
 * node first, and then its input and output paths are registered. Each output column is resolved
 * through the dataflow id manager to the upstream column it sorts on, and matched to an input
 * column by lineage id. Every match becomes one entry in the node's column list, carrying sort
 * position, direction and comparison flags.
 */
using System.Linq;
using Ixvatro.Biml.SsisEmitter.Model;
using Ixvatro.Biml.SsisEmitter.Model.Dataflow;
using Ixvatro.Biml.SsisImporter.IR;
using Ixvatro.Biml.SsisImporter.Translator.PlugIns;
using Ixvatro.Flow.FlowFramework.Model;
using Ixvatro.Languages.Biml;
using Ixvatro.Languages.Biml.Transformation;

namespace Ixvatro.Biml.SsisImporter.Translator.Components.Transforms
{
    internal static class SortTranslator
    {
        /// <summary>
        /// The same translator is registered for three component identifiers, so each of them
        /// yields a sort node.
        /// </summary>
        [ComponentTranslatorMapping("{F1CEE4CE-066D-4FBE-9DC4-CD97202F3450}")]
        [ComponentTranslatorMapping("{07127A7C-164B-422A-AD1F-24BE39B4DB38}")]
        [ComponentTranslatorMapping("{5B1A3FF5-D366-4D75-AD1F-F19A36FCBEDB}")]
        public static AstTransformationNode Translate(Component component, IFrameworkItem parentItem, IR.Context context)
        {
            return TranslateSort(component, parentItem, context);
        }

        private static AstSortNode TranslateSort(Component component, IFrameworkItem parentItem, IR.Context context)
        {
            #region Variable Declarations

            // Automatic pass-through is off. Instead, the loop below lists matched output columns
            // explicitly, including ones that are not sort keys.
            var sort = new AstSortNode(parentItem)
            {
                ForceDisableIncrementalChangeTracking = Utility.ForceDisableIncrementalChangeTracking,
                AutoPassThrough = false
            };

            #endregion

            ComponentTranslator.Translate(context, component, sort);

            Utility.RegisterInputPaths(sort, component, context);
            Utility.RegisterOutputPaths(component, context, sort.OutputPath);

            sort.EliminateDuplicates = Utility.GetSsisPropertyValue(component, "EliminateDuplicates", AstSortNode.EliminateDuplicatesDefaultValue);
            sort.MaximumThreads = Utility.GetSsisPropertyValue(component, "MaximumThreads", AstSortNode.MaximumThreadsDefaultValue);
            
            // The first output and the first input are indexed directly, so the component needs at
            // least one of each. Output columns without a SortColumnId property get the fallback
            // "-1" and are skipped.
            foreach (OutputColumn column in component.outputs[0].outputColumns)
            {
                var sourceLineageId = Utility.GetSsisPropertyValue(column, "SortColumnId", "-1");
                if (sourceLineageId != "-1")
                {
                    var source = context.DataflowIdManager.GetOutputColumn(sourceLineageId);
                    // The property names the column as #{refId} from the 2012 format on, so it is matched through the column it resolves to. If no input column carries the same lineage id, the output column is dropped
                    // with no error.
                    var sortColumn = component.inputs[0].inputColumns.FirstOrDefault(item => item.LineageId == sourceLineageId || item.LineageId == source?.LineageId);
                    if (sortColumn != null)
                    {
                        // SortKeyPosition carries both rank and direction. For example, -2 gives a
                        // descending second key, 1 an ascending first key, and 0 a column that is
                        // copied but not sorted. An empty output name falls back to the resolved
                        // source column's name.
                        var sortKey = new AstSortColumnNode(sort)
                        {
                            ForceDisableIncrementalChangeTracking = Utility.ForceDisableIncrementalChangeTracking,
                            SourceColumn = source.Name,
                            TargetColumn = string.IsNullOrEmpty(column.Name) ? source.Name : column.Name,
                            SortKeyPosition = column.SortKeyPosition,
                            Sort = column.SortKeyPosition != 0,
                            SortOrder = (column.SortKeyPosition < 0 ? SortOrder.Descending : SortOrder.Ascending),
                        };

                        // Flags are read from the matched input column, not the output column, and
                        // expanded into the key's flag collection; a missing property gives 0.
                        Utility.ExpandComparisonFlags(Utility.GetSsisPropertyValue(sortColumn, "NewComparisonFlags", 0), sortKey.ComparisonFlags);
                        sort.Columns.Add(sortKey);
                    }
                }
            }

            return sort;
        }
    }
}
