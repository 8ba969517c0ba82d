/*
 * Converts an SSIS SMTP connection manager into a Biml SMTP connection. The name, description and
 * DelayValidation come from the connection manager. The server, Windows authentication and SSL
 * settings are cut by hand out of the ConnectionString attribute of an SmtpConnectionManager child
 * element. Each setting keeps its default when its key, the attribute or the element is absent.
 */
using System;
using Ixvatro.Biml.SsisEmitter.Model.ControlFlow;
using Ixvatro.Biml.SsisEmitter.Model.Interfaces.ControlFlow;
using Ixvatro.Biml.SsisImporter.IR;
using Ixvatro.Flow.FlowFramework.Model;
using Ixvatro.Languages.Biml;
using Ixvatro.Languages.Biml.Connection;
using Ixvatro.Utility.Extensions;

namespace Ixvatro.Biml.SsisImporter.Translator.ConnectionManagers
{
    internal static class SmtpConnectionTranslator
    {
        public static AstConnectionBaseNode TranslateConnection(IConnectionManager connectionManager, IFrameworkItem parentItem, Context context)
        {
            var dataElement = Utility.GetObjectDataElement(connectionManager.ObjectData.Xml, out _);
            // This element is looked up without a namespace, unlike the DTS-qualified
            // ConnectionManager element used for the other connection types.
            var ssisConnectionData = dataElement.Element("SmtpConnectionManager");
            var result = new AstSmtpConnectionNode(parentItem) { ForceDisableIncrementalChangeTracking = Utility.ForceDisableIncrementalChangeTracking };

            Utility.ApplyDescription(context, connectionManager, result);
            result.Name = connectionManager.Name;
            result.DelayValidation = Utility.GetSsisPropertyValue(connectionManager, "DelayValidation", AstConnectionBaseNode.DelayValidationDefaultValue);

            if (ssisConnectionData != null)
            {
                var connectionStringAttribute = ssisConnectionData.Attribute("ConnectionString");

                if (connectionStringAttribute != null)
                {
                    string connectionString = connectionStringAttribute.Value;

                    // Keys are found case-insensitively anywhere in the string. For example,
                    // "SmtpServer=host1;UseWindowsAuthentication=True;EnableSsl=False" gives
                    // server host1, Windows authentication on and SSL off, with the last value
                    // running to the end of the string.
                    int smtpServerIndex = connectionString.IndexOf("SmtpServer=", StringComparison.OrdinalIgnoreCase);
                    int useWindowsAuthIndex = connectionString.IndexOf("UseWindowsAuthentication=", StringComparison.OrdinalIgnoreCase);
                    int enableSslIndex = connectionString.IndexOf("EnableSsl=", StringComparison.OrdinalIgnoreCase);

                    if (smtpServerIndex > -1)
                    {
                        var serverStartIndex = smtpServerIndex + "SmtpServer=".Length;
                        // The value runs up to the next ';' after the key, or to the end of the
                        // string when it is the last pair with no trailing ';'.
                        var serverEndIndex = connectionString.IndexOf(';', smtpServerIndex);
                        result.SmtpServer = connectionString.Substring(serverStartIndex, (serverEndIndex > -1 ? serverEndIndex : connectionString.Length) - serverStartIndex);
                    }

                    if (useWindowsAuthIndex > -1)
                    {
                        var windowsAuthStartIndex = useWindowsAuthIndex + "UseWindowsAuthentication=".Length;
                        // The end search starts at the key itself, so it finds the same separator
                        // that closes this pair's value.
                        var windowsAuthEndIndex = connectionString.IndexOf(';', useWindowsAuthIndex);
                        // bool.Parse accepts only true or false in any letter case, and any other
                        // value, including an empty one, throws a FormatException that ends the
                        // translation.
                        result.UseWindowsAuthentication = bool.Parse(connectionString.Substring(windowsAuthStartIndex, (windowsAuthEndIndex > -1 ? windowsAuthEndIndex : connectionString.Length) - windowsAuthStartIndex));
                    }

                    if (enableSslIndex > -1)
                    {
                        var enableSslStartIndex = enableSslIndex + "EnableSsl=".Length;
                        var enableSslEndIndex = connectionString.IndexOf(';', enableSslIndex);
                        // EnableSsl follows the same parsing rule as UseWindowsAuthentication, so
                        // a value other than true or false throws.
                        result.EnableSsl = bool.Parse(connectionString.Substring(enableSslStartIndex, (enableSslEndIndex > -1 ? enableSslEndIndex : connectionString.Length) - enableSslStartIndex));
                    }
                }
            }

            return context.SsisImportResults.RegisterConnection(result, false);
        }
    }
}
