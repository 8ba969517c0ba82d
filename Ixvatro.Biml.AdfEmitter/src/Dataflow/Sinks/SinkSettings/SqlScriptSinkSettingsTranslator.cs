/*
 * Writes SQL-script sink settings: the shared database settings, a fixed table format, and
 * optional lists of SQL statements to run before and after the write.
 */
using System.Text;
using Ixvatro.Languages.Biml.DataFactory;

namespace Ixvatro.Biml.AdfEmitter.Translators.Dataflow.Sinks.SinkSettings
{
    internal class SqlScriptSinkSettingsTranslator
    {
        public static string GetScript(AstAdfDataflowSqlScriptSinkSettingsNode settingsNode)
        {
            StringBuilder stringWriter = new StringBuilder();

            stringWriter.AppendLine(DatabaseSinkSettingsBaseTranslator.GetScript(settingsNode));
            stringWriter.AppendLine("format: 'table',");

            // preSqlScripts
            if (settingsNode.PreSqlScripts != null && settingsNode.PreSqlScripts.Count > 0)
            {
                // Written only for a non-empty list. Each statement is quoted, and statements are
                // split by a comma and a line break rather than a comma and a space.
                stringWriter.Append($"preSQLs: [");
                bool first = true;
                foreach (string preSql in settingsNode.PreSqlScripts)
                {
                    if (!first)
                    {
                        stringWriter.AppendLine(",");
                    }

                    // We need to escape single quotes within sql
                    var escapedSql = preSql.Replace("'", @"\'");

                    // Example: select 'x' is written as 'select \'x\''. A null entry throws on
                    // Replace.
                    stringWriter.Append($"'{escapedSql}'");
                    first = false;
                }

                // Closes the list right after the last statement, ending that line with ],.
                stringWriter.AppendLine($"],");
            }

            // postSqlScripts
            if (settingsNode.PostSqlScripts != null && settingsNode.PostSqlScripts.Count > 0)
            {
                // Same layout and escaping as preSQLs, written under postSQLs.
                stringWriter.Append($"postSQLs: [");
                bool first = true;
                foreach (string postSql in settingsNode.PostSqlScripts)
                {
                    if (!first)
                    {
                        stringWriter.AppendLine(",");
                    }

                    // We need to escape single quotes within sql
                    var escapedSql = postSql.Replace("'", @"\'");

                    stringWriter.Append($"'{escapedSql}'");
                    first = false;
                }

                stringWriter.AppendLine($"],");
            }

            return stringWriter.ToString();
        }
    }
}
