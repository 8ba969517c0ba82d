/*
 * Emits an FTP linked service from the authenticated base with userName and password keys, then
 * adds host, port, the two SSL flags and the authentication type. The SSL and
 * certificate-validation settings are emitted only when they convert to false, so a node with both
 * enabled produces neither key.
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

    internal class FtpLinkedServiceTranslator
    {
        internal static LinkedService GetLinkedService(Context context, AstAdfFtpLinkedServiceNode linkedServiceNode)
        {
            using (LoggingManager.TryDefaultLogStart(false, @"Emit ADF LinkedService", new string[] {@"AstAdfFtpLinkedServiceNode", linkedServiceNode.ScopedName}))
            {
                // The credential keys are passed explicitly here instead of being left to the base
                // translator.
                var result = AuthenticatedLinkedServiceBaseTranslator.GetLinkedService(context, linkedServiceNode, @"userName", @"password");

                result.Properties.TypeProperties.AddSimple(context, @"host", linkedServiceNode.Host, AstAdfFtpLinkedServiceNode.HostDefaultValue, true, linkedServiceNode?.GetType(), @"Host");
                result.Properties.TypeProperties.AddSimple(context, @"port", linkedServiceNode.Port, AstAdfFtpLinkedServiceNode.PortDefaultValue, false, linkedServiceNode?.GetType(), @"Port");
                
                // When ToBoolean turns the value into true, this call is skipped entirely, so
                // enableSsl only ever appears in the output as false.
                if (!linkedServiceNode.EnableSsl.ToBoolean())
                {
                    result.Properties.TypeProperties.AddSimple(context, @"enableSsl", linkedServiceNode.EnableSsl, AstAdfFtpLinkedServiceNode.EnableSslDefaultValue, false, linkedServiceNode?.GetType(), @"EnableSsl");
                }

                // The same rule as for SSL applies: certificate validation is written only when it
                // converts to false.
                if (!linkedServiceNode.EnableServerCertificateValidation.ToBoolean())
                {
                    result.Properties.TypeProperties.AddSimple(context, @"enableServerCertificateValidation", linkedServiceNode.EnableServerCertificateValidation, AstAdfFtpLinkedServiceNode.EnableServerCertificateValidationDefaultValue, false, linkedServiceNode?.GetType(), @"EnableServerCertificateValidation");
                }

                // The authentication type is written last, after the optional flags, and is passed
                // the flag true like host.
                result.Properties.TypeProperties.AddSimple(context, @"authenticationType", linkedServiceNode.AuthenticationType, AstAdfFtpLinkedServiceNode.AuthenticationTypeDefaultValue, true, linkedServiceNode?.GetType(), @"AuthenticationType");

                return result;
            }
        }
    }
}
