/*
 * Emits a Cassandra linked service. It starts from the authenticated base result with the
 * credential keys chosen by that base, then adds host, port and authentication type, each read
 * from the node with the node class's default value.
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

    internal class CassandraLinkedServiceTranslator
    {
        internal static LinkedService GetLinkedService(Context context, AstAdfCassandraLinkedServiceNode linkedServiceNode)
        {
            // The log scope is labelled with the node type and its scoped name and wraps the whole
            // translation. It is disposed when the result is returned or when an exception leaves
            // the block.
            using (LoggingManager.TryDefaultLogStart(false, @"Emit ADF LinkedService", new string[] {@"AstAdfCassandraLinkedServiceNode", linkedServiceNode.ScopedName}))
            {
                // This overload is passed no property names, so the base translator decides the
                // credential keys.
                var result = AuthenticatedLinkedServiceBaseTranslator.GetLinkedService(context, linkedServiceNode);

                result.Properties.TypeProperties.AddSimple(context, @"host", linkedServiceNode.Host, AstAdfCassandraLinkedServiceNode.HostDefaultValue, true, linkedServiceNode?.GetType(), @"Host");
                result.Properties.TypeProperties.AddSimple(context, @"port", linkedServiceNode.Port, AstAdfCassandraLinkedServiceNode.PortDefaultValue, false, linkedServiceNode?.GetType(), @"Port");
                result.Properties.TypeProperties.AddSimple(context, @"authenticationType", linkedServiceNode.AuthenticationType, AstAdfCassandraLinkedServiceNode.AuthenticationTypeDefaultValue, true, linkedServiceNode?.GetType(), @"AuthenticationType");

                return result;
            }
        }
    }
}
