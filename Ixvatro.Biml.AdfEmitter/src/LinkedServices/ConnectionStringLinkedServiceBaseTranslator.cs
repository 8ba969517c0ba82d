/*
 * Adds the connectionString type property, after the common base properties, for linked services
 * configured through a connection string. Both output modes add the plain value and the vault
 * reference under the same key. In ARM template mode the plain value is a parameter expression,
 * and a template parameter holding the literal string is registered only when no vault reference
 * exists.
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

    public class ConnectionStringLinkedServiceBaseTranslator
    {
        internal static LinkedService GetLinkedService(Context context, IAstAdfConnectionStringLinkedServiceBaseNode linkedServiceNode)
        {
            // The interface node reaches the base translator through an as-cast to the base node
            // class.
            var result = LinkedServiceBaseTranslator.GetLinkedService(context, linkedServiceNode as AstAdfLinkedServiceBaseNode);

            if (context.EmitArmTemplate)
            {
                // A node named Db1 yields the expression [parameters('Db1_connectionString')].
                result.Properties.TypeProperties.AddSimple(context, @"connectionString", "[parameters('" + linkedServiceNode.Name + "_connectionString')]", null, false, typeof(string));
                result.Properties.TypeProperties.AddKeyVaultSecret(context, @"connectionString", linkedServiceNode.ConnectionStringKVS);

                if (linkedServiceNode.ConnectionStringKVS == null)
                {
                    // A null connection string becomes an empty parameter value.
                    TranslatorExtensions.AddArmTemplateParameter(context, result.Properties.TypeProperties, @"connectionString", linkedServiceNode.ConnectionString ?? string.Empty);
                }
            }
            else
            {
                result.Properties.TypeProperties.AddSimple(context, @"connectionString", linkedServiceNode.ConnectionString, null, false, linkedServiceNode?.GetType(), @"ConnectionString");
                result.Properties.TypeProperties.AddKeyVaultSecret(context, @"connectionString", linkedServiceNode.ConnectionStringKVS);
            }

            return result;
        }
    }
}
