/*
 * Turns a Biml data flow source node into the text of a data flow script source(...) call.
 * GetScript writes the part that all source kinds share: the opening, an optional output column
 * list and four common properties. The kind-specific translators start from that text and append
 * their own properties. ConvertDataflowSource picks a translator by the node's runtime type and
 * returns its text, or an empty string when no listed type matches.
 */
using System;
using System.ComponentModel;
using System.Linq;
using System.Text;
using Ixvatro.Biml.Extensions;
using Ixvatro.Languages.Biml;
using Ixvatro.Languages.Biml.DataFactory;
using Ixvatro.Languages.Biml.DataFactory.Extensions;

namespace Ixvatro.Biml.AdfEmitter.Translators.Dataflow.Sources
{
    internal static class DataflowSourceTranslator
    {
        /// <summary>
        /// Returns only a prefix of the script, starting with "source(". Callers build on this text
        /// by appending their own properties and, last of all, the output postfix, so the text is
        /// not a complete call on its own.
        /// </summary>
        internal static string GetScript(AstAdfDataflowDatasetSourceBaseNode sourceNode)
        {
            StringBuilder strBuilder = new StringBuilder();
            strBuilder.Append("source(");
            // The output(...) block is written only when the node has at least one column. With
            // zero columns the text goes straight from "source(" to the properties. The ")," after
            // the column list separates that block from them.
            if (sourceNode.Columns.Count > 0)
            {
                strBuilder.AppendLine("output(");
                strBuilder.AddInputOutputDatasetColumns(sourceNode.Columns);
                strBuilder.AppendLine("),");
            }

            // The two schema properties pass the node's value with both its plain default and its
            // override-type default. Unlike the two calls below, they leave hasEscapedValue at the
            // helper's own default.
            strBuilder.AddScriptProperty("allowSchemaDrift", sourceNode.AllowSchemaDrift, AstAdfDataflowDatasetBaseNode.AllowSchemaDriftDefaultValue, AstAdfDataflowDatasetBaseNode.AllowSchemaDriftDataflowOverrideTypeDefaultValue);
            strBuilder.AddScriptProperty("validateSchema", sourceNode.ValidateSchema, AstAdfDataflowDatasetBaseNode.ValidateSchemaDefaultValue, AstAdfDataflowDatasetBaseNode.ValidateSchemaDataflowOverrideTypeDefaultValue);
            // limit and inferDriftedColumnTypes are passed with hasEscapedValue: false, while the
            // string location properties added by the inline translators pass true.
            strBuilder.AddScriptProperty("limit", sourceNode.RowsLimit, AstAdfDataflowDatasetSourceBaseNode.RowsLimitDefaultValue, AstAdfDataflowDatasetSourceBaseNode.RowsLimitDataflowOverrideTypeDefaultValue, hasEscapedValue: false);
            strBuilder.AddScriptProperty("inferDriftedColumnTypes", sourceNode.InferDriftedColumnTypes, AstAdfDataflowDatasetSourceBaseNode.InferDriftedColumnTypesDefaultValue, AstAdfDataflowDatasetSourceBaseNode.InferDriftedColumnTypesDataflowOverrideTypeDefaultValue, hasEscapedValue: false);

            return strBuilder.ToString();
        }

        /// <summary>
        /// Dispatches on runtime type and returns the script from the first match. An is-test also
        /// succeeds for derived types, so a node type that derives from another listed type must be
        /// tested before it. Otherwise it would get the base type's script.
        /// </summary>
        internal static string ConvertDataflowSource(AstAdfDataflowDatasetSourceBaseNode sourceNode)
        {
            if (sourceNode is AstAdfDataflowDefinedDatasetSourceNode datasetSource)
                return DefinedDataflowDatasetSourceTranslator.GetScript(datasetSource);

            if (sourceNode is AstAdfDataflowInlineAvroSourceNode avroSource)
                return InlineAvroSourceTranslator.GetScript(avroSource);

            if (sourceNode is AstAdfDataflowInlineOrcSourceNode orcSource)
                return InlineOrcSourceTranslator.GetScript(orcSource);

            if (sourceNode is AstAdfDataflowInlineDelimitedSourceNode textSource)
                return InlineDelimitedTextSourceTranslator.GetScript(textSource);

            if (sourceNode is AstAdfDataflowInlineJsonSourceNode jsonSource)
                return InlineJsonSourceTranslator.GetScript(jsonSource);

            if (sourceNode is AstAdfDataflowInlineExcelSourceNode excelSource)
                return InlineExcelSourceTranslator.GetScript(excelSource);

            if (sourceNode is AstAdfDataflowInlineAzureMySqlSourceNode azureMySqlSource)
                return InlineAzureMySqlSourceTranslator.GetScript(azureMySqlSource);

            // The managed-instance check comes before the Azure SQL check. If one of these node
            // types derives from the other, the derived one has to stay first for this chain to
            // reach its own translator.
            if (sourceNode is AstAdfDataflowInlineAzureSqlMiSourceNode azureSqlMiSource)
                return InlineAzureSqlMiSourceTranslator.GetScript(azureSqlMiSource);
            
            if (sourceNode is AstAdfDataflowInlineAzureSqlSourceNode azureSqlSource)
                return InlineAzureSqlSourceTranslator.GetScript(azureSqlSource);

            if (sourceNode is AstAdfDataflowInlineSqlServerSourceNode sqlServerSource)
                return InlineSqlServerSourceTranslator.GetScript(sqlServerSource);

            if (sourceNode is AstAdfDataflowInlineSnowflakeSourceNode snowflakeSource)
                return InlineSnowflakeSourceTranslator.GetScript(snowflakeSource);

            if (sourceNode is AstAdfDataflowInlineSynapseSourceNode synapseSource)
                return InlineSynapseSourceTranslator.GetScript(synapseSource);
            
            if (sourceNode is AstAdfDataflowInlineAzurePostgreSqlSourceNode azurePostgreSqlSource)
                return InlineAzurePostgreSqlSourceTranslator.GetScript(azurePostgreSqlSource);

            if (sourceNode is AstAdfDataflowInlineDeltaSourceNode deltaSource)
                return InlineDeltaSourceTranslator.GetScript(deltaSource);

            if (sourceNode is AstAdfDataflowInlineXmlSourceNode xmlSource)
                return InlineXmlSourceTranslator.GetScript(xmlSource);

            // A node of any other type, or a null node, yields an empty string rather than an
            // exception, so that source contributes no text to the script.
            return string.Empty;
        }
        
        /// <summary>
        /// Maps each isolation level to its upper-case script keyword. Any value outside the five
        /// listed members, such as an integer cast to the enum, throws
        /// InvalidEnumArgumentException.
        /// </summary>
        private static string GetIsolationLevel(AdfDataflowSourceIsolationLevel isolationLevel)
        {
            switch (isolationLevel)
            {
                case AdfDataflowSourceIsolationLevel.ReadUncommitted:
                    return "READ_UNCOMMITTED";
                case AdfDataflowSourceIsolationLevel.ReadCommitted:
                    return "READ_COMMITTED";
                case AdfDataflowSourceIsolationLevel.RepeatableRead:
                    return "REPEATABLE_READ";
                case AdfDataflowSourceIsolationLevel.Serializable:
                    return "SERIALIZABLE";
                case AdfDataflowSourceIsolationLevel.None:
                    return "NONE";
                default:
                    throw new InvalidEnumArgumentException($"This is not a valid value of {nameof(AdfDataflowSourceIsolationLevel)} enum type");
            }
        }
    }
}
