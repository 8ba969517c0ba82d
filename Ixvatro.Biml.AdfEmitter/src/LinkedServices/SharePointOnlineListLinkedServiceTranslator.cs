/*
 * Builds the SharePoint Online List linked service. The service-principal base translation
 * provides the credentials, and a siteUrl type property is then appended.
 */
using Ixvatro.Utility.Logging;
using Ixvatro.Biml.AdfEmitter.IR;
using Ixvatro.Biml.AdfEmitter.Model;
using Ixvatro.Languages.Biml;
using Ixvatro.Languages.Biml.DataFactory;

namespace Ixvatro.Biml.AdfEmitter.Translators.LinkedServices
{
	internal class SharePointOnlineListLinkedServiceTranslator
	{
		internal static LinkedService GetLinkedService(Context context, AstAdfSharePointOnlineListLinkedServiceNode linkedServiceNode)
		{
			LogEvent logEvent = null;
			try
			{
				logEvent = LoggingManager.TryDefaultLogStart(false, "Emit ADF LinkedService", typeof(AstAdfSharePointOnlineListLinkedServiceNode).Name, linkedServiceNode.ScopedName);
				// The service-principal base is used here instead of the generic base.
				var baseLinkedService = ServicePrincipalLinkedServiceBaseTranslator.GetLinkedService(context, linkedServiceNode);
				// siteUrl is read from the node's Url property and passes true for the flag
				// argument.
				baseLinkedService.Properties.TypeProperties.AddSimple(context, @"siteUrl", linkedServiceNode.Url, AstAdfSharePointOnlineListLinkedServiceNode.UrlDefaultValue, true, linkedServiceNode?.GetType()
						, nameof(AstAdfSharePointOnlineListLinkedServiceNode.Url));
				return baseLinkedService;
			}
			finally
			{
				logEvent.LogEnd();
			}
		}
	}
}
