/*
 * Extends the server base by adding the node's database under a key the caller chooses. The short
 * overload uses the key database, while the MongoDB translator passes databaseName instead.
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

    public class ServerDatabaseLinkedServiceBaseTranslator
    {
        internal static LinkedService GetLinkedService(Context context, AstAdfServerDatabaseLinkedServiceBaseNode linkedServiceNode)
        {
            return GetLinkedService(context, linkedServiceNode, "database");
        }

        /// <summary>
        /// The server base runs first, so the credentials and server come before the database key.
        /// The database passes the flag true, where the server passes false.
        /// </summary>
        internal static LinkedService GetLinkedService(Context context, AstAdfServerDatabaseLinkedServiceBaseNode linkedServiceNode, string databasePropertyName)
        {
            var result = ServerLinkedServiceBaseTranslator.GetLinkedService(context, linkedServiceNode);

            result.Properties.TypeProperties.AddSimple(context, databasePropertyName, linkedServiceNode.Database, AstAdfServerDatabaseLinkedServiceBaseNode.DatabaseDefaultValue, true, linkedServiceNode?.GetType(), @"Database");

            return result;
        }
    }
}
