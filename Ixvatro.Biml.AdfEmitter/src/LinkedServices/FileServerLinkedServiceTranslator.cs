/*
 * Emits a file server linked service: the authenticated base result with credentials under the
 * keys userId and password, plus the host.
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

    internal class FileServerLinkedServiceTranslator
    {
        internal static LinkedService GetLinkedService(Context context, AstAdfFileServerLinkedServiceNode linkedServiceNode)
        {
            using (LoggingManager.TryDefaultLogStart(false, @"Emit ADF LinkedService", new string[] {@"AstAdfFileServerLinkedServiceNode", linkedServiceNode.ScopedName}))
            {
                // The FTP, HDFS and OData translators pass userName as the user key; this one
                // passes userId.
                var result = AuthenticatedLinkedServiceBaseTranslator.GetLinkedService(context, linkedServiceNode, @"userId", @"password");

                // Host is passed the flag true, as host and URL are in the other translators here,
                // while optional values such as port pass false.
                result.Properties.TypeProperties.AddSimple(context, @"host", linkedServiceNode.Host, AstAdfFileServerLinkedServiceNode.HostDefaultValue, true, linkedServiceNode?.GetType(), @"Host");

                return result;
            }
        }
    }
}
