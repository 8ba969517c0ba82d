/*
 * Writes Snowflake sink settings as the shared database settings followed by a fixed table-format
 * line and a fixed stage-insert line.
 */
using System.Text;
using Ixvatro.Languages.Biml.DataFactory;

namespace Ixvatro.Biml.AdfEmitter.Translators.Dataflow.Sinks.SinkSettings
{
    internal class SnowflakeSinkSettingsTranslator
    {
        public static string GetScript(AstAdfDataflowSnowflakeSinkSettingsNode settingsNode)
        {
            StringBuilder stringWriter = new StringBuilder();

            stringWriter.AppendLine(DatabaseSinkSettingsBaseTranslator.GetScript(settingsNode));
            stringWriter.AppendLine("format: 'table',");
            stringWriter.AppendLine("stageInsert: true,");

            return stringWriter.ToString();
        }
    }
}
