/*
 * Converts the WMIEWTaskData element of a WMI event watcher task into an
 * AstWmiEventWatcherTaskNode. TranslateWmiEventWatcherTask creates the node and applies the shared
 * executable translation. It reads four event and timeout actions as enums with explicit
 * fallbacks, converts the event count and timeout, and resolves the WMI connection. It attaches a
 * query source only when a query expression is present. A missing element produces null.
 */
using System.Xml;
using Ixvatro.Biml.SsisEmitter.Model;
using Ixvatro.Biml.SsisEmitter.Model.Interfaces.ControlFlow;
using Ixvatro.Biml.SsisImporter.IR;
using Ixvatro.Biml.SsisImporter.Translator.PlugIns;
using Ixvatro.Flow.FlowFramework.Model;
using Ixvatro.Languages.Biml;
using Ixvatro.Languages.Biml.Connection;
using Ixvatro.Languages.Biml.Task;

namespace Ixvatro.Biml.SsisImporter.Translator.Tasks
{
    internal static partial class WmiEventWatcherTranslator
    {
        /// <summary>
        /// Mapped entry point for the watcher plug-in id; forwards and widens the result to
        /// AstNode.
        /// </summary>
        [ComponentTranslatorMapping(WmiEventWatcherPluginID)]
        public static AstNode Translate(IExecutable executable, IFrameworkItem parentItem, Context context)
        {
            return TranslateWmiEventWatcherTask(executable, parentItem, context);
        }

        public static AstWmiEventWatcherTaskNode TranslateWmiEventWatcherTask(IExecutable executable, IFrameworkItem parentItem, Context context)
        {
            XmlNamespaceManager namespaceManager;
            var executableElement = Utility.GetObjectDataElement(executable.ObjectData.Xml, out namespaceManager);

            // The local variable holds the event watcher's own WMIEWTaskData element, looked up by
            // its unqualified name.
            var wmiDataReaderTaskElement = executableElement.Element("WMIEWTaskData");

            if (wmiDataReaderTaskElement != null)
            {
                AstWmiEventWatcherTaskNode wmiEventWatch = new AstWmiEventWatcherTaskNode(parentItem)
                {
                    ForceDisableIncrementalChangeTracking = Utility.ForceDisableIncrementalChangeTracking
                };

                ExecutableTranslator.Translate(executable, wmiEventWatch, context);

                // These four reads pass an enum member as the third argument, which is used as the
                // fallback when the attribute is missing.
                wmiEventWatch.ActionAtEvent = Utility.GetAttributeValue(wmiDataReaderTaskElement, "ActionAtEvent", SsisWmiEventWatcherActionAtEvent.ReturnWithSuccess);
                wmiEventWatch.ActionAtTimeout = Utility.GetAttributeValue(wmiDataReaderTaskElement, "ActionAtTimeout", SsisWmiEventWatcherActionAtTimeout.ReturnWithError);
                wmiEventWatch.AfterEvent = Utility.GetAttributeValue(wmiDataReaderTaskElement, "AfterEvent", SsisWmiEventWatcherAfterEvent.DiscardEventAndContinueWatching);
                wmiEventWatch.AfterTimeout = Utility.GetAttributeValue(wmiDataReaderTaskElement, "AfterTimeout", SsisWmiEventWatcherAfterEvent.DiscardEventAndContinueWatching);
                // NumberOfEvents and Timeout fall back to the node's declared defaults.
                wmiEventWatch.NumberOfEvents = Utility.ConvertAttributeValueToBiml(wmiDataReaderTaskElement, "NumberOfEvents", AstWmiEventWatcherTaskNode.NumberOfEventsDefaultValue);
                wmiEventWatch.Timeout = Utility.ConvertAttributeValueToBiml(wmiDataReaderTaskElement, "Timeout", AstWmiEventWatcherTaskNode.TimeoutDefaultValue);

                // Resolved under the property name "WmiConnection"; a non-WMI connection becomes
                // null through the cast.
                wmiEventWatch.WmiConnection = context.ConnectionManagerTranslator.TranslateReference( context, Utility.GetAttributeValue<string>(wmiDataReaderTaskElement, "WMIConnectionName"), wmiEventWatch, "WmiConnection" ) as AstWmiConnectionNode;

                var wqlQuerySourceExpression = Utility.GetAttributeValue<string>(wmiDataReaderTaskElement, "WQLQuerySource");
                // A null or empty WQLQuerySource leaves Source unset, and WQLQuerySourceType is
                // then never read.
                if (!string.IsNullOrEmpty(wqlQuerySourceExpression))
                {
                    wmiEventWatch.Source = TaskResourceTranslator.GetTaskSourceResource(
                        context,
                        wmiEventWatch,
                        Utility.GetAttributeValue<string>(wmiDataReaderTaskElement, "WQLQuerySourceType"),
                        wqlQuerySourceExpression);
                }

                return wmiEventWatch;
            }

            return null;
        }
    }
}
