/*
 * Creates an AstSqlServerManagementConnectionNode only when the ObjectData XML contains an
 * un-namespaced SMOServerConnectionManager element. Otherwise it returns null and registers
 * nothing, so callers must handle a null result. The server name, user name and
 * Windows-authentication flag are cut out of key=value pairs in that element's ConnectionString
 * attribute. The password is read from a PassWord child element. Only a created node is registered
 * with the import results.
 */
using Ixvatro.Biml.SsisEmitter.Model.Interfaces.ControlFlow;
using Ixvatro.Biml.SsisImporter.ConnectionTranslator;
using Ixvatro.Biml.SsisImporter.IR;
using Ixvatro.Flow.FlowFramework.Model;
using Ixvatro.Languages.Biml.Connection;

namespace Ixvatro.Biml.SsisImporter.Translator.ConnectionManagers
{
    static internal class SmoConnectionTranslator
    {
        public static AstConnectionBaseNode TranslateConnection(IConnectionManager connectionManager, IFrameworkItem parentItem, Context context)
        {
            var objectDataElement = connectionManager.ObjectData.Xml.GetObjectDataElement(out var xmlNsMgr);

            var sqlMgmtElement = objectDataElement.Element("SMOServerConnectionManager");

            if (sqlMgmtElement != null)
            {
                var astSqlServerManagementConnectionNode = new AstSqlServerManagementConnectionNode(parentItem) { ForceDisableIncrementalChangeTracking = Utility.ForceDisableIncrementalChangeTracking };

                Utility.ApplyDescription(context, connectionManager, astSqlServerManagementConnectionNode);

                astSqlServerManagementConnectionNode.Name = connectionManager.Name;

                astSqlServerManagementConnectionNode.DelayValidation = Utility.GetSsisPropertyValue(connectionManager, "DelayValidation", AstConnectionBaseNode.DelayValidationDefaultValue);

                var connectionString = Utility.GetAttributeValue<string>(sqlMgmtElement, "ConnectionString");
                // The key search is case-insensitive and finds the first occurrence anywhere in
                // the string. For example, in "SqlServerName=srv1;UserName=sa" the index is 0, the
                // value starts at 14, and the first ';' is at 18, so Substring(14, 4) gives
                // "srv1".
                var index = connectionString.IndexOf("SqlServerName=", System.StringComparison.OrdinalIgnoreCase);

                if (index > -1)
                {
                    var valueStartIndex = index + "SqlServerName=".Length;
                    // The search for ';' starts at the key. The key contains no semicolon, so the
                    // first one found ends the value. A result of -1 means the value runs to the
                    // end of the string.
                    var valueEndIndex = connectionString.IndexOf(';', index);

                    if (valueEndIndex == -1)
                    {
                        astSqlServerManagementConnectionNode.SqlServerName = connectionString.Substring(valueStartIndex);
                    }
                    else
                    {
                        astSqlServerManagementConnectionNode.SqlServerName = connectionString.Substring(valueStartIndex, valueEndIndex - valueStartIndex);
                    }
                }

                // UserName is scanned the same way. In "SqlServerName=srv1;UserName=sa" no ';'
                // follows the key, so the end-of-string branch yields "sa".
                index = connectionString.IndexOf("UserName=", System.StringComparison.OrdinalIgnoreCase);
                if (index > -1)
                {
                    var valueStartIndex = index + "UserName=".Length;
                    var valueEndIndex = connectionString.IndexOf(';', index);

                    if (valueEndIndex == -1)
                    {
                        astSqlServerManagementConnectionNode.UserName = connectionString.Substring(valueStartIndex);
                    }
                    else
                    {
                        astSqlServerManagementConnectionNode.UserName = connectionString.Substring(valueStartIndex, valueEndIndex - valueStartIndex);
                    }
                }

                // The flag text goes to bool.Parse, so it must read "true" or "false" in any case.
                // Anything else throws FormatException.
                index = connectionString.IndexOf("UseWindowsAuthentication=", System.StringComparison.OrdinalIgnoreCase);
                if (index > -1)
                {
                    var valueStartIndex = index + "UseWindowsAuthentication=".Length;
                    var valueEndIndex = connectionString.IndexOf(";", index, System.StringComparison.OrdinalIgnoreCase);

                    if (valueEndIndex == -1)
                    {
                        astSqlServerManagementConnectionNode.UseWindowsAuthentication = bool.Parse(connectionString.Substring(valueStartIndex));
                    }
                    else
                    {
                        astSqlServerManagementConnectionNode.UseWindowsAuthentication = bool.Parse(connectionString.Substring(valueStartIndex, valueEndIndex - valueStartIndex));
                    }
                }

                // The password comes from element content, not from the connection string parsed
                // above.
                astSqlServerManagementConnectionNode.Password = Utility.GetElementValue<string>(sqlMgmtElement, "PassWord");

                return context.SsisImportResults.RegisterConnection(astSqlServerManagementConnectionNode);
            }

            // Reached only when SMOServerConnectionManager is absent.
            return null;
        }
    }
}
