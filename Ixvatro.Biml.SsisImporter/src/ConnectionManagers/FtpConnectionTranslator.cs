/*
 * Converts the persisted object data of an SSIS FTP connection manager into a Biml FTP connection
 * node and registers that node with the import results. It first finds the DTS ConnectionManager
 * element. It then builds the node under the given parent and copies the description, name and
 * DelayValidation from the connection manager. Each FTP setting is converted from the nested
 * FtpConnection element using the import's SSIS version, with that property's node default passed
 * alongside it.
 */
using System.Xml.Linq;
using Ixvatro.Biml.SsisEmitter.Model.Interfaces.ControlFlow;
using Ixvatro.Biml.SsisImporter.ConnectionTranslator;
using Ixvatro.Biml.SsisImporter.IR;
using Ixvatro.Flow.FlowFramework.Model;
using Ixvatro.Languages.Biml.Connection;
using Ixvatro.Xml.Extensions;

namespace Ixvatro.Biml.SsisImporter.Translator.ConnectionManagers
{
    /// <summary>
    /// Keeps no state of its own: each call works only from its arguments and the context, whose
    /// import results receive the finished node.
    /// </summary>
    static internal class FtpConnectionTranslator
    {
        /// <summary>
        /// Returns null without registering anything when the DTS ConnectionManager element is
        /// absent.
        /// </summary>
        public static AstConnectionBaseNode TranslateConnection(IConnectionManager connectionManager, IFrameworkItem parentItem, Context context)
        {
            // The namespace manager returned here is passed to every conversion call below, so
            // they all resolve names against this same object data document.
            var objectDataElement = connectionManager.ObjectData.Xml.GetObjectDataElement(out var xmlNsMgr);
            var connectionManagerElement = objectDataElement.Element(XName.Get("ConnectionManager", DtsConstants.XmlNamespace));


            if (connectionManagerElement != null)
            {
                // This lookup may return null; the conversion calls below receive that value
                // unchecked.
                var ftpConnectionElement = connectionManagerElement.Element(XName.Get("FtpConnection", DtsConstants.XmlNamespace));
                // Change tracking is configured from a shared Utility setting when the node is
                // constructed, before any of its properties are assigned.
                var astFtpConnectionNode = new AstFtpConnectionNode(parentItem) { ForceDisableIncrementalChangeTracking = Utility.ForceDisableIncrementalChangeTracking };

                Utility.ApplyDescription(context, connectionManager, astFtpConnectionNode);

                astFtpConnectionNode.Name = connectionManager.Name;

                // DelayValidation is read from the connection manager's own SSIS properties, not
                // from the FtpConnection element.
                astFtpConnectionNode.DelayValidation = Utility.GetSsisPropertyValue(connectionManager, "DelayValidation", AstConnectionBaseNode.DelayValidationDefaultValue);
                astFtpConnectionNode.ChunkSize = Utility.ConvertObjectDataToBiml(context.SsisImportOptions.SsisVersion, ftpConnectionElement, xmlNsMgr, "ChunkSize", AstFtpConnectionNode.ChunkSizeDefaultValue);
                // For Ssis2012 and later, the password is converted using Ssis2008 rules, while
                // every other FTP property uses the actual version.
                astFtpConnectionNode.Password = Utility.ConvertObjectDataToBiml(context.SsisImportOptions.SsisVersion >= Ixvatro.Languages.Biml.Platform.SsisVersion.Ssis2012 ? Ixvatro.Languages.Biml.Platform.SsisVersion.Ssis2008 : context.SsisImportOptions.SsisVersion, ftpConnectionElement, xmlNsMgr, "ServerPassword", AstFtpConnectionNode.PasswordDefaultValue);
                astFtpConnectionNode.Retries = Utility.ConvertObjectDataToBiml(context.SsisImportOptions.SsisVersion, ftpConnectionElement, xmlNsMgr, "Retries", AstFtpConnectionNode.RetriesDefaultValue);
                astFtpConnectionNode.ServerName = Utility.ConvertObjectDataToBiml(context.SsisImportOptions.SsisVersion, ftpConnectionElement, xmlNsMgr, "ServerName", AstFtpConnectionNode.ServerNameDefaultValue);
                astFtpConnectionNode.ServerPort = Utility.ConvertObjectDataToBiml(context.SsisImportOptions.SsisVersion, ftpConnectionElement, xmlNsMgr, "ServerPort", AstFtpConnectionNode.ServerPortDefaultValue);
                // XML names are case-sensitive, so this key keeps the stored spelling "TimeOut"
                // even though the node property is Timeout.
                astFtpConnectionNode.Timeout = Utility.ConvertObjectDataToBiml(context.SsisImportOptions.SsisVersion, ftpConnectionElement, xmlNsMgr, "TimeOut", AstFtpConnectionNode.TimeoutDefaultValue);
                astFtpConnectionNode.UsePassiveMode = Utility.ConvertObjectDataToBiml(context.SsisImportOptions.SsisVersion, ftpConnectionElement, xmlNsMgr, "UsePassiveMode", AstFtpConnectionNode.UsePassiveModeDefaultValue);
                // The stored ServerUserName value maps to the node's UserName.
                astFtpConnectionNode.UserName = Utility.ConvertObjectDataToBiml(context.SsisImportOptions.SsisVersion, ftpConnectionElement, xmlNsMgr, "ServerUserName", AstFtpConnectionNode.UserNameDefaultValue);

                // The caller receives whatever RegisterConnection returns, not the local node
                // variable directly.
                return context.SsisImportResults.RegisterConnection(astFtpConnectionNode);
            }

            return null;
        }
    }
}
