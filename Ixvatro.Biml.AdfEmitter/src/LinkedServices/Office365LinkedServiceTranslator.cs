/*
 * Emits an Office 365 linked service through the service principal base translator, which writes
 * the tenant under "servicePrincipalTenantId" instead of its default "tenant" key. The Office 365
 * tenant is then added under "office365TenantId", inside a logging span closed in the finally
 * block.
 */
using Ixvatro.Biml.AdfEmitter.Translators;
using Ixvatro.Biml.AdfEmitter.IR;
using Ixvatro.Biml.AdfEmitter.Model;
using Ixvatro.Utility.Logging;
using Ixvatro.Languages.Biml.DataFactory;

namespace Ixvatro.Biml.AdfEmitter.Translators.LinkedServices
{
    public class Office365LinkedServiceTranslator
    {
        internal static LinkedService GetLinkedService(Context context, AstAdfOffice365LinkedServiceNode linkedServiceNode)
        {
            LogEvent logan = LoggingManager.TryDefaultLogStart(false, "Emit ADF LinkedService", new[] { "AstAdfOffice365LinkedServiceNode", linkedServiceNode.ScopedName });
            try
            {
                // The node carries two tenant values: Tenant goes under servicePrincipalTenantId
                // and Office365Tenant under office365TenantId.
                LinkedService linkedService = ServicePrincipalLinkedServiceBaseTranslator.GetLinkedService(context, linkedServiceNode, "servicePrincipalTenantId");

                linkedService.Properties.TypeProperties.AddSimple(context, "office365TenantId", linkedServiceNode.Office365Tenant, AstAdfOffice365LinkedServiceNode.Office365TenantDefaultValue, true, linkedServiceNode?.GetType(), nameof(linkedServiceNode.Office365Tenant));

                return linkedService;
            }
            finally
            {
                logan.LogEnd();
            }
        }
    }
}
