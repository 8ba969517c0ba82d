/*
 * Turns a WMI connection manager's saved object data into a WMI connection node and registers it
 * with the import results. The connection string in the WmiConnectionManager element's
 * ConnectionString attribute is scanned for the ServerName, Namespace, UserName and UseNtAuth
 * keys. Each key is found case-insensitively, and its value is cut out up to the next ';' or to
 * the end of the string. A key that is absent leaves the matching property unset on the node. The
 * name, description and DelayValidation come from the connection manager itself.
 */
using System;
using System.Xml;
using Ixvatro.Biml.SsisEmitter.Model.Interfaces.ControlFlow;
using Ixvatro.Biml.SsisImporter.IR;
using Ixvatro.Flow.FlowFramework.Model;
using Ixvatro.Languages.Biml;
using Ixvatro.Languages.Biml.Connection;
using Ixvatro.Utility.Extensions;

namespace Ixvatro.Biml.SsisImporter.Translator.ConnectionManagers
{
    /// <summary>
    /// Returns null without registering anything when the object data has no WmiConnectionManager
    /// element.
    /// </summary>
    internal static class WmiConnectionTranslator
    {
        public static AstConnectionBaseNode TranslateConnection(IConnectionManager connectionManager, IFrameworkItem parentItem, Context context)
        {
            var dataElement = Utility.GetObjectDataElement(connectionManager.ObjectData.Xml, out _);
            // The string converts to an XName with no XML namespace, so only a
            // WmiConnectionManager child in no namespace matches; any other child leads to the
            // null return below.
            var currentElement = dataElement.Element("WmiConnectionManager");
            if (currentElement != null)
            {
                var result = new AstWmiConnectionNode(parentItem) { ForceDisableIncrementalChangeTracking = Utility.ForceDisableIncrementalChangeTracking };

                Utility.ApplyDescription(context, connectionManager, result);
                result.Name = connectionManager.Name;
                result.DelayValidation = Utility.GetSsisPropertyValue<bool>(connectionManager, "DelayValidation", AstConnectionBaseNode.DelayValidationDefaultValue);

                var connectionString = Utility.GetAttributeValue<string>(currentElement, "ConnectionString");

                // IndexOf returns the first case-insensitive occurrence, so text such as
                // "servername=" in any case is matched as this key.
                var serverIndex = connectionString.IndexOf("ServerName=", StringComparison.OrdinalIgnoreCase);

                // As in the SMTP parser, each value here may also be the last pair: with no ';'
                // after the key, the value runs to the end of the string.
                if (serverIndex > -1)
                {
                    var serverStartIndex = serverIndex + "ServerName=".Length;
                    // The search for ';' starts at the key rather than at the value, but the key
                    // text holds no ';', so the first one found is still the one that ends this
                    // value.
                    var serverEndIndex = connectionString.IndexOf(';', serverIndex);

                    if (serverEndIndex == -1)
                    {
                        result.ServerName = connectionString.Substring(serverStartIndex);
                    }
                    else
                    {
                        // For "ServerName=host;Namespace=x", the start is 11 and the end is 15, so
                        // the value is "host".
                        result.ServerName = connectionString.Substring(serverStartIndex, serverEndIndex - serverStartIndex);
                    }
                }

                var namespaceIndex = connectionString.IndexOf("Namespace=", StringComparison.OrdinalIgnoreCase);
                if (namespaceIndex > -1)
                {
                    var namespaceStartIndex = namespaceIndex + "Namespace=".Length;
                    // A string search for ";" with OrdinalIgnoreCase finds the same position as
                    // the character search used for ServerName, because case does not affect ';'.
                    var namespaceEndIndex = connectionString.IndexOf(";", namespaceIndex, StringComparison.OrdinalIgnoreCase);

                    if (namespaceEndIndex == -1)
                    {
                        result.Namespace = connectionString.Substring(namespaceStartIndex);
                    }
                    else
                    {
                        result.Namespace = connectionString.Substring(namespaceStartIndex, namespaceEndIndex - namespaceStartIndex);
                    }
                }

                var usernameIndex = connectionString.IndexOf("UserName=", StringComparison.OrdinalIgnoreCase);
                if (usernameIndex > -1)
                {
                    var userNameStartIndex = usernameIndex + "UserName=".Length;
                    var userNameEndIndex = connectionString.IndexOf(";", usernameIndex, StringComparison.OrdinalIgnoreCase);

                    // For "ServerName=h;UserName=bob", the key is at 13, the value starts at 22
                    // and no ';' follows, so the value runs to the end and is "bob".
                    if (userNameEndIndex == -1)
                    {
                        result.UserName = connectionString.Substring(userNameStartIndex);
                    }
                    else
                    {
                        result.UserName = connectionString.Substring(userNameStartIndex, userNameEndIndex - userNameStartIndex);
                    }
                }

                var useNtAuthIndex = connectionString.IndexOf("UseNtAuth=", StringComparison.OrdinalIgnoreCase);

                if (useNtAuthIndex > -1)
                {
                    var useNtAuthStartIndex = useNtAuthIndex + "UseNtAuth=".Length;
                    // For "UseNtAuth=True;ServerName=h", the value starts at 10 and ends at 14, so
                    // bool.Parse receives "True".
                    var useNtAuthEndIndex = connectionString.IndexOf(";", useNtAuthIndex, StringComparison.OrdinalIgnoreCase);

                    if (useNtAuthEndIndex == -1)
                    {
                        // A UseNtAuth value other than true or false makes bool.Parse throw, which
                        // stops the whole connection translation.
                        result.UseWindowsAuthentication = bool.Parse(connectionString.Substring(useNtAuthStartIndex));
                    }
                    else
                    {
                        result.UseWindowsAuthentication = bool.Parse(connectionString.Substring(useNtAuthStartIndex, useNtAuthEndIndex - useNtAuthStartIndex));
                    }
                }

                // The password is read from a child element rather than from the connection
                // string.
                result.Password = Utility.GetElementValue<string>(currentElement, "PassWord");

                // The method returns the node that RegisterConnection gives back, not the local
                // result variable directly.
                return context.SsisImportResults.RegisterConnection(result, false);
            }

            return null;
        }
    }
}
