/*
 * Builds the ADF linked service for an S3-compatible store. It starts from the shared
 * cloud-storage translation and adds one forcePathStyle type property. A log start call and a
 * finally block bracket the whole build.
 */
using Ixvatro.Utility.Logging;
using Ixvatro.Biml.AdfEmitter.IR;
using Ixvatro.Biml.AdfEmitter.Model;
using Ixvatro.Languages.Biml;
using Ixvatro.Languages.Biml.DataFactory;

namespace Ixvatro.Biml.AdfEmitter.Translators.LinkedServices
{
	public class AmazonS3CompatibleLinkedServiceTranslator
	{
		internal static LinkedService GetLinkedService(Context context, AstAdfAmazonS3CompatibleLinkedServiceNode linkedServiceNode)
		{
			LogEvent logEvent = null;
			try
			{
				logEvent = LoggingManager.TryDefaultLogStart(false, "Emit ADF LinkedService", typeof(AstAdfAmazonS3CompatibleLinkedServiceNode).Name, linkedServiceNode.ScopedName);
				var baseLinkedService = CloudStorageLinkedServiceBaseTranslator.GetLinkedService(context, linkedServiceNode);
				// forcePathStyle is added after the base call, so it joins the type properties the
				// base already filled. The node's default value and its property name are passed
				// along with the value.
				baseLinkedService.Properties.TypeProperties.AddSimple(context, "forcePathStyle", linkedServiceNode.ForcePathStyle, AstAdfAmazonS3CompatibleLinkedServiceNode.ForcePathStyleDefaultValue, false, linkedServiceNode?.GetType()
						, nameof(AstAdfAmazonS3CompatibleLinkedServiceNode.ForcePathStyle));
				return baseLinkedService;
			}
			finally
			{
				logEvent.LogEnd();
			}
		}
	}
}
