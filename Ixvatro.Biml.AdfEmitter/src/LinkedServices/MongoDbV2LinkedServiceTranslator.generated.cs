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
    /// Translates LinkedService of <see cref="AstAdfMongoDbV2LinkedServiceNode"/> into the format required by the data factory API
    /// </summary>
    internal class MongoDbV2LinkedServiceTranslator
    {
        /// <summary>
        /// Translates the <see cref="AstAdfMongoDbV2LinkedServiceNode"/> into the subset of ARM template required by the API call
        /// </summary>
        /// <param name="linkedServiceNode"><see cref="AdfAstNode{AstAdfMongoDbV2LinkedServiceNode}"/> to be translated</param>
        internal static LinkedService GetLinkedService(Context context, AstAdfMongoDbV2LinkedServiceNode linkedServiceNode)
        {
            // Stays null until the log start returns, so the finally block depends on
            // TryDefaultLogStart having assigned it.
            LogEvent logEvent = null;
            try
            {
                logEvent = LoggingManager.TryDefaultLogStart(
                    false, 
                    "Emit ADF LinkedService",
                    nameof(AstAdfMongoDbV2LinkedServiceNode),
                    linkedServiceNode.ScopedName
                );
                // Uses only the connection string base, so any credentials have to be inside the
                // connection string.
                var serviceProperties=ConnectionStringLinkedServiceBaseTranslator.GetLinkedService(context, linkedServiceNode);
// Database is passed true and treated as required.
serviceProperties.Properties.TypeProperties.AddSimple(context, "database", linkedServiceNode.Database, AstAdfMongoDbV2LinkedServiceNode.DatabaseDefaultValue, true, linkedServiceNode?.GetType(), "Database");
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
