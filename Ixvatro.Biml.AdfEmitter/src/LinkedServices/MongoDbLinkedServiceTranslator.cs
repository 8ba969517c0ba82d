/*
 * Emits a MongoDB linked service through the server-database chain. That chain adds credentials
 * under username and password, then the server, then the database under the key databaseName. This
 * method then adds port, authentication type and authentication source.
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

    internal class MongoDbLinkedServiceTranslator
    {
        internal static LinkedService GetLinkedService(Context context, AstAdfMongoDbLinkedServiceNode linkedServiceNode)
        {
            using (LoggingManager.TryDefaultLogStart(false, @"Emit ADF LinkedService", new string[] {@"AstAdfMongoDbLinkedServiceNode", linkedServiceNode.ScopedName}))
            {
                // Passing databaseName overrides the default key database, so the node's Database
                // value is written as databaseName.
                var result = ServerDatabaseLinkedServiceBaseTranslator.GetLinkedService(context, linkedServiceNode, "databaseName");

                // Port passes the flag false, while authenticationType on the next line passes
                // true.
                result.Properties.TypeProperties.AddSimple(context, @"port", linkedServiceNode.Port, AstAdfMongoDbLinkedServiceNode.PortDefaultValue, false, linkedServiceNode?.GetType(), @"Port");
                result.Properties.TypeProperties.AddSimple(context, @"authenticationType", linkedServiceNode.AuthenticationType, AstAdfMongoDbLinkedServiceNode.AuthenticationTypeDefaultValue, true, linkedServiceNode?.GetType(), @"AuthenticationType");
                // AuthSource is the last key and passes false, like port.
                result.Properties.TypeProperties.AddSimple(context, @"authSource", linkedServiceNode.AuthSource, AstAdfMongoDbLinkedServiceNode.AuthSourceDefaultValue, false, linkedServiceNode?.GetType(), @"AuthSource");

                return result;
            }
        }
    }
}
