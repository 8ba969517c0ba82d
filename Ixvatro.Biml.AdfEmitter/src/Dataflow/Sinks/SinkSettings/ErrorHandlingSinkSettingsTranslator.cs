/*
 * Writes the error-handling options of a SQL sink on top of the full SQL script settings. These
 * options cover whether rejected rows are output, whether errors still report success, where
 * rejected data goes, which error mode applies and, for stop-on-first-error, whether rows commit
 * as one transaction. GetErrorHandlingOption turns the node's mode name into the spelling the
 * script uses.
 */
using System.Text;
using Ixvatro.Languages.Biml.DataFactory;

namespace Ixvatro.Biml.AdfEmitter.Translators.Dataflow.Sinks.SinkSettings
{
    internal class ErrorHandlingSinkSettingsTranslator
    {
        public static string GetScript(AstAdfDataflowErrorHandlingSinkSettingsNode settingsNode)
        {
            StringBuilder stringWriter = new StringBuilder();

            // Starts with the SQL script output, which itself starts with the shared database
            // settings, so this block holds all three layers in that order.
            stringWriter.AppendLine(SqlScriptSinkSettingsTranslator.GetScript(settingsNode));

            // outputRejectedData
            stringWriter.AddScriptProperty("outputRejectedData",
                settingsNode.OutputRejectedData,
                AstAdfDataflowErrorHandlingSinkSettingsNode.OutputRejectedDataDefaultValue,
                AstAdfDataflowErrorHandlingSinkSettingsNode.OutputRejectedDataDataflowOverrideTypeDefaultValue,
                true,
                false);

            // reportSuccessOnError
            stringWriter.AddScriptProperty("reportSuccessOnError",
                settingsNode.ReportSuccessOnError,
                AstAdfDataflowErrorHandlingSinkSettingsNode.ReportSuccessOnErrorDefaultValue,
                AstAdfDataflowErrorHandlingSinkSettingsNode.ReportSuccessOnErrorDataflowOverrideTypeDefaultValue,
                true,
                false);

            // rejectedData_container
            stringWriter.AddScriptProperty("rejectedData_container", settingsNode.RejectedContainer, AstAdfDataflowErrorHandlingSinkSettingsNode.RejectedContainerDefaultValue, isExpression: true);

            // rejectedData_folder
            stringWriter.AddScriptProperty("rejectedData_folder", settingsNode.RejectedFolder, AstAdfDataflowErrorHandlingSinkSettingsNode.RejectedFolderDefaultValue, isExpression: true);

            // errorHandlingOption
            stringWriter.AddScriptProperty("errorHandlingOption", GetErrorHandlingOption(settingsNode.ErrorRowHandling), null, null, true, true);

            // transactionCommit
            if (settingsNode.ErrorRowHandling == nameof(AdfErrorRowHandling.StopOnFirstError))
            {
                // Written only for the stop-on-first-error mode. The boolean is lowercased, so
                // True becomes true, and the two null arguments supply no default or override
                // default.
                stringWriter.AddScriptProperty("transactionCommit", settingsNode.TransactionCommit.ToString().ToLowerInvariant(), null, null, true, true);
            }

            return stringWriter.ToString();
        }

        /// <summary>
        /// Maps the enum member names AllErrors and StopOnFirstError to allErrors and
        /// stopOnFirstError. Any other string, null included, is returned unchanged.
        /// </summary>
        private static string GetErrorHandlingOption(string errorRowHandling)
        {
            switch (errorRowHandling)
            {
                case nameof(AdfErrorRowHandling.AllErrors):
                    return "allErrors";

                case nameof(AdfErrorRowHandling.StopOnFirstError):
                    return "stopOnFirstError";

                default:
                    return errorRowHandling;
            }
        }
    }
}
