/*
 * Emits a MySQL linked service directly on the common base rather than the authenticated chain. It
 * writes username, the password as both a secure string and a vault reference, a fixed Basic
 * authentication type, server, database, port, a numeric SSL mode and a fixed driver version v2.
 * GetSslMode turns the node's SSL mode text into the integer value of the matching enum member.
 */
namespace Ixvatro.Biml.AdfEmitter.Translators.LinkedServices
{
    using System;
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

    internal class MySqlLinkedServiceTranslator
    {
        internal static LinkedService GetLinkedService(Context context, AstAdfMySqlLinkedServiceNode linkedServiceNode)
        {
            using (LoggingManager.TryDefaultLogStart(false, @"Emit ADF LinkedService", new string[] {@"AstAdfMySqlLinkedServiceNode", linkedServiceNode.ScopedName}))
            {
                // The common base is used here, so every credential key below is written by this
                // method itself.
                var result = LinkedServiceBaseTranslator.GetLinkedService(context, linkedServiceNode);

                result.Properties.TypeProperties.AddSimple(context, @"username", linkedServiceNode.Username, AstAdfAuthenticatedLinkedServiceBaseNode.UsernameDefaultValue, false, linkedServiceNode?.GetType(), @"Username");
                result.Properties.TypeProperties.AddSecureString(context, @"password", linkedServiceNode.Password);
                result.Properties.TypeProperties.AddKeyVaultSecret(context, @"password", linkedServiceNode.PasswordKVS);
                // The authentication type is a constant, not read from the node.
                result.Properties.TypeProperties.AddSimple(context, "authenticationType", "Basic", null, true, typeof(string));

                // The server, database and port defaults come from the PostgreSQL node class; all
                // three pass the flag true.
                result.Properties.TypeProperties.AddSimple(context, @"server", linkedServiceNode.Server, AstAdfPostgreSqlLinkedServiceNode.ServerDefaultValue, true, linkedServiceNode?.GetType(), @"Server");
                result.Properties.TypeProperties.AddSimple(context, @"database", linkedServiceNode.Database, AstAdfPostgreSqlLinkedServiceNode.DatabaseDefaultValue, true, linkedServiceNode?.GetType(), @"Database");
                result.Properties.TypeProperties.AddSimple(context, @"port", linkedServiceNode.Port, AstAdfPostgreSqlLinkedServiceNode.PortDefaultValue, true, linkedServiceNode?.GetType(), @"Port");
                // The SSL mode goes in as a numeric string with the default 1 and the type int;
                // GetSslMode does the conversion.
                result.Properties.TypeProperties.AddSimple(context, @"sslMode", GetSslMode(linkedServiceNode.SslMode),  "1" , true, typeof(int));
                result.Properties.TypeProperties.AddSimple(context, "driverVersion", "v2", null, true, typeof(string));

                return result;
            }
        }

        /// <summary>
        /// Returns the enum's underlying number as text when Enum.TryParse accepts the value, and
        /// the input unchanged otherwise. A member name parses to its number. A numeric string such
        /// as "7" also parses and returns "7", even if no member has that value. A null value or an
        /// unknown name returns the input, so null stays null.
        /// </summary>
        private static string GetSslMode(string value)
        {
            try
            {
                if (Enum.TryParse(value, out AdfMySqlLinkedServiceSslMode sslMode))
                {
                    return (((int) sslMode).ToString());
                }
            }
            catch (Exception)
            {
            }

            // Reached on a parse failure or when the try block throws, since the catch swallows
            // the exception.
            return value;
        }
    }
}
