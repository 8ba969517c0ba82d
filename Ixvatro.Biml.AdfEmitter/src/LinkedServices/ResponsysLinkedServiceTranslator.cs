/*
 * Translates a Responsys node into an ADF linked service. It reuses the client-authentication
 * retail base and adds the service endpoint, so client credentials come from the base and only the
 * endpoint is specific to this node type.
 */
using Ixvatro.Biml.AdfEmitter.IR;
using Ixvatro.Biml.AdfEmitter.Model;
using Ixvatro.Languages.Biml.DataFactory;
using Ixvatro.Utility.Logging;

namespace Ixvatro.Biml.AdfEmitter.Translators.LinkedServices
{
    public class ResponsysLinkedServiceTranslator
    {
        internal static Model.LinkedService GetLinkedService(Context context, AstAdfResponsysLinkedServiceNode linkedServiceNode)
        {
            using var logger = LoggingManager.TryDefaultLogStart("Emit ADF LinkedService", "AstAdfResponsysLinkedServiceNode", linkedServiceNode.ScopedName);

            // The base call supplies all authentication properties, so this method adds nothing
            // credential-related.
            var linkedServiceObject = ClientAuthenticationRetailLinkedServiceBaseTranslator.GetLinkedService(context, linkedServiceNode);

            #region GeneralProperties
            // The endpoint is checked against the Responsys node's own default, not a shared one.
            linkedServiceObject.Properties.TypeProperties.AddSimple(context, "endpoint", linkedServiceNode.Endpoint, AstAdfResponsysLinkedServiceNode.EndpointDefaultValue, propertyOf: linkedServiceNode.GetType(), propertyName: nameof(linkedServiceNode.Endpoint));
            #endregion GeneralProperties

            return linkedServiceObject;
        }
    }
}
