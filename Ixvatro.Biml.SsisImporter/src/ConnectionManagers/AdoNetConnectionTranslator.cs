/*
 * Builds a Biml ADO.NET connection node from an SSIS connection manager and registers it with the
 * import results. Name, description and DelayValidation come from the manager's properties. The
 * connection string and retain flag come from its object data XML. The provider is the part of
 * CreationName after the first colon.
 */
using System.Xml;
using System.Xml.Linq;
using Ixvatro.Biml.SsisEmitter.Model.Interfaces.ControlFlow;
using Ixvatro.Biml.SsisImporter.IR;
using Ixvatro.Flow.FlowFramework.Model;
using Ixvatro.Languages.Biml.Connection;

namespace Ixvatro.Biml.SsisImporter.Translator.ConnectionManagers
{
    internal static class AdoNetConnectionTranslator
    {
        public static AstConnectionBaseNode TranslateConnection(IConnectionManager connectionManager, IFrameworkItem parentItem, Context context)
        {
            XmlNamespaceManager namespaceManager;
            // The inner ConnectionManager element is looked up in the Dts namespace, and both
            // ConvertObjectDataToBiml calls below read from this element together with
            // namespaceManager.
            XElement element = Utility.GetObjectDataElement(connectionManager.ObjectData.Xml, out namespaceManager).Element(XName.Get("ConnectionManager", "www.microsoft.com/SqlServer/Dts"));

            AstAdoNetConnectionNode connection = new AstAdoNetConnectionNode(parentItem) { ForceDisableIncrementalChangeTracking = Utility.ForceDisableIncrementalChangeTracking };

            Utility.ApplyDescription(context, connectionManager, connection);
            connection.Name = connectionManager.Name;

            connection.DelayValidation = Utility.GetSsisPropertyValue(connectionManager, "DelayValidation", AstConnectionBaseNode.DelayValidationDefaultValue);

            connection.ConnectionString = Utility.ConvertObjectDataToBiml(context.SsisImportOptions.SsisVersion, element, namespaceManager,"ConnectionString", AstDbConnectionNode.ConnectionStringDefaultValue);
            connection.RetainSameConnection = Utility.ConvertObjectDataToBiml(context.SsisImportOptions.SsisVersion, element, namespaceManager,"Retain", AstDbConnectionNode.RetainSameConnectionDefaultValue);

            string creationName = Utility.GetSsisPropertyValue<string>(connectionManager, "CreationName", null);
            int providerIndex = creationName.IndexOf(':');

            string provider = null;
            // A provider is taken only when the colon is neither the first nor the last character:
            // "ab:cd" gives index 2 and provider "cd", while ":cd", "ab:" or a name with no colon
            // leave Provider null.
            if (providerIndex > 0 && (creationName.Length > (providerIndex + 1)))
            {
                provider = creationName.Substring(providerIndex + 1);
            }

            connection.Provider = provider;

            // The caller receives whatever RegisterConnection returns rather than the local
            // variable directly.
            return context.SsisImportResults.RegisterConnection(connection);
        }
    }
}
