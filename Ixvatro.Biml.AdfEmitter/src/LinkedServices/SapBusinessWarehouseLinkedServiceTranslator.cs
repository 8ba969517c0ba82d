/*
 * Builds an SAP Business Warehouse linked service from the server base translator, which is given
 * the property names to use for the user name and password. It then appends the system number and
 * client id as strings.
 */
using System.Globalization;
using Ixvatro.Biml.AdfEmitter.IR;
using Ixvatro.Biml.AdfEmitter.Model;
using Ixvatro.Biml.AdfEmitter.Translators.LinkedServices;
using Ixvatro.Languages.Biml.DataFactory;
using Ixvatro.Utility.Logging;

namespace Ixvatro.Biml.AdfEmitter.Translators.LinkedServices
{
    internal class SapBusinessWarehouseLinkedServiceTranslator
    {
        internal static LinkedService GetLinkedService(Context context, AstAdfSapBusinessWarehouseLinkedServiceNode linkedServiceNode)
        {
            LogEvent logEvent = null;
            try
            {
                logEvent = LoggingManager.TryDefaultLogStart(false, "Emit ADF LinkedService", new[] { nameof(AstAdfSapBusinessWarehouseLinkedServiceNode), linkedServiceNode.ScopedName });

                // "userName" and "password" are handed to the base translator as the names under
                // which it writes the credentials.
                var result = ServerLinkedServiceBaseTranslator.GetLinkedService(context, linkedServiceNode, "userName", "password");
                // Formatting with the invariant culture keeps the emitted text independent of the
                // current thread culture. Both values get a null default and string as their type.
                result.Properties.TypeProperties.AddSimple(context, "systemNumber", linkedServiceNode.SystemNumber.ToString(CultureInfo.InvariantCulture), null, true, typeof(string));
                result.Properties.TypeProperties.AddSimple(context, "clientId", linkedServiceNode.ClientId.ToString(CultureInfo.InvariantCulture), null, true, typeof(string));

                return result;
            }
            finally
            {
                logEvent.LogEnd();
            }
        }
    }
}
