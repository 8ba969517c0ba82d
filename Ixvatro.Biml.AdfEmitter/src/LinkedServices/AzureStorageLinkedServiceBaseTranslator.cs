/*
 * Builds the connection properties of an Azure storage linked service on top of the common
 * linked-service result. The connection string is added as a vault secret when a vault reference
 * exists. Otherwise, for ARM template output, it becomes a parameter expression plus a matching
 * template parameter, and in other output it is the literal value. The SAS URI is then added as a
 * vault secret or a secure string. The account key and SAS token are added only as vault secrets,
 * and only when their references are set.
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

    internal class AzureStorageLinkedServiceBaseTranslator
    {
        /// <summary>
        /// Returns the object the base translator created, with type properties appended in this
        /// order: connectionString, sasUri, then the optional accountKey and sasToken.
        /// </summary>
        internal static LinkedService GetLinkedService(Context context, AstAdfAzureStorageLinkedServiceBaseNode linkedServiceNode)
        {
            var result = LinkedServiceBaseTranslator.GetLinkedService(context, linkedServiceNode);

            if (context.EmitArmTemplate)
            {
                if (linkedServiceNode.ConnectionStringKVS != null)
                {
                    result.Properties.TypeProperties.AddKeyVaultSecret(context, @"connectionString", linkedServiceNode.ConnectionStringKVS);
                }
                else
                {
                    // For a node named Blob1 the stored value is the expression
                    // [parameters('Blob1_connectionString')], which refers to the template
                    // parameter registered on the next line.
                    result.Properties.TypeProperties.AddSimple(context, @"connectionString", @"[parameters('" + linkedServiceNode.Name + "_connectionString')]", null, false, typeof(string));
                    // A null connection string is registered as an empty string, so this branch
                    // always creates the template parameter.
                    TranslatorExtensions.AddArmTemplateParameter(context, result.Properties.TypeProperties, @"connectionString", linkedServiceNode.ConnectionString ?? string.Empty);
                }
            }
            else 
            {
                if (linkedServiceNode.ConnectionStringKVS != null)
                {    
                    result.Properties.TypeProperties.AddKeyVaultSecret(context, @"connectionString", linkedServiceNode.ConnectionStringKVS);
                }
                else
                {    
                    result.Properties.TypeProperties.AddSimple(context, @"connectionString", linkedServiceNode.ConnectionString, null, false, linkedServiceNode?.GetType(), @"ConnectionString");
                }
            }

            if (linkedServiceNode.SasUriKVS != null)
            {
                result.Properties.TypeProperties.AddKeyVaultSecret(context, @"sasUri", linkedServiceNode.SasUriKVS);
            }
            else
            {
                // With no vault reference, the SAS URI goes through the secure-string helper
                // whatever its value.
                result.Properties.TypeProperties.AddSecureString(context, @"sasUri", linkedServiceNode.SasUri);
            }

            if (linkedServiceNode.AccountKeyKVS != null)
            {
                result.Properties.TypeProperties.AddKeyVaultSecret(context, @"accountKey", linkedServiceNode.AccountKeyKVS);
            }

            if (linkedServiceNode.SasTokenKVS != null)
            {
                result.Properties.TypeProperties.AddKeyVaultSecret(context, @"sasToken", linkedServiceNode.SasTokenKVS);
            }

            return result;
        }
    }
}
