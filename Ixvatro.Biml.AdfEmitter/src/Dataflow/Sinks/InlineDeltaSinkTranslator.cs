/*
 * Builds the script for an inline Delta sink on the common sink header directly. The location line
 * depends on the linked service: Data Lake Store Gen1 or Gen2 services get fileSystem, every other
 * service gets container, and folderPath follows either way. Compression reuses the document-sink
 * codec mapping, the delta format line is fixed, four table options follow, and optional database
 * settings come before the closing step from GetSinkScriptEnd.
 */
using System.Linq;

using Ixvatro.Biml.Extensions.ExtensionPointExecution.Adf.Signatures;

using Ixvatro.Languages.Biml.Transformation.Translator;
using Ixvatro.Languages.Biml.Transformation.Transformer;

using Ixvatro.Biml.AdfEmitter.Translators.Dataflow;
using Ixvatro.Biml.AdfEmitter.Translators.Dataflow.Sinks.SinkSettings;
using System.Text;
using Ixvatro.Languages.Biml.DataFactory;
using Ixvatro.Biml.CoreLowerer.SchemaManagement;

namespace Ixvatro.Biml.AdfEmitter.Translators.Dataflow.Sinks
{
    internal class InlineDeltaSinkTranslator
    {
        internal static string GetScript(AstAdfDataflowInlineDeltaSinkNode astAdfDataflowInlineDeltaSinkNode)
        {
            var scriptBuilder = new StringBuilder(DataflowSinkTranslator.GetScript(astAdfDataflowInlineDeltaSinkNode));
            // Only the two Data Lake linked-service node types take the fileSystem branch. A null
            // or any other LinkedService fails both is tests and falls to container.
            if (astAdfDataflowInlineDeltaSinkNode.LinkedService is AstAdfAzureDataLakeStoreGen1LinkedServiceNode
                || astAdfDataflowInlineDeltaSinkNode.LinkedService is AstAdfAzureDataLakeStoreGen2LinkedServiceNode)
            {
                scriptBuilder.AddScriptProperty("fileSystem", astAdfDataflowInlineDeltaSinkNode.FileSystem, AstAdfDataflowInlineDeltaSinkNode.FileSystemDefaultValue);
            }
            else
            {
                scriptBuilder.AddScriptProperty("container", astAdfDataflowInlineDeltaSinkNode.Container, AstAdfDataflowInlineDeltaSinkNode.ContainerDefaultValue);
            }

            scriptBuilder.AddScriptProperty("folderPath", astAdfDataflowInlineDeltaSinkNode.Folder, AstAdfDataflowInlineDeltaSinkNode.FolderDefaultValue);
            // The codec string is compared with the None name of AdfDelimitedTextCompressionCodec
            // and then mapped through the document-sink helper, so Snappy becomes snappy. A name
            // that the helper does not list passes through unchanged.
            if (astAdfDataflowInlineDeltaSinkNode.CompressionType != AdfDelimitedTextCompressionCodec.None.ToString())
            {
                var compressionCodec = InlineDocumentSinkBaseTranslator.GetCompressionType(astAdfDataflowInlineDeltaSinkNode.CompressionType);
                scriptBuilder.AddScriptProperty("compressionType", compressionCodec, required: true, quoteText: true);
                scriptBuilder.AddScriptProperty("compressionLevel", astAdfDataflowInlineDeltaSinkNode.CompressionLevel.ToString(), required: true, quoteText: true);
            }

            scriptBuilder.AppendLine("format: 'delta',");
            // vacuum is the only one of these four options passed with required: false. The other
            // three use required: true. All four use quoteText: false and an override-type
            // default.
            scriptBuilder.AddScriptProperty("vacuum", astAdfDataflowInlineDeltaSinkNode.Vacuum, AstAdfDataflowInlineDeltaSinkNode.VacuumDefaultValue, AstAdfDataflowInlineDeltaSinkNode.VacuumDataflowOverrideTypeDefaultValue, required: false, quoteText: false);
            scriptBuilder.AddScriptProperty("autoCompact", astAdfDataflowInlineDeltaSinkNode.AutoCompact, AstAdfDataflowInlineDeltaSinkNode.AutoCompactDefaultValue, AstAdfDataflowInlineDeltaSinkNode.AutoCompactDataflowOverrideTypeDefaultValue, required: true, quoteText: false);
            scriptBuilder.AddScriptProperty("optimizedWrite", astAdfDataflowInlineDeltaSinkNode.OptimizeWrite, AstAdfDataflowInlineDeltaSinkNode.OptimizeWriteDefaultValue, AstAdfDataflowInlineDeltaSinkNode.OptimizeWriteDataflowOverrideTypeDefaultValue, required: true, quoteText: false);
            scriptBuilder.AddScriptProperty("mergeSchema", astAdfDataflowInlineDeltaSinkNode.MergeSchema, AstAdfDataflowInlineDeltaSinkNode.MergeSchemaDefaultValue, AstAdfDataflowInlineDeltaSinkNode.MergeSchemaDataflowOverrideTypeDefaultValue, required: true, quoteText: false);
            // This sink reads its settings from DatabaseSinkSettings, not SinkSettings, and
            // appends them only when that property is non-null.
            if (astAdfDataflowInlineDeltaSinkNode.DatabaseSinkSettings != null)
            {
                scriptBuilder.Append(DatabaseSinkSettingsBaseTranslator.GetScript(astAdfDataflowInlineDeltaSinkNode.DatabaseSinkSettings));
            }

            return DataflowSinkTranslator.GetSinkScriptEnd(astAdfDataflowInlineDeltaSinkNode, scriptBuilder);
        }
    }
}
