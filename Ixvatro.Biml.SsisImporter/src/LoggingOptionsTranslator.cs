/*
 * Translates an SSIS executable's logging options onto a Biml task node. Each per-event column
 * filter becomes a log event node. Each selected log provider is matched by id against the
 * enclosing package's providers and translated into a typed Biml provider node. The node type is
 * chosen by comparing the provider's CreationName with names read from the import options'
 * VersionResource, and a custom provider node is used for any name that matches none of them.
 */
using System;
using System.Linq;
using Ixvatro.Biml.SsisEmitter.Model.ControlFlow;
using Ixvatro.Biml.SsisEmitter.Model.Interfaces;
using Ixvatro.Biml.SsisEmitter.Model.Interfaces.ControlFlow;
using Ixvatro.Flow.FlowFramework.Model;
using Ixvatro.Languages.Biml;
using Ixvatro.Languages.Biml.LogProvider;
using Ixvatro.Languages.Biml.Task;

namespace Ixvatro.Biml.SsisImporter.Translator
{
    internal static class LoggingOptionsTranslator
    {
        public static void TranslateTaskNode(AstTaskNode taskNode, LoggingOptions loggingOptions, IR.Context context)
        {
            // Only properties named ColumnFilter are used. Each one yields exactly one log event
            // for its EventName, whether or not any columns are added.
            foreach (DtsProperty property in loggingOptions.Properties)
            {
                // SSIS logging only support per event (not property) like ColumnFilter.
                if (property.Name == "ColumnFilter")
                {
                    AstLogEventNode logEvent = new AstLogEventNode(taskNode);
                    logEvent.ForceDisableIncrementalChangeTracking = Utility.ForceDisableIncrementalChangeTracking;
                    logEvent.EventType = property.EventName;

                    // Columns are listed only when at least one child is off, meaning its value is
                    // "0" or "false" in any case. Example: A=1, B=0, C=true adds A and C, while
                    // A=1, B=1 adds no columns at all.
                    if (!property.Properties.All(item => item.Value != "0" && !string.Equals(item.Value, "false", StringComparison.OrdinalIgnoreCase)))
                    {
                        foreach (DtsProperty item in property.Properties)
                        {
                            if (item.Value != "0" && !string.Equals(item.Value, "false", StringComparison.OrdinalIgnoreCase))
                            {
                                // Enum.Parse is case-sensitive here and throws for a child name
                                // that is not an EventColumn member.
                                logEvent.EventColumns.Add((EventColumn)Enum.Parse(typeof(EventColumn), item.Name));
                            }
                        }

                        // Add default - no coumn filter
                        if (logEvent.EventColumns.Count == 0)
                        {
                            // Reached only when every child is off, for example A=0 and B=false,
                            // since any child that is on would have been added in the loop.
                            logEvent.EventColumns.Add(EventColumn.ColumnFilterIgnore);
                        }
                    }

                    taskNode.LogEvents.Add(logEvent);
                }
            }

            // Add the SelectedLogProviders
            IPackage package = loggingOptions.FirstThisOrParent<IPackage>();
            foreach (SelectedLogProvider selectedLogProvider in loggingOptions.SelectedLogProviders)
            {
                // A selection refers to a package-level provider by InstanceID, which is compared
                // with each provider's DTSID property value; the first match wins.
                LogProvider logProvider = package.LogProviders.FirstOrDefault(item => item.GetPropertyByName("DTSID").Value == selectedLogProvider.InstanceID);
                
                // Selections with no matching provider in the package add nothing.
                if (logProvider != null)
                {
                    taskNode.LogProviders.Add(TranslateLogProvider(logProvider, taskNode, context));
                }
            }
        }

        /// <summary>
        /// Returns a new provider node parented to the task. Its type follows from CreationName,
        /// and its Name and description are applied after the type-specific setup.
        /// </summary>
        public static AstLogProviderBaseNode TranslateLogProvider(ILogProvider logProvider, AstTaskNode parentItem, IR.Context context)
        {
            AstLogProviderBaseNode astLogProvider = null;
            string creationName = Utility.GetSsisPropertyValue(logProvider, "CreationName", (string)null);

            // Each test is an ordinal, case-sensitive string.Equals against the name stored under
            // the given key in the options' VersionResource.
            if (creationName.Equals(context.SsisImportOptions.VersionResource.GetString("AstCustomLogProviderNode")))
            {
                AstCustomLogProviderNode customLogProvider = new AstCustomLogProviderNode(parentItem);
                customLogProvider.ForceDisableIncrementalChangeTracking = Utility.ForceDisableIncrementalChangeTracking;
                customLogProvider.CreationName = Utility.GetSsisPropertyValue(logProvider, "CreationName", (string)null);
                customLogProvider.ConfigurationString = Utility.GetSsisPropertyValue(logProvider, "ConfigString", (string)null);
                astLogProvider = customLogProvider;
            }
            else if (creationName.Equals(context.SsisImportOptions.VersionResource.GetString("AstProfilerLogProviderNode")))
            {
                // For file-based providers ConfigString holds the connection reference. The result
                // is cast with "as", so a connection that is not a file connection leaves
                // Connection null.
                Languages.Biml.Connection.AstFileConnectionNode fileConnection = context.ConnectionManagerTranslator.TranslateReference(context, Utility.GetSsisPropertyValue(logProvider, "ConfigString", (string)null), typeof(AstProfilerLogProviderNode)) as Languages.Biml.Connection.AstFileConnectionNode;
                AstProfilerLogProviderNode profileLogProvider = new AstProfilerLogProviderNode(parentItem);
                profileLogProvider.ForceDisableIncrementalChangeTracking = Utility.ForceDisableIncrementalChangeTracking;
                profileLogProvider.Connection = fileConnection;
                astLogProvider = profileLogProvider;
            }
            else if (creationName.Equals(context.SsisImportOptions.VersionResource.GetString("AstSqlServerLogProviderNode")))
            {
                // The SQL Server provider takes an OLE DB connection; a translated connection of
                // any other type becomes null.
                Languages.Biml.Connection.AstOleDbConnectionNode oledbConnection = context.ConnectionManagerTranslator.TranslateReference(context, Utility.GetSsisPropertyValue(logProvider, "ConfigString", (string)null), typeof(AstSqlServerLogProviderNode)) as Languages.Biml.Connection.AstOleDbConnectionNode;
                AstSqlServerLogProviderNode sqlServerLogProvider = new AstSqlServerLogProviderNode(parentItem);
                sqlServerLogProvider.ForceDisableIncrementalChangeTracking = Utility.ForceDisableIncrementalChangeTracking;
                sqlServerLogProvider.Connection = oledbConnection;
                astLogProvider = sqlServerLogProvider;
            }
            else if (creationName.Equals(context.SsisImportOptions.VersionResource.GetString("AstTextLogProviderNode")))
            {
                Languages.Biml.Connection.AstFileConnectionNode fileConnection = context.ConnectionManagerTranslator.TranslateReference(context, Utility.GetSsisPropertyValue(logProvider, "ConfigString", (string)null), typeof(AstTextLogProviderNode)) as Languages.Biml.Connection.AstFileConnectionNode;
                AstTextLogProviderNode sqlServerLogProvider = new AstTextLogProviderNode(parentItem);
                sqlServerLogProvider.ForceDisableIncrementalChangeTracking = Utility.ForceDisableIncrementalChangeTracking;
                sqlServerLogProvider.Connection = fileConnection;
                astLogProvider = sqlServerLogProvider;
            }
            else if (creationName.Equals(context.SsisImportOptions.VersionResource.GetString("AstWindowsEventLogProviderNode")))
            {
                AstWindowsEventLogProviderNode windowsEventLogProvider = new AstWindowsEventLogProviderNode(parentItem);
                windowsEventLogProvider.ForceDisableIncrementalChangeTracking = Utility.ForceDisableIncrementalChangeTracking;
                astLogProvider = windowsEventLogProvider;
                string eventSourceName = Utility.GetSsisPropertyValue(logProvider, "ConfigString", string.Empty);
                if (!string.IsNullOrEmpty(eventSourceName))
                {
                    astLogProvider.Name = eventSourceName;
                }
            }
            else if (creationName.Equals(context.SsisImportOptions.VersionResource.GetString("AstXmlLogProviderNode")))
            {
                Languages.Biml.Connection.AstFileConnectionNode fileConnection = context.ConnectionManagerTranslator.TranslateReference(context, Utility.GetSsisPropertyValue(logProvider, "ConfigString", (string)null), typeof(AstXmlLogProviderNode)) as Languages.Biml.Connection.AstFileConnectionNode;
                AstXmlLogProviderNode xmlLogProvider = new AstXmlLogProviderNode(parentItem);
                xmlLogProvider.ForceDisableIncrementalChangeTracking = Utility.ForceDisableIncrementalChangeTracking;
                xmlLogProvider.Connection = fileConnection;
                astLogProvider = xmlLogProvider;
            }
            else
            {
                // An unrecognised CreationName is kept as-is, together with ConfigString, in a
                // custom provider node, the same way the custom branch stores them.
                AstCustomLogProviderNode unknownLogProvider = new AstCustomLogProviderNode(parentItem);
                unknownLogProvider.ForceDisableIncrementalChangeTracking = Utility.ForceDisableIncrementalChangeTracking;
                unknownLogProvider.CreationName = Utility.GetSsisPropertyValue(logProvider, "CreationName", (string)null);
                unknownLogProvider.ConfigurationString = Utility.GetSsisPropertyValue(logProvider, "ConfigString", (string)null);
                astLogProvider = unknownLogProvider;
            }

            if (astLogProvider != null)
            {
                // Applied after the branch so every provider type gets its name and description in
                // one place; this replaces any Name set inside a branch.
                astLogProvider.Name = Utility.GetSsisPropertyValue(logProvider, "ObjectName", AstNamedNode.NameDefaultValue);
                Utility.ApplyDescription(context, logProvider, astLogProvider);
            }

            return astLogProvider;
        }
    }
}
