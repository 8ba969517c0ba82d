using System.Runtime.InteropServices;
using System.Text.RegularExpressions;
using Ixvatro.BimlStudio.Extensions.SourceControl;
using Ixvatro.Utility.Logging;

namespace Ixvatro.Biml.Extensions.SourceControl
{
    public partial class Tf
    {
        /// <summary>
        /// Serializes commit-history reads across all instances, since the field is static.
        /// </summary>
        private static readonly object _lockObject = new object();

        /// <summary>
        /// Runs the tool with both outputs captured (never null) and workingDirectory as its working
        /// folder. useShell is accepted for the callers but not used: captured output rules out
        /// the shell. With isLoggingEnabled, the command (password masked) and its outputs go to
        /// the default log.
        /// </summary>
        private static int RunProcess(string sccName, string arguments, [Optional] bool useShell, out string outputText, [Optional] bool isLoggingEnabled, out string errorText, string workingDirectory = null)
        {
            string output = string.Empty;
            string error = string.Empty;
            int exitCode = RunProcess(sccName, arguments, true, workingDirectory, ref output, true, ref error);
            outputText = output ?? string.Empty;
            errorText = error ?? string.Empty;
            if (isLoggingEnabled)
            {
                LoggingManager.TryDefaultLogStart(true, "Tf Command", Regex.Replace(arguments, @"/login:([^,\s]*),\S*", "/login:$1,XXX"), "Exit code : " + exitCode);
                LoggingManager.TryDefaultLogStart(true, "Tf Output", outputText, errorText);
                LoggingManager.TryDefaultLogEnd("Tf Output");
            }

            return exitCode;
        }
    }
}
