/*
 * Emits a Dynamics linked service by delegating entirely to the Dynamics base translation inside a
 * logged scope.
 */
using Ixvatro.Utility.Logging;
using Ixvatro.Biml.AdfEmitter.IR;
using Ixvatro.Biml.AdfEmitter.Model;
using Ixvatro.Languages.Biml;
using Ixvatro.Languages.Biml.DataFactory;

namespace Ixvatro.Biml.AdfEmitter.Translators.LinkedServices
{
	internal class DynamicsLinkedServiceTranslator
	{
		internal static LinkedService GetLinkedService(Context context, AstAdfDynamicsLinkedServiceNode linkedServiceNode)
		{
			LogEvent logEvent = null;
			try
			{
				logEvent = LoggingManager.TryDefaultLogStart(false, "Emit ADF LinkedService", typeof(AstAdfDynamicsLinkedServiceNode).Name, linkedServiceNode.ScopedName);
				// The base result is returned unchanged; no type properties are added here.
				return DynamicsLinkedServiceBaseTranslator.GetLinkedService(context, linkedServiceNode);
			}
			finally
			{
				logEvent.LogEnd();
			}
		}
	}
}
