/*
 * Emits the Google BigQuery linked service. It takes the object built by the Google base
 * translator and adds a client id, the project, any additional projects and the Drive-scope flag.
 * The work is wrapped in a log event that closes in the finally block.
 */
using Ixvatro.Biml.AdfEmitter.IR;
using Ixvatro.Biml.AdfEmitter.Model;
using Ixvatro.Languages.Biml.DataFactory;
using Ixvatro.Utility.Logging;

namespace Ixvatro.Biml.AdfEmitter.Translators.LinkedServices
{
    public class GoogleBigQueryLinkedServiceTranslator
    {
        internal static LinkedService GetLinkedService(Context context, AstAdfGoogleBigQueryLinkedServiceNode linkedServiceNode)
        {
            LogEvent logEvent = null;
            try
            {
                logEvent = LoggingManager.TryDefaultLogStart(false, "Emit ADF LinkedService", $"{nameof(AstAdfGoogleBigQueryLinkedServiceNode)}", linkedServiceNode.ScopedName);
                LinkedService linkedService = GoogleLinkedServiceBaseTranslator.GetLinkedService(context, linkedServiceNode);
                // The output name is clientID with a capital D. Its default comes from the
                // client-authentication retail node type rather than from the BigQuery node type.
                // It is passed as optional.
                linkedService.Properties.TypeProperties.AddSimple(context, "clientID", linkedServiceNode.ClientId, AstAdfClientAuthenticationRetailLinkedServiceBaseNode.ClientIdDefaultValue, false, linkedServiceNode?.GetType(), "ClientId");
                // Only project is required. additionalProjects and requestGoogleDriveScope below
                // are optional.
                linkedService.Properties.TypeProperties.AddSimple(context, "project", linkedServiceNode.Project, AstAdfGoogleBigQueryLinkedServiceNode.ProjectDefaultValue, true, linkedServiceNode?.GetType(), "Project");
                linkedService.Properties.TypeProperties.AddSimple(context, "additionalProjects", linkedServiceNode.AdditionalProjects, AstAdfGoogleBigQueryLinkedServiceNode.AdditionalProjectsDefaultValue, false, linkedServiceNode?.GetType(), "AdditionalProjects");
                linkedService.Properties.TypeProperties.AddSimple(context, "requestGoogleDriveScope", linkedServiceNode.RequestGoogleDriveScope, AstAdfGoogleBigQueryLinkedServiceNode.RequestGoogleDriveScopeDefaultValue, false, linkedServiceNode?.GetType(), "RequestGoogleDriveScope");
                return linkedService;
            }
            finally
            {
                logEvent.LogEnd();
            }
        }
    }
}
