/*
 * Emits an Oracle Cloud Storage linked service by delegating to the shared cloud-storage base
 * translation inside a logged scope.
 */
using Ixvatro.Utility.Logging;
using Ixvatro.Biml.AdfEmitter.IR;
using Ixvatro.Biml.AdfEmitter.Model;
using Ixvatro.Languages.Biml;
using Ixvatro.Languages.Biml.DataFactory;

namespace Ixvatro.Biml.AdfEmitter.Translators.LinkedServices
{
	public class OracleCloudStorageLinkedServiceTranslator
	{
		internal static LinkedService GetLinkedService(Context context, AstAdfOracleCloudStorageLinkedServiceNode linkedServiceNode)
		{
			LogEvent logEvent = null;
			try
			{
				logEvent = LoggingManager.TryDefaultLogStart(false, "Emit ADF LinkedService", typeof(AstAdfOracleCloudStorageLinkedServiceNode).Name, linkedServiceNode.ScopedName);
				// No store-specific properties are added; the base result is returned as is.
				return CloudStorageLinkedServiceBaseTranslator.GetLinkedService(context, linkedServiceNode);
			}
			finally
			{
				logEvent.LogEnd();
			}
		}
	}
}
