/*
 * Turns a dataflow sink node into dataflow script text. GetScript writes the opening that every
 * sink shares: the input stream name, the sink( call, an optional input column list, rule-based
 * column mappings and the schema-drift and validation flags. It returns that text with the call
 * still open. GetSinkScriptEnd appends the closing shared properties, partitioning and the output
 * postfix into a builder the caller supplies, and returns that builder's whole text.
 * ConvertDataflowSink picks a sink-specific translator by the node's runtime type, and returns an
 * empty string when no case matches.
 */
using System.Text;
using Ixvatro.Languages.Biml.DataFactory;

namespace Ixvatro.Biml.AdfEmitter.Translators.Dataflow.Sinks
{
    internal static class DataflowSinkTranslator
    {
        internal static string GetScript(AstAdfDataflowDatasetSinkBaseNode sinkNode)
        {
            // The sink must have an input stream; a null InputStream throws here, before anything
            // is written.
            string inputStreamName = sinkNode.InputStream.StreamName;

            StringBuilder stringWriter = new StringBuilder();

            // Example: a stream named Cleaned opens the text as "Cleaned sink(". Nothing in this
            // method closes that parenthesis.
            stringWriter.Append($"{inputStreamName} sink(");

            // Input(Columns)
            if (sinkNode.Columns != null && sinkNode.Columns.Count > 0)
            {
                // Columns are written only when at least one is defined; a null or empty list
                // leaves out the whole input(...) block, trailing comma included.
                stringWriter.Append("input(");
                stringWriter.AddInputOutputDatasetColumns(sinkNode.Columns);
                stringWriter.AppendLine("),");
            }

            // ColumnMappings
            if (sinkNode.ColumnMappings != null && sinkNode.ColumnMappings.Count > 0)
            {
                // Mappings are written after the input block, and nothing is written for a null or
                // empty mapping list.
                stringWriter.AddRuleBaseMapping(sinkNode.ColumnMappings, true);
            }

            // allowSchemaDrift
            stringWriter.AddScriptProperty("allowSchemaDrift", 
                sinkNode.AllowSchemaDrift.ToString(), 
                AstAdfDataflowDatasetBaseNode.AllowSchemaDriftDefaultValue, 
                AstAdfDataflowDatasetBaseNode.AllowSchemaDriftDataflowOverrideTypeDefaultValue,
                true,
                false);

            // validateSchema
            stringWriter.AddScriptProperty("validateSchema", 
                sinkNode.ValidateSchema.ToString(), 
                AstAdfDataflowDatasetBaseNode.ValidateSchemaDefaultValue, 
                AstAdfDataflowDatasetBaseNode.ValidateSchemaDataflowOverrideTypeDefaultValue,
                true,
                false);

            // The result ends after validateSchema, with the sink( call still open.
            return stringWriter.ToString();
        }

        /// <summary>
        /// Writes into the caller's builder rather than a new one, so that builder is changed in
        /// place and the returned string holds everything already in it plus these closing
        /// properties.
        /// </summary>
        internal static string GetSinkScriptEnd(AstAdfDataflowDatasetSinkBaseNode sinkNode, StringBuilder builder)
        {
            // Only a second reference, not a copy, so every append below lands in the caller's
            // builder.
            StringBuilder stringWriter = builder;

            // skipDuplicateMapInputs
            stringWriter.AddScriptProperty("skipDuplicateMapInputs", 
                sinkNode.SkipDuplicateInputColumns, 
                AstAdfDataflowDatasetSinkBaseNode.SkipDuplicateInputColumnsDefaultValue, 
                AstAdfDataflowDatasetSinkBaseNode.SkipDuplicateInputColumnsDataflowOverrideTypeDefaultValue);

            // skipDuplicateMapOutputs
            stringWriter.AddScriptProperty("skipDuplicateMapOutputs", 
                sinkNode.SkipDuplicateOutputColumns.ToString(), 
                AstAdfDataflowDatasetSinkBaseNode.SkipDuplicateOutputColumnsDefaultValue, 
                AstAdfDataflowDatasetSinkBaseNode.SkipDuplicateOutputColumnsDataflowOverrideTypeDefaultValue);

            // Partitioning
            stringWriter.AddPartitionSettings(sinkNode.PartitionSettings, sinkNode.PartitionOption);

            // Output postfix
            stringWriter.AddOutputPostfix(sinkNode.Name);

            // ToString returns the full accumulated text, not just what this method appended.
            return stringWriter.ToString();
        }

        /// <summary>
        /// Dispatches on the runtime type of the node, and the first matching case wins. If one
        /// listed sink type derives from another, its case has to stay above the other's, because
        /// the compiler rejects a case that an earlier one already covers.
        /// </summary>
        internal static string ConvertDataflowSink(AstAdfDataflowDatasetSinkBaseNode sinkNode)
        {
            switch (sinkNode)
            {
                // Defined-dataset sinks are tried before all inline sinks.
                case AstAdfDataflowDefinedDatasetSinkNode definedDatasetSinkNode:
                    return DefinedDataflowDatasetSinkTranslator.GetScript(definedDatasetSinkNode);

                case AstAdfDataflowInlineAvroSinkNode avroSinkNode:
                    return InlineAvroSinkTranslator.GetScript(avroSinkNode);

                case AstAdfDataflowInlineOrcSinkNode orcSinkNode:
                    return InlineOrcSinkTranslator.GetScript(orcSinkNode);

                case AstAdfDataflowInlineDelimitedSinkNode delimitedSinkNode:
                    return InlineDelimitedTextSinkTranslator.GetScript(delimitedSinkNode);

                case AstAdfDataflowInlineJsonSinkNode jsonSinkNode:
                    return InlineJsonSinkTranslator.GetScript(jsonSinkNode);

                case AstAdfDataflowInlineAzureMySqlSinkNode inlineAzureMySqlSinkNode:
                    return InlineAzureMySqlSinkTranslator.GetScript(inlineAzureMySqlSinkNode);

                case AstAdfDataflowInlineAzureSqlMiSinkNode inlineAzureSqlMiSinkNode:
                    return InlineAzureSqlMiSinkTranslator.GetScript(inlineAzureSqlMiSinkNode);

                case AstAdfDataflowInlineAzureSqlSinkNode inlineAzureSqlSinkNode:
                    return InlineAzureSqlSinkTranslator.GetScript(inlineAzureSqlSinkNode);

                case AstAdfDataflowInlineSqlServerSinkNode inlineSqlServerSinkNode:
                    return InlineSqlServerSinkTranslator.GetScript(inlineSqlServerSinkNode);

                case AstAdfDataflowInlineSnowflakeSinkNode inlineSnowflakeSinkNode:
                    return InlineSnowflakeSinkTranslator.GetScript(inlineSnowflakeSinkNode);

                case AstAdfDataflowInlineSynapseSinkNode inlineSynapseSinkNode:
                    return InlineSynapseSinkTranslator.GetScript(inlineSynapseSinkNode);

                case AstAdfDataflowInlineAzurePostgreSqlSinkNode inlineAzurePostgreSqlSinkNode:
                    return InlineAzurePostgreSqlSinkTranslator.GetScript(inlineAzurePostgreSqlSinkNode);

                case AstAdfDataflowInlineDeltaSinkNode inlineDeltaSinkNode:
                    return InlineDeltaSinkTranslator.GetScript(inlineDeltaSinkNode);

                // Unrecognised sink types, and a null node (type patterns never match null), yield
                // an empty string rather than an error.
                default:
                    return string.Empty;
            }
        }
    }
}
