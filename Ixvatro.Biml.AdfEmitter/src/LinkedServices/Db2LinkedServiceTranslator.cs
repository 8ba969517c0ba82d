/*
 * Emits a Db2 linked service on top of the connection-string base. It adds a fixed Basic
 * authentication type, then the package collection and certificate common name. Server, database
 * and credential properties follow only under the condition below, so they never appear next to a
 * connection string or its vault reference.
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

    internal class Db2LinkedServiceTranslator
    {
        internal static LinkedService GetLinkedService(Context context, AstAdfDb2LinkedServiceNode linkedServiceNode)
        {
            using (LoggingManager.TryDefaultLogStart(false, @"Emit ADF LinkedService", new string[] {@"AstAdfDb2LinkedServiceNode", linkedServiceNode.ScopedName}))
            {
                // The connection-string base already chooses between a literal value, an ARM
                // parameter expression and a vault reference, so this method only appends
                // Db2-specific keys.
                var result = ConnectionStringLinkedServiceBaseTranslator.GetLinkedService(context, linkedServiceNode);

                // The authentication type is not read from the node; it is always the literal
                // Basic.
                result.Properties.TypeProperties.AddSimple(context, @"authenticationType", @"Basic", null, true, typeof(string));

                result.Properties.TypeProperties.AddSimple(context, @"packageCollection", linkedServiceNode.PackageCollection, AstAdfDb2LinkedServiceNode.PackageCollectionDefaultValue, false, linkedServiceNode?.GetType(), @"PackageCollection");
                // The node property CertificateCommon is written under the key
                // certificateCommonName.
                result.Properties.TypeProperties.AddSimple(context, @"certificateCommonName", linkedServiceNode.CertificateCommon, AstAdfDb2LinkedServiceNode.CertificateCommonDefaultValue, false, linkedServiceNode?.GetType(), @"CertificateCommon");

                // Server, database and credentials are written only when the connection string is
                // null or empty and no vault reference for it exists. In every other case they are
                // left out.
                if (string.IsNullOrEmpty(linkedServiceNode.ConnectionString) && linkedServiceNode.ConnectionStringKVS == null)
                {
                    result.Properties.TypeProperties.AddSimple(context, @"server", linkedServiceNode.Server, AstAdfDb2LinkedServiceNode.ServerDefaultValue, false, linkedServiceNode?.GetType(), @"Server");
                    result.Properties.TypeProperties.AddSimple(context, @"database", linkedServiceNode.Database, AstAdfDb2LinkedServiceNode.DatabaseDefaultValue, false, linkedServiceNode?.GetType(), @"Database");
                    result.Properties.TypeProperties.AddSimple(context, @"username", linkedServiceNode.Username, AstAdfDb2LinkedServiceNode.UsernameDefaultValue, false, linkedServiceNode?.GetType(), @"Username");
                    // The password is added twice under one key, once as a secure string and once
                    // as a vault reference; how the two combine is decided by those helpers.
                    result.Properties.TypeProperties.AddSecureString(context, @"password", linkedServiceNode.Password);
                    result.Properties.TypeProperties.AddKeyVaultSecret(context, @"password", linkedServiceNode.PasswordKVS);
                }

                return result;
            }
        }
    }
}
