/*
 * Turns an SSIS Analysis Services connection manager into a Biml Analysis Services connection
 * node. The method pulls the ConnectionManager element out of the object data XML. It copies the
 * name, description, delay-validation setting, connection string and retain flag onto a new node.
 * It then scans the connection string for a Server= entry to fill the Server property. The node is
 * passed to RegisterConnection, and the caller gets whatever that call returns.
 */
using System.Xml;
using System.Xml.Linq;
using SSIS = Ixvatro.Biml.SsisEmitter.Model.Interfaces.ControlFlow;
using Ixvatro.Flow.FlowFramework.Model;
using Ixvatro.Languages.Biml.Connection;
using Ixvatro.Biml.SsisImporter.IR;
using Ixvatro.Biml.SsisEmitter.Utility;
using Ixvatro.Biml.SsisEmitter;
using Ixvatro.Biml.SsisEmitter.Object;
using Ixvatro.Biml.SsisEmitter.Object.Interfaces;
using System;


namespace Ixvatro.Biml.SsisImporter.Translator.ConnectionManagers
{
    static class AnalysisServicesConnectionTranslator
    {
        public static AstConnectionBaseNode TranslateConnection(SSIS.IConnectionManager connectionManager, IFrameworkItem parentItem, Context context)
        {
            XmlNamespaceManager namespaceManager;
            // The namespace manager filled here is passed to every later object-data read, so this
            // call has to run before them.
            XElement element = Utility.GetObjectDataElement(connectionManager.ObjectData.Xml, out namespaceManager)
                .Element(XName.Get("ConnectionManager", "www.microsoft.com/SqlServer/Dts"));

            AstAnalysisServicesConnectionNode analysisServicesConnection = new AstAnalysisServicesConnectionNode(parentItem) { ForceDisableIncrementalChangeTracking = Utility.ForceDisableIncrementalChangeTracking };
            Utility.ApplyDescription(context, connectionManager, analysisServicesConnection);
            analysisServicesConnection.Name = connectionManager.Name;
            analysisServicesConnection.DelayValidation = connectionManager.GetSsisPropertyValue("DelayValidation", AstConnectionBaseNode.DelayValidationDefaultValue);

            analysisServicesConnection.ConnectionString = Utility.ConvertObjectDataToBiml<string>(context.SsisImportOptions.SsisVersion, element, namespaceManager, "ConnectionString", AstDbConnectionNode.ConnectionStringDefaultValue);
            analysisServicesConnection.RetainSameConnection = Utility.ConvertObjectDataToBiml<bool>(context.SsisImportOptions.SsisVersion, element, namespaceManager, "Retain", AstDbConnectionNode.RetainSameConnectionDefaultValue);

            // parse the connection string to get the Datasource to Server
            if (!string.IsNullOrEmpty(analysisServicesConnection.ConnectionString))
            {
                // The search ignores case, so server= also matches. Example: for
                // "Provider=MSOLAP;Server=olap01;Initial Catalog=Sales" the index is 16 and
                // startIndex becomes 23. The next semicolon is at 29, and Substring(23, 6) yields
                // olap01.
                int index = analysisServicesConnection.ConnectionString.IndexOf("Server=", StringComparison.OrdinalIgnoreCase);

                if (index > -1)
                {
                    int startIndex = index + "Server=".Length;
                    int endIndex = analysisServicesConnection.ConnectionString.IndexOf(";", index, StringComparison.OrdinalIgnoreCase);
                    // When Server= is the last entry there is no closing semicolon, so the value
                    // runs to the end of the string.
                    if (endIndex < 0)
                    {
                        endIndex = analysisServicesConnection.ConnectionString.Length;
                    }

                    // The value is taken exactly as written between the equals sign and the
                    // semicolon, without trimming spaces.
                    analysisServicesConnection.Server = analysisServicesConnection.ConnectionString.Substring(startIndex, endIndex - startIndex);
                }
            }

            // This covers both an empty connection string and a connection string with no Server=
            // entry, so Server is never left empty on the returned node.
            if (String.IsNullOrEmpty(analysisServicesConnection.Server))
            {
                // In tests we could not come up with a connection string in which the Server wasn't defaulted to local .
                analysisServicesConnection.Server = ".";
            }

            return context.SsisImportResults.RegisterConnection(analysisServicesConnection);
        }
    }
}
