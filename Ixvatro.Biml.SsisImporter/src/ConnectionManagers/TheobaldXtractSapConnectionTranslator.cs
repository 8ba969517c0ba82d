/*
 * Converts a Theobald Xtract SAP connection manager into a Biml connection that holds only its
 * name, description and connection string. The object data XML is parsed directly, and the
 * ConnectionString attribute of an XtractConnectionManager child is copied. When the child or the
 * attribute is missing, the connection string is null.
 */
using System;
using System.Xml.Linq;
using Ixvatro.Biml.SsisEmitter.Model.Interfaces.ControlFlow;
using Ixvatro.Biml.SsisImporter.IR;
using Ixvatro.Flow.FlowFramework.Model;
using Ixvatro.Languages.Biml;
using Ixvatro.Languages.Biml.Connection;

namespace Ixvatro.Biml.SsisImporter.Translator.ConnectionManagers
{
    internal static class TheobaldXtractSapConnectionTranslator
    {
        public static AstConnectionBaseNode TranslateConnection(IConnectionManager connectionManager, IFrameworkItem parentItem, Context context)
        {
            var result = new AstTheobaldXtractSapConnectionNode(parentItem) { ForceDisableIncrementalChangeTracking = Utility.ForceDisableIncrementalChangeTracking };

            Utility.ApplyDescription(context, connectionManager, result);
            result.Name = connectionManager.Name;

            var element = XElement.Parse(connectionManager.ObjectData.Xml);

            result.ConnectionString = element?.Element("XtractConnectionManager")?.Attribute("ConnectionString")?.Value;

            return context.SsisImportResults.RegisterConnection(result, false);
        }
    }
}
