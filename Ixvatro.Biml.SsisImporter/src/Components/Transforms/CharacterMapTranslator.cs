/*
 * Converts an imported character map component into an AstCharacterMapNode, whose Columns list
 * describes each mapped column. TranslateCharacterMap builds the node, translates the first input
 * and registers the success and error outputs. It then adds one column entry for each read-write
 * input column and one for each success output column. Input-column entries rewrite a column in
 * place, while output-column entries name their source through the InputColumnLineageID property.
 * SetMappingOptions turns each column's MapFlags bit mask into a list of individual mapping
 * options for both kinds of entry.
 */
using System;
using System.Linq;
using Ixvatro.Biml.SsisEmitter.Model;
using Ixvatro.Biml.SsisEmitter.Model.Dataflow;
using Ixvatro.Biml.SsisEmitter.Translator;
using Ixvatro.Biml.SsisImporter.Translator.PlugIns;
using Ixvatro.Flow.FlowFramework.Model;
using Ixvatro.Languages.Biml;
using Ixvatro.Languages.Biml.Transformation;

namespace Ixvatro.Biml.SsisImporter.Translator.Components.Transforms
{
    internal static class CharacterMapTranslator
    {
        /// <summary>
        /// All three mapping attributes send components with any of these identifiers to the same
        /// translation.
        /// </summary>
        [ComponentTranslatorMapping("{2D9FDEDD-085F-4294-ABBA-818E2CCD0733}")]
        [ComponentTranslatorMapping("{DEC33219-BA68-4FEB-AC98-9C1B1E577A8D}")]
        [ComponentTranslatorMapping("{C86C867A-7D40-486A-8734-F0B6943A9DD4}")]

        public static AstTransformationNode Translate(Component component, IFrameworkItem parentItem, IR.Context context)
        {
            return TranslateCharacterMap(component, parentItem, context);
        }
       
        private static AstCharacterMapNode TranslateCharacterMap(Component component, IFrameworkItem parentItem, IR.Context context)
        {
            AstCharacterMapNode astCharacterMapNode = new(parentItem) { ForceDisableIncrementalChangeTracking = Utility.ForceDisableIncrementalChangeTracking };

            ComponentTranslator.Translate(context, component, astCharacterMapNode);

            astCharacterMapNode.InputPath = new AstDataflowInputPathNode(astCharacterMapNode) { ForceDisableIncrementalChangeTracking = Utility.ForceDisableIncrementalChangeTracking };
            // Only the first input is translated, and the component must have at least one input
            // or the indexer throws.
            InputPathTranslator.TranslateDataflowInputPath(component.inputs[0], astCharacterMapNode.InputPath, context);

            Output successOutput = component.outputs.FirstOrDefault(item => !item.IsErrorOut);
            // First requires an error output to exist and throws if there is none.
            Output errorOutput = component.outputs.First(item => item.IsErrorOut);

            context.DataflowIdManager.RegisterOutputPath(context, successOutput, astCharacterMapNode.OutputPath);
            context.DataflowIdManager.RegisterOutputPath(context, errorOutput, astCharacterMapNode.ErrorPath);

            // Input columns are processed before output columns, so the in-place entries come
            // before the new-column entries in Columns.
            foreach (var inputColumn in component.inputs[0].inputColumns)
            {
                ProcessInputColumn(astCharacterMapNode, inputColumn, context);
            }

            foreach (OutputColumn outputColumn in successOutput.outputColumns)
            {
                ProcessOutputColumn(astCharacterMapNode, outputColumn, context);
            }

            return astCharacterMapNode;
        }

        /// <summary>
        /// Adds an in-place entry only for read-write input columns; columns with any other usage
        /// type add nothing.
        /// </summary>
        private static void ProcessInputColumn(AstCharacterMapNode astCharacterMapNode, InputColumn inputColumn, IR.Context context)
        {
            if (inputColumn.UsageType == SsisUsageType.ReadWrite)
            {
                AstCharacterMapColumnNode astCharacterMapColumnNode = new(astCharacterMapNode) { ForceDisableIncrementalChangeTracking = Utility.ForceDisableIncrementalChangeTracking };

                // The upstream column is looked up by lineage id, and it supplies the source name
                // and the sort key position.
                OutputColumn outputColumn = context.DataflowIdManager.GetOutputColumn(inputColumn.LineageId);

                // A null or empty input name falls back to the upstream name, in which case source
                // and target are the same.
                string targetColumn = string.IsNullOrEmpty(inputColumn.Name) ? outputColumn.Name : inputColumn.Name;

                Utility.ApplyDescription(context, inputColumn, astCharacterMapColumnNode);
                SetMappingOptions(astCharacterMapColumnNode, (SsisCharacterMappingOptions)Utility.GetSsisPropertyValue(inputColumn, CustomPropertyNames.MapFlags, 0));
                astCharacterMapColumnNode.ReplaceExisting = true;
                astCharacterMapColumnNode.SortKeyPosition = outputColumn.SortKeyPosition;

                astCharacterMapColumnNode.SourceColumn = outputColumn.Name;
                astCharacterMapColumnNode.TargetColumn = targetColumn;

                astCharacterMapNode.Columns.Add(astCharacterMapColumnNode);
            }
        }

        /// <summary>
        /// Every success output column becomes an entry with ReplaceExisting set to false, unlike
        /// the in-place entries built from input columns.
        /// </summary>
        private static void ProcessOutputColumn(AstCharacterMapNode astCharacterMapNode, OutputColumn outputColumn, IR.Context context)
        {
            AstCharacterMapColumnNode astCharacterMapColumnNode = new(astCharacterMapNode) { ForceDisableIncrementalChangeTracking = Utility.ForceDisableIncrementalChangeTracking };

            Utility.ApplyDescription(context, outputColumn, astCharacterMapColumnNode);
            SetMappingOptions(astCharacterMapColumnNode, (SsisCharacterMappingOptions)Utility.GetSsisPropertyValue(outputColumn, CustomPropertyNames.MapFlags, 0));
            astCharacterMapColumnNode.ReplaceExisting = false;
            astCharacterMapColumnNode.SortKeyPosition = outputColumn.SortKeyPosition;

            // When the property is absent, the name lookup is made with the string -1.
            string inputColumnLineageId = Utility.GetSsisPropertyValue(outputColumn, "InputColumnLineageID", "-1");
            astCharacterMapColumnNode.SourceColumn = context.DataflowIdManager.GetOutputColumnName(inputColumnLineageId);
            astCharacterMapColumnNode.TargetColumn = outputColumn.Name;

            astCharacterMapNode.Columns.Add(astCharacterMapColumnNode);
        }

        /// <summary>
        /// Each defined enum value whose bits overlap the mask is converted and added, in the order
        /// Enum.GetValues returns them. For example, a mask that combines two single-bit members
        /// adds both of them.
        /// </summary>
        private static void SetMappingOptions(AstCharacterMapColumnNode astCharacterMapColumnNode, SsisCharacterMappingOptions ssisCharacterMappingOptions)
        {
            foreach (SsisCharacterMappingOptions ssisCharacterMappingOption in Enum.GetValues(typeof(SsisCharacterMappingOptions)))
            {
                // A zero-valued member never passes this test, because ANDing the mask with zero
                // always gives zero.
                if ((int)(ssisCharacterMappingOptions & ssisCharacterMappingOption) > 0)
                {
                    astCharacterMapColumnNode.MappingOptions.Add(EnumTranslator.Convert<SsisCharacterMappingOptions, CharacterMappingOptions>(ssisCharacterMappingOption));
                }
            }

            // A mask of 0, as when MapFlags is missing, matches nothing, so None is added to keep
            // the list non-empty.
            if (astCharacterMapColumnNode.MappingOptions.Count == 0)
            {
                astCharacterMapColumnNode.MappingOptions.Add(CharacterMappingOptions.None);
            }
        }
    }
}
