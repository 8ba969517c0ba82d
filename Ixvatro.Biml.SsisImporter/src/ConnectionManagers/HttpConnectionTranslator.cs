/*
 * Maps an HTTP connection manager onto an AstHttpConnectionNode. Name, description and
 * DelayValidation come from the connection manager itself. All other settings come from the
 * HttpConnection element nested inside the DTS ConnectionManager element. Each setting is
 * converted with a default taken from AstHttpConnectionNode. The semicolon-separated proxy bypass
 * list is split into individual addresses. The node is registered with the import results at the
 * end.
 */
using System;
using System.Xml.Linq;
using Ixvatro.Biml.SsisEmitter.Model.Interfaces.ControlFlow;
using Ixvatro.Biml.SsisImporter.ConnectionTranslator;
using Ixvatro.Biml.SsisImporter.IR;
using Ixvatro.Flow.FlowFramework.Model;
using Ixvatro.Languages.Biml.Connection;
using Ixvatro.Xml.Extensions;

namespace Ixvatro.Biml.SsisImporter.Translator.ConnectionManagers
{
    static internal class HttpConnectionTranslator
    {
        public static AstConnectionBaseNode TranslateConnection(IConnectionManager connectionManager, IFrameworkItem parentItem, Context context)
        {
            var objectDataElement = connectionManager.ObjectData.Xml.GetObjectDataElement(out var xmlNsMgr);

            // Both lookups use the DTS namespace. Element returns null for an absent name, so if
            // ConnectionManager is missing the second Element call throws NullReferenceException.
            // This translator therefore requires that element.
            var httpConnectionElement = objectDataElement.Element(XName.Get("ConnectionManager", DtsConstants.XmlNamespace)).Element(XName.Get("HttpConnection", DtsConstants.XmlNamespace));

            var astHttpConnectionNode = new AstHttpConnectionNode(parentItem) { ForceDisableIncrementalChangeTracking = Utility.ForceDisableIncrementalChangeTracking };

            Utility.ApplyDescription(context, connectionManager, astHttpConnectionNode);

            astHttpConnectionNode.Name = connectionManager.Name;

            astHttpConnectionNode.DelayValidation = Utility.GetSsisPropertyValue(connectionManager, "DelayValidation", AstConnectionBaseNode.DelayValidationDefaultValue);
            astHttpConnectionNode.ChunkSize = Utility.ConvertObjectDataToBiml(context.SsisImportOptions.SsisVersion, httpConnectionElement, xmlNsMgr, "ChunkSize", AstHttpConnectionNode.ChunkSizeDefaultValue);
            // Attribute names are matched exactly as written, such as "TimeOut" and "ServerURL",
            // and they differ in casing from the Biml property names they feed.
            astHttpConnectionNode.Timeout = Utility.ConvertObjectDataToBiml(context.SsisImportOptions.SsisVersion, httpConnectionElement, xmlNsMgr, "TimeOut", AstHttpConnectionNode.TimeoutDefaultValue);
            // When the configured version is Ssis2012 or later, the password is converted as if
            // the version were Ssis2008. Earlier versions use the configured version. This relies
            // on the ordering of the SsisVersion values. For example, an import set to Ssis2012
            // reads ServerPassword with Ssis2008.
            astHttpConnectionNode.Password = Utility.ConvertObjectDataToBiml(context.SsisImportOptions.SsisVersion >= Ixvatro.Languages.Biml.Platform.SsisVersion.Ssis2012 ? Ixvatro.Languages.Biml.Platform.SsisVersion.Ssis2008 : context.SsisImportOptions.SsisVersion, httpConnectionElement, xmlNsMgr, "ServerPassword", AstHttpConnectionNode.PasswordDefaultValue);
            astHttpConnectionNode.Domain = Utility.ConvertObjectDataToBiml(context.SsisImportOptions.SsisVersion, httpConnectionElement, xmlNsMgr, "ServerDomain", AstHttpConnectionNode.DomainDefaultValue);
            astHttpConnectionNode.ServerUrl = Utility.ConvertObjectDataToBiml(context.SsisImportOptions.SsisVersion, httpConnectionElement, xmlNsMgr, "ServerURL", AstHttpConnectionNode.ServerUrlDefaultValue);
            astHttpConnectionNode.UserName = Utility.ConvertObjectDataToBiml(context.SsisImportOptions.SsisVersion, httpConnectionElement, xmlNsMgr, "ServerUserName", AstHttpConnectionNode.UserNameDefaultValue);
            // ProxyPassword gets the same version substitution as ServerPassword, so the two
            // passwords are always read with the same version.
            astHttpConnectionNode.ProxyPassword = Utility.ConvertObjectDataToBiml(context.SsisImportOptions.SsisVersion >= Ixvatro.Languages.Biml.Platform.SsisVersion.Ssis2012 ? Ixvatro.Languages.Biml.Platform.SsisVersion.Ssis2008 : context.SsisImportOptions.SsisVersion, httpConnectionElement, xmlNsMgr, "ProxyPassword", AstHttpConnectionNode.ProxyPasswordDefaultValue);
            astHttpConnectionNode.ProxyDomain = Utility.ConvertObjectDataToBiml(context.SsisImportOptions.SsisVersion, httpConnectionElement, xmlNsMgr, "ProxyDomain", AstHttpConnectionNode.ProxyDomainDefaultValue);
            astHttpConnectionNode.ProxyUrl = Utility.ConvertObjectDataToBiml(context.SsisImportOptions.SsisVersion, httpConnectionElement, xmlNsMgr, "ProxyURL", AstHttpConnectionNode.ProxyUrlDefaultValue);
            astHttpConnectionNode.ProxyUserName = Utility.ConvertObjectDataToBiml(context.SsisImportOptions.SsisVersion, httpConnectionElement, xmlNsMgr, "ProxyUserName", AstHttpConnectionNode.ProxyUserNameDefaultValue);
            astHttpConnectionNode.BypassProxyOnLocalAddress = Utility.ConvertObjectDataToBiml(context.SsisImportOptions.SsisVersion, httpConnectionElement, xmlNsMgr, "BypassProxyOnLocal", AstHttpConnectionNode.BypassProxyOnLocalAddressDefaultValue);

            // BypassList is read as a raw string, without a default, so it can come back null or
            // empty.
            var bypassList = Utility.GetObjectDataValue<string>(context, httpConnectionElement, xmlNsMgr, "BypassList");

            // A null or empty list leaves ProxyBypassAddressList untouched.
            if (!string.IsNullOrEmpty(bypassList))
            {
                // Empty entries are dropped but entries are not trimmed. For example,
                // "a.local;;b.local;" adds two addresses, while "a; b" adds "a" and " b".
                astHttpConnectionNode.ProxyBypassAddressList.AddRange(bypassList.Split(new[] { ';' }, StringSplitOptions.RemoveEmptyEntries));
            }

            return context.SsisImportResults.RegisterConnection(astHttpConnectionNode);
        }
    }
}
