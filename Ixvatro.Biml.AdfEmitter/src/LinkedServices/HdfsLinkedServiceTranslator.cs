/*
 * Emits an HDFS linked service: the authenticated base with userName and password keys, then the
 * URL and the authentication type. Each is read from the node with the node class's default value.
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

    internal class HdfsLinkedServiceTranslator
    {
        internal static LinkedService GetLinkedService(Context context, AstAdfHdfsLinkedServiceNode linkedServiceNode)
        {
            using (LoggingManager.TryDefaultLogStart(false, @"Emit ADF LinkedService", new string[] {@"AstAdfHdfsLinkedServiceNode", linkedServiceNode.ScopedName}))
            {
                // Naming the keys here replaces the ones the base picks when none are passed, as
                // in the Cassandra translator.
                var result = AuthenticatedLinkedServiceBaseTranslator.GetLinkedService(context, linkedServiceNode, @"userName", @"password");

                // Both url and authenticationType pass the flag true, the same way the FTP and
                // Cassandra translators pass host and authenticationType.
                result.Properties.TypeProperties.AddSimple(context, @"url", linkedServiceNode.Url, AstAdfHdfsLinkedServiceNode.UrlDefaultValue, true, linkedServiceNode?.GetType(), @"Url");
                result.Properties.TypeProperties.AddSimple(context, @"authenticationType", linkedServiceNode.AuthenticationType, AstAdfHdfsLinkedServiceNode.AuthenticationTypeDefaultValue, true, linkedServiceNode?.GetType(), @"AuthenticationType");

                return result;
            }
        }
    }
}
