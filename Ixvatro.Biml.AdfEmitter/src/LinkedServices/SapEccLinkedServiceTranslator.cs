/*
 * Translates an SAP ECC node into an ADF linked service. It uses the authenticated base
 * translator, passing the JSON names for the credentials, and then adds the service URL.
 */
using Ixvatro.Biml.AdfEmitter.IR;
using Ixvatro.Biml.AdfEmitter.Model;
using Ixvatro.Languages.Biml.DataFactory;
using Ixvatro.Utility.Logging;

namespace Ixvatro.Biml.AdfEmitter.Translators.LinkedServices
{
    internal class SapEccLinkedServiceTranslator
    {
        internal static Model.LinkedService GetLinkedService(Context context, AstAdfSapEccLinkedServiceNode linkedServiceNode)
        {
            using var logger = LoggingManager.TryDefaultLogStart("Emit ADF LinkedService", "AstAdfSapEccLinkedServiceNode", linkedServiceNode.ScopedName);

            // The strings "username" and "password" are the property names the base translator
            // uses for the node's credentials, so changing them changes the emitted JSON keys.
            var linkedServiceObject = AuthenticatedLinkedServiceBaseTranslator.GetLinkedService(context, linkedServiceNode, "username", "password");

            #region GeneralProperties
            // The URL is added after the credentials, so it follows them in the property list.
            linkedServiceObject.Properties.TypeProperties.AddSimple(context, "url", linkedServiceNode.Url, AstAdfSapEccLinkedServiceNode.UrlDefaultValue, propertyOf: linkedServiceNode.GetType(), propertyName: nameof(linkedServiceNode.Url));
            #endregion GeneralProperties

            return linkedServiceObject;
        }
    }
}
