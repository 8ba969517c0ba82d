/*
 * Converts an SSIS aggregate component into an AstAggregateNode. The node is created, handed to
 * the shared ComponentTranslator and registered against its inputs, and then component-level key
 * and scale properties are copied. Each SSIS output becomes an AstAggregateOutputPath with its own
 * keys and scale, and each output column becomes an AstAggregateColumnNode describing one
 * aggregation. Integer scale properties pass through TranslateAggregateTransformScale, and source
 * column names are resolved through the context's DataflowIdManager.
 */
using Ixvatro.Biml.SsisEmitter.Model.Dataflow;
using Ixvatro.Biml.SsisImporter.IR;
using Ixvatro.Biml.SsisImporter.Translator.PlugIns;
using Ixvatro.Flow.FlowFramework.Model;
using Ixvatro.Languages.Biml.Transformation;

namespace Ixvatro.Biml.SsisImporter.Translator.Components.Transforms
{
    static class AggregateTranslator
    {
        /// <summary>
        /// Translate is the public entry point, tagged with three mapping attributes; it only
        /// forwards to TranslateAggregate and widens the result to AstTransformationNode.
        /// </summary>
        [ComponentTranslatorMapping("{F40CF2A6-384A-4C57-B99C-ADAF31E51EBC}")]
        [ComponentTranslatorMapping("{9ABE8DF3-0052-42DB-8B18-2089E1D1D1B7}")]
        [ComponentTranslatorMapping("{5B201335-B360-485C-BB93-75C34E09B3D3}")]
        public static AstTransformationNode Translate(Component component, IFrameworkItem parentItem, Context context)
        {
            return TranslateAggregate(component, parentItem, context);
        }

        private static AstAggregateNode TranslateAggregate(Component component, IFrameworkItem parentItem, Context context)
        {
            var node = new AstAggregateNode(parentItem) { ForceDisableIncrementalChangeTracking = Utility.ForceDisableIncrementalChangeTracking };
            ComponentTranslator.Translate(context, component, node);
            Utility.RegisterInputPaths(node, component, context);
            node.AutoExtendFactor = Utility.GetSsisPropertyValue(component, "AutoExtendFactor", AstAggregateNode.AutoExtendFactorDefaultValue);
            node.CountDistinctKeys = Utility.GetSsisPropertyValue(component, "CountDistinctKeys", AstAggregateNode.CountDistinctKeysDefaultValue);
            // Scale properties are stored as integers, and an absent one falls back to 0, which
            // maps to Unspecified.
            node.CountDistinctScale = TranslateAggregateTransformScale(Utility.GetSsisPropertyValue(component, "CountDistinctScale", 0));
            node.GroupByKeys = Utility.GetSsisPropertyValue(component, "Keys", AstAggregateNode.GroupByKeysDefaultValue);
            node.GroupByKeyScale = TranslateAggregateTransformScale(Utility.GetSsisPropertyValue(component, "KeyScale", 0));
            // Every output is translated, so a component with several outputs yields several
            // output paths, each with grouping settings read from that output rather than from the
            // component.
            foreach (var output in component.outputs)
            {
                var outputPath = new AstAggregateOutputPath(node) { ForceDisableIncrementalChangeTracking = Utility.ForceDisableIncrementalChangeTracking };

                // The output is registered before its columns are built, which links this SSIS
                // output to the new path in the DataflowIdManager.
                context.DataflowIdManager.RegisterOutputPath(context, output, outputPath);

                Utility.ApplyDescription(context, output, outputPath);

                outputPath.GroupByKeys = Utility.GetSsisPropertyValue(output, "Keys", AstAggregateOutputPath.GroupByKeysDefaultValue);
                outputPath.GroupByKeyScale = TranslateAggregateTransformScale(Utility.GetSsisPropertyValue(output, "KeyScale", 0));

                outputPath.Name = output.Name;
                foreach (var outputColumn in output.outputColumns)
                {
                    var mapping = new AstAggregateColumnNode(node) { ForceDisableIncrementalChangeTracking = Utility.ForceDisableIncrementalChangeTracking };

                    Utility.ApplyDescription(context, outputColumn, mapping);

                    Utility.ExpandComparisonFlags(Utility.GetSsisPropertyValue(outputColumn, "AggregationComparisonFlags", 0), mapping.ComparisonFlags);

                    mapping.CountDistinctKeys = Utility.GetSsisPropertyValue(outputColumn, "CountDistinctKeys", AstAggregateColumnNode.CountDistinctKeysDefaultValue);
                    // When the column lacks CountDistinctScale, the mapping's current scale is
                    // passed as the fallback, then cast to int and run through the same 0-3
                    // mapping.
                    mapping.CountDistinctScale = TranslateAggregateTransformScale((int)Utility.GetSsisPropertyValue(outputColumn, "CountDistinctScale", mapping.CountDistinctScale));
                    // AggregationType is cast straight to the enum, so a missing property gives
                    // operation value 0.
                    mapping.Operation = (AggregateTransformOperation)Utility.GetSsisPropertyValue(outputColumn, "AggregationType", 0);

                    mapping.SortKeyPosition = outputColumn.SortKeyPosition;
                    // AggregationColumnId is an id string, defaulting to "-1", that the
                    // DataflowIdManager turns into the name of the column being aggregated.
                    mapping.SourceColumn = context.DataflowIdManager.GetOutputColumnName(Utility.GetSsisPropertyValue(outputColumn, "AggregationColumnId", "-1"));

                    // A CountAll that resolves to no source column is written as "*", so a count
                    // of all rows still carries a source column.
                    if (mapping.Operation == AggregateTransformOperation.CountAll && string.IsNullOrEmpty(mapping.SourceColumn))
                    {
                        mapping.SourceColumn = "*";
                    }

                    mapping.TargetColumn = outputColumn.Name;
                    outputPath.Columns.Add(mapping);
                }

                node.OutputPaths.Add(outputPath);
            }

            return node;
        }

        /// <summary>
        /// Maps the stored integer scale: 1, 2 and 3 give Low, Medium and High, while 0 and every
        /// other value, for example 5 or -1, give Unspecified.
        /// </summary>
        private static AggregateTransformScale TranslateAggregateTransformScale(int scale)
        {
            switch (scale)
            {
                case 0:
                    return AggregateTransformScale.Unspecified;
                case 1:
                    return AggregateTransformScale.Low;
                case 2:
                    return AggregateTransformScale.Medium;
                case 3:
                    return AggregateTransformScale.High;
                default:
                    return AggregateTransformScale.Unspecified;
            }
        }
    }
}
