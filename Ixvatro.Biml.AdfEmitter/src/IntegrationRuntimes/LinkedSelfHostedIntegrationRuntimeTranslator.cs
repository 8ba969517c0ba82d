/*
 * Translates a linked self-hosted integration runtime node. It first builds the shared runtime
 * model through the base translator. Then it appends a linkedInfo nested property whose contents
 * depend on the kind of the node's LinkedInfo. The work runs inside a log event keyed by the
 * node's scoped name.
 */
using Ixvatro.Biml.AdfEmitter.IR;
using Ixvatro.Biml.AdfEmitter.Model;
using Ixvatro.Languages.Biml.DataFactory;
using Ixvatro.Utility.Logging;

namespace Ixvatro.Biml.AdfEmitter.Translators.IntegrationRuntimes
{
    internal class LinkedSelfHostedIntegrationRuntimeTranslator
    {
        internal static IntegrationRuntime GetIntegrationRuntime(Context context, AstAdfLinkedSelfHostedIntegrationRuntimeNode integrationRuntimeNode)
        {
            LogEvent logEvent = null;
            try
            {
                logEvent = LoggingManager.TryDefaultLogStart(false, "Emit ADF IntegrationRuntime", nameof(AstAdfLinkedSelfHostedIntegrationRuntimeNode), integrationRuntimeNode.ScopedName);

                var integrationRuntime = IntegrationRuntimeBaseTranslator.GetIntegrationRuntime(context, integrationRuntimeNode);

                // The nested property is parented to the runtime's TypeProperties, which the base
                // call created, so it has to come after that call.
                NestedTypeProperty linkedInfo = new NestedTypeProperty(integrationRuntime.Properties.TypeProperties)
                {
                    Name = "linkedInfo"
                };

                // Only the role-based authorization kind is filled in, with the fixed type "Rbac"
                // and the node's ResourceId. Any other kind, or a null LinkedInfo, leaves
                // linkedInfo empty.
                switch (integrationRuntimeNode.LinkedInfo)
                {
                    case AstAdfRbacAuthorizationLinkedInfoNode rbacAuth:
                        linkedInfo.Properties.AddSimple(context, "authorizationType", "Rbac", isStringLiteral: true);
                        linkedInfo.Properties.AddSimple(context, "resourceId", rbacAuth.ResourceId, isStringLiteral: true);
                        break;
                    default:
                        break;
                }

                // The linkedInfo property is appended in every case, even when the switch left it
                // empty.
                integrationRuntime.Properties.TypeProperties.Properties.Add(linkedInfo);
                return integrationRuntime;
            }
            finally
            {
                logEvent.LogEnd();
            }
        }
    }
}
