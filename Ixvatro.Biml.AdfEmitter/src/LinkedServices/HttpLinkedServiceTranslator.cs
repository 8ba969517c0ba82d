/*
 * Builds the linked service for an HTTP connection node. It starts from the object returned by the
 * authenticated base translator, which is given the credential keys "userName" and "password". It
 * then adds the URL, the authentication type, optional certificate settings and auth headers to
 * that object's type properties and returns it. All of this runs inside a logging scope tagged
 * with the node's scoped name.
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

    /// <summary>
    /// Emits the pipeline-service definition for an HTTP connection node.
    /// </summary>
    internal class HttpLinkedServiceTranslator
    {
        internal static LinkedService GetLinkedService(Context context, AstAdfHttpLinkedServiceNode linkedServiceNode)
        {
            // The using block ends the logging scope when the method leaves it, including on the
            // return and on an exception.
            using (LoggingManager.TryDefaultLogStart(false, @"Emit ADF LinkedService", new string[] {@"AstAdfHttpLinkedServiceNode", linkedServiceNode.ScopedName}))
            {
                // Every later step adds entries to this object's TypeProperties, so the base call
                // has to run first.
                var result = AuthenticatedLinkedServiceBaseTranslator.GetLinkedService(context, linkedServiceNode, @"userName", @"password");

                // The URL and authentication type pass true as the fifth argument, while the
                // optional certificate entries pass false.
                result.Properties.TypeProperties.AddSimple(context, @"url", linkedServiceNode.Url, AstAdfHttpLinkedServiceNode.UrlDefaultValue, true, linkedServiceNode?.GetType(), @"Url");
                
                // The certificate validation flag is written only when it converts to false, so a
                // true value leaves the property out of the output.
                if (!linkedServiceNode.EnableServerCertificateValidation.ToBoolean())
                {
                    result.Properties.TypeProperties.AddSimple(context, @"enableServerCertificateValidation", linkedServiceNode.EnableServerCertificateValidation, AstAdfHttpLinkedServiceNode.EnableServerCertificateValidationDefaultValue, false, linkedServiceNode?.GetType(), @"EnableServerCertificateValidation");
                }

                result.Properties.TypeProperties.AddSimple(context, @"authenticationType", linkedServiceNode.AuthenticationType, AstAdfHttpLinkedServiceNode.AuthenticationTypeDefaultValue, true, linkedServiceNode?.GetType(), @"AuthenticationType");
                // Embedded certificate data and the certificate thumbprint are both optional and
                // written independently of the authentication type.
                result.Properties.TypeProperties.AddSimple(context, @"embeddedCertData", linkedServiceNode.EmbeddedCertData, AstAdfHttpLinkedServiceNode.EmbeddedCertDataDefaultValue, false, linkedServiceNode?.GetType(), @"EmbeddedCertData");
                result.Properties.TypeProperties.AddSimple(context, @"certThumbprint", linkedServiceNode.CertThumbprint, AstAdfHttpLinkedServiceNode.CertThumbprintDefaultValue, false, linkedServiceNode?.GetType(), @"CertThumbprint");

                // Auth headers are added after all the simple properties, under the key
                // "authHeaders".
                result.Properties.TypeProperties.AddAuthHeaders(context, @"authHeaders", linkedServiceNode.AuthHeaders);

                // The object returned is the one built by the base translator, now carrying the
                // HTTP-specific entries.
                return result;
            }
        }
    }
}
