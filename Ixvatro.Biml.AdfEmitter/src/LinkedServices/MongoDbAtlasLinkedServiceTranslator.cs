/*
 * Builds the MongoDB Atlas linked service from the connection-string base translation. It then
 * adds a database type property.
 */
using Ixvatro.Utility.Logging;
using Ixvatro.Biml.AdfEmitter.IR;
using Ixvatro.Biml.AdfEmitter.Model;
using Ixvatro.Languages.Biml;
using Ixvatro.Languages.Biml.DataFactory;

namespace Ixvatro.Biml.AdfEmitter.Translators.LinkedServices
{
	internal class MongoDbAtlasLinkedServiceTranslator
	{
		internal static LinkedService GetLinkedService(Context context, AstAdfMongoDbAtlasLinkedServiceNode linkedServiceNode)
		{
			LogEvent logEvent = null;
			try
			{
				logEvent = LoggingManager.TryDefaultLogStart(false, "Emit ADF LinkedService", typeof(AstAdfMongoDbAtlasLinkedServiceNode).Name, linkedServiceNode.ScopedName);
				var baseLinkedService = ConnectionStringLinkedServiceBaseTranslator.GetLinkedService(context, linkedServiceNode);
				// The value is read from the Atlas node. The default value and the property name
				// passed with it come from AstAdfMongoDbV2LinkedServiceNode.
				baseLinkedService.Properties.TypeProperties.AddSimple(context, @"database", linkedServiceNode.Database, AstAdfMongoDbV2LinkedServiceNode.DatabaseDefaultValue, true, linkedServiceNode?.GetType()
						, nameof(AstAdfMongoDbV2LinkedServiceNode.Database));
				return baseLinkedService;
			}
			finally
			{
				logEvent.LogEnd();
			}
		}
	}
}
