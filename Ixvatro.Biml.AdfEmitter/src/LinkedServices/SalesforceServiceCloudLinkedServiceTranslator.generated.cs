using Ixvatro.Biml.AdfEmitter.IR;
using Ixvatro.Biml.AdfEmitter.Model;
using Ixvatro.Languages.Biml.DataFactory;
using Ixvatro.Utility.Logging;
using System.Xml.Serialization;
using System.Windows.Markup;
using Ixvatro.Languages.Biml;

namespace Ixvatro.Biml.AdfEmitter.Translators.LinkedServices
{
    /// <summary>
    /// Translates LinkedService of <see cref="AstAdfSalesforceServiceCloudLinkedServiceNode"/> into the format required by the data factory API
    /// </summary>
    internal class SalesforceServiceCloudLinkedServiceTranslator
    {
        /// <summary>
        /// Translates the <see cref="AstAdfSalesforceServiceCloudLinkedServiceNode"/> into the subset of ARM template required by the API call
        /// </summary>
        /// <param name="linkedServiceNode"><see cref="AdfAstNode{AstAdfSalesforceServiceCloudLinkedServiceNode}"/> to be translated</param>
        internal static LinkedService GetLinkedService(Context context, AstAdfSalesforceServiceCloudLinkedServiceNode linkedServiceNode)
        {
            // Stays null until the log start returns, so the finally block depends on
            // TryDefaultLogStart having assigned it.
            LogEvent logEvent = null;
            try
            {
                logEvent = LoggingManager.TryDefaultLogStart(
                    false, 
                    "Emit ADF LinkedService",
                    nameof(AstAdfSalesforceServiceCloudLinkedServiceNode),
                    linkedServiceNode.ScopedName
                );
                // Service Cloud reuses the whole Salesforce base and only adds the extended
                // properties below.
                var serviceProperties=SalesforceLinkedServiceBaseTranslator.GetLinkedService(context, linkedServiceNode);
// Passed false, so extended properties are optional and compared against the node type's default
// value.
serviceProperties.Properties.TypeProperties.AddSimple(context, "extendedProperties", linkedServiceNode.ExtendedProperties, AstAdfSalesforceServiceCloudLinkedServiceNode.ExtendedPropertiesDefaultValue, false, linkedServiceNode?.GetType(), "ExtendedProperties");
                return serviceProperties;
            }
            finally
            {
                // Runs whether the translation returns or throws, so every log start gets a
                // matching end.
                logEvent.LogEnd();
            }
        }

    }
}
