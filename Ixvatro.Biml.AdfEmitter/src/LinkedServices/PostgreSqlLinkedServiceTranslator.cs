/*
 * Builds a PostgreSQL linked service from the generic base translator. It writes credentials, a
 * fixed "Basic" authentication type, and the server, database and port. SslMode text is turned
 * into its numeric form by GetSslMode before it is emitted. Logging brackets the work.
 */
using System;
using Ixvatro.Biml.AdfEmitter.IR;
using Ixvatro.Biml.AdfEmitter.Model;
using Ixvatro.Biml.AdfEmitter.Translators.LinkedServices;
using Ixvatro.Languages.Biml.DataFactory;
using Ixvatro.Utility.Logging;

namespace Ixvatro.Biml.AdfEmitter.Translators.LinkedServices
{
    internal class PostgreSqlLinkedServiceTranslator
    {
        internal static LinkedService GetLinkedService(Context context, AstAdfPostgreSqlLinkedServiceNode linkedServiceNode)
        {
            LogEvent logEvent = null;
            try
            {
                logEvent = LoggingManager.TryDefaultLogStart(false, "Emit ADF LinkedService", new[] { nameof(AstAdfPostgreSqlLinkedServiceNode), linkedServiceNode.ScopedName });

                var result = LinkedServiceBaseTranslator.GetLinkedService(context, linkedServiceNode);
                // The user name default is read from AstAdfAuthenticatedLinkedServiceBaseNode,
                // while the defaults below come from the PostgreSQL node class.
                result.Properties.TypeProperties.AddSimple(context, "username", linkedServiceNode.Username, AstAdfAuthenticatedLinkedServiceBaseNode.UsernameDefaultValue, false, linkedServiceNode?.GetType(), nameof(linkedServiceNode.Username));
                result.Properties.TypeProperties.AddSecureString(context, "password", linkedServiceNode.Password);
                result.Properties.TypeProperties.AddKeyVaultSecret(context, "password", linkedServiceNode.PasswordKVS);
                // The authentication type is the literal "Basic", with a null default and string
                // as its type. No node property feeds it, so no property name is passed.
                result.Properties.TypeProperties.AddSimple(context, "authenticationType", "Basic", null, true, typeof(string));
                result.Properties.TypeProperties.AddSimple(context, "server", linkedServiceNode.Server, AstAdfPostgreSqlLinkedServiceNode.ServerDefaultValue, true, linkedServiceNode?.GetType(), nameof(linkedServiceNode.Server));
                result.Properties.TypeProperties.AddSimple(context, "database", linkedServiceNode.Database, AstAdfPostgreSqlLinkedServiceNode.DatabaseDefaultValue, true, linkedServiceNode?.GetType(), nameof(linkedServiceNode.Database));
                result.Properties.TypeProperties.AddSimple(context, "port", linkedServiceNode.Port, AstAdfPostgreSqlLinkedServiceNode.PortDefaultValue, true, linkedServiceNode?.GetType(), nameof(linkedServiceNode.Port));
                // The node's SslMode text goes through GetSslMode first. The "2" passed here is
                // the default, and int is the declared type.
                result.Properties.TypeProperties.AddSimple(context, "sslMode", GetSslMode(linkedServiceNode.SslMode), "2", true, typeof(int));

                return result;
            }
            finally
            {
                logEvent.LogEnd();
            }
        }

        /// <summary>
        /// Enum.TryParse with this overload is case-sensitive and also accepts numeric text. A
        /// matching member name becomes its underlying integer as a string, and numeric text comes
        /// back as that number.
        /// </summary>
        private static string GetSslMode(string value)
        {
            try
            {
                if (Enum.TryParse(value, out AdfPostgreSqlLinkedServiceSslMode sslModeType)) 
                    return ((int) sslModeType).ToString();
            }
            catch (Exception)
            {
                // ignored
            }

            // When the parse fails, including for null, the input is returned unchanged. For
            // example, a name that matches no member is emitted exactly as written.
            return value;
        }
    }
}
