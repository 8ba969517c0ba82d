/*
 * Translates a self-hosted integration runtime node by returning the shared model from the base
 * translator with nothing added. The call is wrapped in a log event named after the node type and
 * its scoped name, and the event is closed in the finally block.
 */
using Ixvatro.Biml.AdfEmitter.IR;
using Ixvatro.Biml.AdfEmitter.Model;
using Ixvatro.Languages.Biml.DataFactory;
using Ixvatro.Utility.Logging;

namespace Ixvatro.Biml.AdfEmitter.Translators.IntegrationRuntimes
{
    internal class SelfHostedIntegrationRuntimeTranslator
    {
        internal static IntegrationRuntime GetIntegrationRuntime(Context context, AstAdfSelfHostedIntegrationRuntimeNode integrationRuntimeNode)
        {
            LogEvent logEvent = null;
            try
            {
                logEvent = LoggingManager.TryDefaultLogStart(false, "Emit ADF IntegrationRuntime", nameof(AstAdfSelfHostedIntegrationRuntimeNode), integrationRuntimeNode.ScopedName);

                var integrationRuntime = IntegrationRuntimeBaseTranslator.GetIntegrationRuntime(context, integrationRuntimeNode);

                return integrationRuntime;
            }
            finally
            {
                logEvent.LogEnd();
            }
        }
    }
}
