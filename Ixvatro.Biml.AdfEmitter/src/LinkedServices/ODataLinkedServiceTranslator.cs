/*
 * Emits an OData linked service: the authenticated base with userName and password keys, then the
 * URL, authentication type, Azure cloud type and the node's auth headers.
 */
namespace Ixvatro.Biml.AdfEmitter.Translators.LinkedServices
{
    using BimlFileSystem = System.IO;
    using Biml;
    using Ixvatro.Biml;
    using Ixvatro.Biml.AdfEmitter;
    using Ixvatro.Biml.AdfEmitter.IR;
    using Ixvatro.Biml.AdfEmitter.IR.Templates;
    using Ixvatro.Biml.AdfEmitter.Model;
    using Ixvatro.Biml.AdfEmitter.Vdn;
    using Ixvatro.Biml.CompilerServices;
    using Ixvatro.Biml.DataFactory;
    using Ixvatro.Languages.Biml;
    using Ixvatro.Languages.Biml.DataFactory;
    using Ixvatro.Utility.Logging;
    using Validation = Ixvatro.Biml.CompilerServices.Validation;

    internal class ODataLinkedServiceTranslator
    {
        internal static LinkedService GetLinkedService(Context context, AstAdfODataLinkedServiceNode linkedServiceNode)
        {
            using (LoggingManager.TryDefaultLogStart(false, @"Emit ADF LinkedService", new string[] {@"AstAdfODataLinkedServiceNode", linkedServiceNode.ScopedName}))
            {
                // The credential keys are passed explicitly, the same pair used by the FTP and
                // HDFS translators.
                var result = AuthenticatedLinkedServiceBaseTranslator.GetLinkedService(context, linkedServiceNode, @"userName", @"password");

                // Url and authenticationType pass the flag true.
                result.Properties.TypeProperties.AddSimple(context, @"url", linkedServiceNode.Url, AstAdfODataLinkedServiceNode.UrlDefaultValue, true, linkedServiceNode?.GetType(), @"Url");
                result.Properties.TypeProperties.AddSimple(context, @"authenticationType", linkedServiceNode.AuthenticationType, AstAdfODataLinkedServiceNode.AuthenticationTypeDefaultValue, true, linkedServiceNode?.GetType(), @"AuthenticationType");
                // The cloud type's default value comes from the Azure SQL MI node class, and the
                // key passes the flag false like other optional settings.
                result.Properties.TypeProperties.AddSimple(context, @"azureCloudType", linkedServiceNode.AzureCloudType, AstAdfAzureSqlMiLinkedServiceNode.AzureCloudTypeDefaultValue, false, linkedServiceNode?.GetType(), @"AzureCloudType");

                // Auth headers are added last, after the URL and authentication type, under the
                // key "authHeaders".
                result.Properties.TypeProperties.AddAuthHeaders(context, @"authHeaders", linkedServiceNode.AuthHeaders);

                return result;
            }
        }
    }
}
