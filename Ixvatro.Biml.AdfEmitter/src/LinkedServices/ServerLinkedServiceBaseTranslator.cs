/*
 * Extends the authenticated base with the node's server value. The short overload fixes the
 * credential keys to username and password. The long one forwards keys the caller chooses, which
 * the server-database chain relies on.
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

    public class ServerLinkedServiceBaseTranslator
    {
        internal static LinkedService GetLinkedService(Context context, AstAdfServerLinkedServiceBaseNode linkedServiceNode)
        {
            return GetLinkedService(context, linkedServiceNode, "username", "password");
        }
        
        /// <summary>
        /// The authenticated base adds the credentials before server is appended. The server key
        /// passes the flag false, so it differs from the database key added later in the chain.
        /// </summary>
        internal static LinkedService GetLinkedService(Context context, AstAdfServerLinkedServiceBaseNode linkedServiceNode, string usernamePropertyName, string passwordPropertyName)
        {
            var result = AuthenticatedLinkedServiceBaseTranslator.GetLinkedService(context, linkedServiceNode, usernamePropertyName, passwordPropertyName);

            result.Properties.TypeProperties.AddSimple(context, @"server", linkedServiceNode.Server, AstAdfServerLinkedServiceBaseNode.ServerDefaultValue, false, linkedServiceNode?.GetType(), @"Server");

            return result;
        }
    }
}
