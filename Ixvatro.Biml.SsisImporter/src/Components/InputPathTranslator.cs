/*
 * Translates an imported SSIS dataflow input and its columns into Biml AST input path nodes.
 * TranslateDataflowMappedInputPath and TranslateComponentInputPath both begin with
 * TranslateDataflowInputPath, which sets the shared path state, and then add their own column
 * nodes. Both look up column names from lineage IDs through the context's DataflowIdManager. The
 * mapped variant keeps only columns that rename or carry an error operation. The component variant
 * emits every column, with its dispositions, usage type and custom properties.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;
using Ixvatro.Biml.SsisEmitter.Model;
using Ixvatro.Biml.SsisEmitter.Model.Dataflow;
using Ixvatro.Biml.SsisEmitter.Translator;
using Ixvatro.Biml.SsisImporter.IR;
using Ixvatro.Languages.Biml.Script;
using Ixvatro.Languages.Biml.Transformation;

namespace Ixvatro.Biml.SsisImporter.Translator.Components
{
    internal static class InputPathTranslator
    {
        /// <summary>
        /// Mutates the node passed in and returns that same instance, so callers can chain it or
        /// ignore the return value as the other two methods do.
        /// </summary>
        internal static AstDataflowInputPathNode TranslateDataflowInputPath(Input input, AstDataflowInputPathNode astDataflowInputPathNode, Context context)
        {
            if (context.SsisImportOptions.ImportSsisNames)
                astDataflowInputPathNode.SsisName = input.Name;

            // Registers this input together with its AST node in the context's DataflowIdManager,
            // the same manager the column loops below query for names.
            context.DataflowIdManager.RegisterInputPath(context, input, astDataflowInputPathNode);

            astDataflowInputPathNode.ApplyDescription(context, input);

            return astDataflowInputPathNode;
        }

        internal static AstDataflowMappedInputPathNode TranslateDataflowMappedInputPath(Input input, AstDataflowMappedInputPathNode astDataflowMappedInputPathNode, Context context)
        {
            TranslateDataflowInputPath(input, astDataflowMappedInputPathNode, context);

            // A column gets a mapping node only when its lineage name differs from the name behind
            // its OutputColumnLineageID, or when it has an error or truncation operation; any
            // other column produces nothing.
            foreach (InputColumn inputColumn in input.inputColumns)
            {
                string sourceColumn = context.DataflowIdManager.GetOutputColumnName(inputColumn.LineageId);
                // When the property is absent, the string "-1" is passed to the name lookup.
                string lineageIdProperty = inputColumn.GetSsisPropertyValue<string>("OutputColumnLineageID", "-1");
                string targetColumn = context.DataflowIdManager.GetOutputColumnName(lineageIdProperty);

                if (sourceColumn != targetColumn || !String.IsNullOrEmpty(inputColumn.ErrorOrTruncationOperation))
                {
                    AstDataflowColumnMappingNode newColumn = new AstDataflowColumnMappingNode(astDataflowMappedInputPathNode) { ForceDisableIncrementalChangeTracking = Utility.ForceDisableIncrementalChangeTracking };
                    newColumn.ApplyDescription(context, inputColumn);
                    // An empty SSIS column name is stored as null, not as an empty string.
                    newColumn.Name = string.IsNullOrEmpty(inputColumn.Name) ? null : inputColumn.Name;
                    // Source and target are set only for a rename, so a column kept only for its
                    // error or truncation operation is added with just its description and name.
                    if (sourceColumn != targetColumn && newColumn.GetType() == typeof(AstDataflowColumnMappingNode))
                    {
                        newColumn.SourceColumn = sourceColumn;
                        newColumn.TargetColumn = targetColumn;
                    }
                    astDataflowMappedInputPathNode.Columns.Add(newColumn);
                }
            }

            return astDataflowMappedInputPathNode;
        }
                                              
        internal static AstComponentInputPathNode TranslateComponentInputPath(Input input, AstComponentInputPathNode astComponentInputPathNode, Context context)
        {
            TranslateDataflowInputPath(input, astComponentInputPathNode, context);

            astComponentInputPathNode.HasSideEffects = input.HasSideEffects;
            // With no input name, the ID formatted in the invariant culture becomes the
            // identifier, e.g. ID 42 gives "42" whatever the current culture.
            astComponentInputPathNode.Identifier = string.IsNullOrEmpty(input.Name) ? input.ID.ToString(CultureInfo.InvariantCulture) : input.Name;
            astComponentInputPathNode.ErrorOrTruncationOperation = input.ErrorOrTruncationOperation;
            astComponentInputPathNode.ErrorRowDisposition = EnumTranslator.Convert<SsisRowDisposition, ErrorRowDisposition>(input.ErrorRowDisposition);
            astComponentInputPathNode.TruncationRowDisposition = EnumTranslator.Convert<SsisRowDisposition, TruncationRowDisposition>(input.TruncationRowDisposition);

            CustomPropertyTranslator.TransformCustomProperties(context, input.properties, astComponentInputPathNode.CustomProperties, astComponentInputPathNode);

            // TranslateExternalColumns fills this dictionary, and the loop below looks entries up
            // by each column's ExternalMetadataColumnId.
            Dictionary<string, AstDataflowExternalColumnNode> externalColumnDictionary = new Dictionary<string, AstDataflowExternalColumnNode>();
            ComponentTranslator.TranslateExternalColumns(context, input.ExternalMetadataColumns.Columns, astComponentInputPathNode.ExternalColumns, astComponentInputPathNode, externalColumnDictionary);

            foreach (InputColumn inputColumn in input.inputColumns)
            {
                string sourceColumn = context.DataflowIdManager.GetOutputColumnName(inputColumn.LineageId);
                // An empty column name falls back to the source name, so the check below leaves
                // Name unset for such columns.
                string targetColumn = string.IsNullOrEmpty(inputColumn.Name) ? sourceColumn : inputColumn.Name;

                AstComponentInputColumnNode newColumn = new AstComponentInputColumnNode(astComponentInputPathNode) { ForceDisableIncrementalChangeTracking = Utility.ForceDisableIncrementalChangeTracking };

                newColumn.ApplyDescription(context, inputColumn);

                if (!String.IsNullOrEmpty(inputColumn.ErrorOrTruncationOperation))
                    newColumn.ErrorOrTruncationOperation = inputColumn.ErrorOrTruncationOperation;

                newColumn.ErrorRowDisposition = EnumTranslator.Convert<SsisRowDisposition, ErrorRowDisposition>(inputColumn.ErrorRowDisposition);

                // A missing ID, or one absent from the dictionary, leaves ExternalMetadataColumn
                // unset and is not treated as an error.
                if ((inputColumn.ExternalMetadataColumnId != null) && externalColumnDictionary.ContainsKey(inputColumn.ExternalMetadataColumnId))
                    newColumn.ExternalMetadataColumn = externalColumnDictionary[inputColumn.ExternalMetadataColumnId];

                // Name is set only when it differs from the source column, e.g. source "Amount"
                // with input name "Total" sets Name to "Total".
                if (targetColumn != sourceColumn)
                    newColumn.Name = targetColumn;

                newColumn.SourceColumn = sourceColumn;
                newColumn.TruncationRowDisposition = EnumTranslator.Convert<SsisRowDisposition, TruncationRowDisposition>(inputColumn.TruncationRowDisposition);
                newColumn.UsageType = EnumTranslator.Convert<SsisUsageType, ScriptProjectInputBufferColumnUsageType>(inputColumn.UsageType);

                CustomPropertyTranslator.TransformCustomProperties(context, inputColumn.properties, newColumn.CustomProperties, newColumn);

                // Columns are added in the order of input.inputColumns, one node per input column.
                astComponentInputPathNode.InputColumns.Add(newColumn);
            }
            
            return astComponentInputPathNode;
        }
    }
}
