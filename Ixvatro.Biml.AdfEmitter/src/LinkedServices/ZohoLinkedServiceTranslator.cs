/*
 * Builds the ADF LinkedService model for this linked service node. The access-token retail linked
 * service base translator builds the shared content. An endpoint type property is then appended
 * and the result is returned. Both steps run inside a log event keyed by the node type and its
 * scoped name.
 */
using Ixvatro.Hadron.CoreLowerer.SchemaManagement;
using Ixvatro.Hadron.Extensions.SsisPipelineExtensions;
using Ixvatro.Languages.Biml;
using Ixvatro.Languages.Biml.ADF;
using Ixvatro.Languages.Biml.DataFactory;
using Ixvatro.Languages.Biml.Json;
using Ixvatro.Languages.Biml.Table;
using Ixvatro.Languages.Core.Globalization;
using Ixvatro.Languages.Json;
using Ixvatro.Utility.Logging;
using Ixvatro.Biml.AdfEmitter.IR;
using Ixvatro.Biml.AdfEmitter.Model;

namespace Ixvatro.Biml.AdfEmitter.Translators.LinkedServices
{
    public class ZohoLinkedServiceTranslator
    {
        internal static LinkedService GetLinkedService(Context context, AstAdfZohoLinkedServiceNode linkedServiceNode)
        {
            LogEvent logEvent = null;
            try
            {
                logEvent = LoggingManager.TryDefaultLogStart(false, "Emit ADF LinkedService", nameof(AstAdfZohoLinkedServiceNode), linkedServiceNode.ScopedName);

                // Any token-related content comes from this base, so only the endpoint is added
                // here.
                var linkedService = AccessTokenRetailLinkedServiceBaseTranslator.GetLinkedService(context, linkedServiceNode);

                // The value comes from the node's Endpoint with the node class's default constant
                // and is passed with isStringLiteral true.
                TranslatorExtensions.AddSimple(linkedService.Properties.TypeProperties, context, "endpoint", linkedServiceNode.Endpoint, AstAdfZohoLinkedServiceNode.EndpointDefaultValue, isStringLiteral: true);

                return linkedService;
            }
            finally
            {
                // Closes the log event whether the calls return or throw.
                logEvent.LogEnd();
            }
        }
    }
}
