/*
 * Writes the file-output settings of a document sink. It emits the row URL column, the folder URL
 * column and the file pattern as expressions, then an optional list of partition file names and
 * the truncate flag.
 */
using System.Text;
using Ixvatro.Languages.Biml.DataFactory;

namespace Ixvatro.Biml.AdfEmitter.Translators.Dataflow.Sinks.SinkSettings
{
    internal class DocumentSinkSettingsTranslator
    {
        internal static string GetScript(AstAdfDataflowDocumentSinkSettingsNode sinkSettingsNode)
        {
            StringBuilder stringWriter = new StringBuilder();

            // rowUrlColumn
            stringWriter.AddScriptProperty("rowUrlColumn", sinkSettingsNode.RowUrlColumn, AstAdfDataflowDocumentSinkSettingsNode.RowUrlColumnDefaultValue, isExpression: true);

            // rowFolderUrlColumn
            stringWriter.AddScriptProperty("rowFolderUrlColumn", sinkSettingsNode.RowFolderUrlColumn, AstAdfDataflowDocumentSinkSettingsNode.RowFolderUrlColumnDefaultValue, isExpression: true);

            // filePattern
            stringWriter.AddScriptProperty("filePattern", sinkSettingsNode.FilePattern, AstAdfDataflowDocumentSinkSettingsNode.FilePatternDefaultValue, isExpression: true);

            // Partition FileNames
            if (sinkSettingsNode.PartitionFiles != null && sinkSettingsNode.PartitionFiles.Count > 0)
            {
                // Written only when the list has entries. Names are quoted as given, with a comma
                // and space between them, so a.csv and b.csv give partitionFileNames:['a.csv',
                // 'b.csv'],.
                stringWriter.Append("partitionFileNames:[");
                bool first = true;
                foreach (string partitionFileName in sinkSettingsNode.PartitionFiles)
                {
                    if (!first)
                    {
                        stringWriter.Append(", ");
                    }

                    stringWriter.Append("'" + partitionFileName + "'");
                    first = false;
                }

                stringWriter.AppendLine("],");
            }

            // truncate
            stringWriter.AddScriptProperty("truncate", 
                sinkSettingsNode.Truncate, 
                AstAdfDataflowDocumentSinkSettingsNode.TruncateDefaultValue, 
                AstAdfDataflowDocumentSinkSettingsNode.TruncateDataflowOverrideTypeDefaultValue, 
                true,
                true);

            // The result ends with truncate, which is handed to AddScriptProperty with both
            // trailing flags true, unlike the database permission flags, which pass true and
            // false.
            return stringWriter.ToString();
        }
    }
}
