/*
 * Writes the shared prefix for inline sources that name a table, adding tableName and schemaName
 * to the common text from DataflowSourceTranslator.GetScript. The PostgreSQL, managed-instance and
 * Azure SQL translators build on its result. It also maps compression enum values to their script
 * spellings, and throws on values it does not list.
 */
using System.ComponentModel;
using System.Linq;
using System.Text;
using Ixvatro.Biml.Extensions;
using Ixvatro.Languages.Biml;
using Ixvatro.Languages.Biml.DataFactory;
using Ixvatro.Languages.Biml.DataFactory.Extensions;

namespace Ixvatro.Biml.AdfEmitter.Translators.Dataflow.Sources
{
    public class InlineTableSchemaSourceBaseTranslator
    {
        /// <summary>
        /// Appending the prefix gives the same text as passing it to the StringBuilder constructor.
        /// Both location properties are passed as escaped values with no override-type default.
        /// </summary>
        internal static string GetScript(AstAdfDataflowInlineTableSchemaSourceBaseNode astAdfDataflowInlineTableSchemaSourceBaseNode)
        {
            StringBuilder strBuilder = new StringBuilder();
            strBuilder.Append(DataflowSourceTranslator.GetScript(astAdfDataflowInlineTableSchemaSourceBaseNode));

            strBuilder.AddScriptProperty("tableName", astAdfDataflowInlineTableSchemaSourceBaseNode.Table, AstAdfDataflowInlineTableSchemaSourceBaseNode.TableDefaultValue, null, hasEscapedValue: true);
            strBuilder.AddScriptProperty("schemaName", astAdfDataflowInlineTableSchemaSourceBaseNode.Schema, AstAdfDataflowInlineTableSchemaSourceBaseNode.SchemaDefaultValue, null, hasEscapedValue: true);
            
            return strBuilder.ToString();
        }
        
        /// <summary>
        /// Enum counterpart of InlineDocumentSourceBaseTranslator.GetCompressionType, with the same
        /// spellings. Any value without a case, including None, throws InvalidEnumArgumentException
        /// instead of being returned unchanged, so a caller has to rule out None before calling.
        /// </summary>
        internal static string GetCompressionType(AdfDelimitedTextCompressionCodec compressionType)
        {
            switch (compressionType)
            {
                case AdfDelimitedTextCompressionCodec.BZip2:
                    return "bzip2";
                case AdfDelimitedTextCompressionCodec.Deflate:
                    return "deflate";
                case AdfDelimitedTextCompressionCodec.Gzip:
                    return "gzip";
                case AdfDelimitedTextCompressionCodec.Lz4:
                    return "lz4";
                case AdfDelimitedTextCompressionCodec.Snappy:
                    return "snappy";
                case AdfDelimitedTextCompressionCodec.Tar:
                    return "tar";
                case AdfDelimitedTextCompressionCodec.TarGZip:
                    return "TarGZip";
                case AdfDelimitedTextCompressionCodec.ZipDeflate:
                    return "ZipDeflate";
                default:
                    throw new InvalidEnumArgumentException($"This is not a valid value of {nameof(AdfDelimitedTextCompressionCodec)} enum type");
            }
        }
    }
}
