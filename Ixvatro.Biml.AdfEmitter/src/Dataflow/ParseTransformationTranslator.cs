/*
 * Writes a parse transformation as script text: one typed expression per parse column, then the
 * format settings, the partition settings and the output postfix with the node's name. Format
 * chooses between two branches. The delimited branch adds header, delimiter and null-value
 * properties through AddScriptProperty. The json branch writes a document form that
 * GetDocumentForm maps to its camel-case script name.
 */
namespace Ixvatro.Biml.AdfEmitter.Translators.Dataflow
{
    using System.Text;
    using Ixvatro.Languages.Biml.DataFactory;

    internal class ParseTransformationTranslator
    {
        internal static string GetScript(AstAdfDataflowParseTransformationNode transformationNode)
        {
            var inputSchemaName = transformationNode.InputStream.StreamName;
            var outputSchemaName = transformationNode.Name;

            StringBuilder sb = new StringBuilder();

            sb.Append(inputSchemaName + " parse(");

            foreach(var c in transformationNode.Columns)
            {
                // Only AstAdfDataflowParseColumnNode entries are written, and any other column
                // type is skipped without error.
                var pColumn = c as AstAdfDataflowParseColumnNode;
                if (pColumn != null)
                {
                    // A column Amount with expression x and DataType Decimal becomes Amount = x ?
                    // decimal, on its own line.
                    sb.AppendLine(pColumn.Name + " = " + pColumn.Expression + " ? " + pColumn.DataType.ToLowerInvariant() + ",");
                }
            }

            // The comparison is exact and case-sensitive against the enum name Delimited. Every
            // other value, including null, takes the json branch.
            if (transformationNode.Format == AdfDataflowParseDocumentFormat.Delimited.ToString())
            {
                sb.AppendLine("format: 'delimited',");
                DataflowExtensions.AddScriptProperty(sb, "columnNamesAsHeader", transformationNode.FirstRowAsHeader, AstAdfDataflowParseTransformationNode.FirstRowAsHeaderDefaultValue, null, true, false);
                DataflowExtensions.AddScriptProperty(sb, "columnDelimiter", transformationNode.Delimiter, AstAdfDataflowParseTransformationNode.DelimiterDefaultValue, null, false, true);
                DataflowExtensions.AddScriptProperty(sb, "nullValue", transformationNode.NullValue, AstAdfDataflowParseTransformationNode.NullValueDefaultValue, null, false, true);
            }
            else
            {
                sb.AppendLine("format: 'json',");
                sb.AppendLine($"documentForm: '{GetDocumentForm(transformationNode.DocumentForm)}'");
            }

            DataflowExtensions.AddPartitionSettings(sb, transformationNode.PartitionSettings, transformationNode.PartitionOption);
            
            DataflowExtensions.AddOutputPostfix(sb, outputSchemaName);

            return sb.ToString();
        }

        private static object GetDocumentForm(string documentForm)
        {
            // Unlisted values pass through unchanged. A null form falls to the default case and
            // interpolates as an empty string, which gives documentForm: ''.
            switch (documentForm)
            {
                case "ArrayOfDocuments":
                    return "arrayOfDocuments";
                case "DocumentPerLine":
                    return "documentPerLine";
                case "SingleDocument":
                    return "singleDocument";
                default:
                    return documentForm;
            }
        }
    }
}
