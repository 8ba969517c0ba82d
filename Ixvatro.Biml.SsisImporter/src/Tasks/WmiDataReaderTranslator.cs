/*
 * Translates the WMIDRTaskData element of a WMI data reader task into an AstWmiDataReaderTaskNode.
 * TranslateWmiDataReaderTask creates the node and applies the shared executable translation. It
 * converts the output type and overwrite flag, and resolves the WMI connection by name. It then
 * builds source and destination resources from paired type and value attributes through
 * TaskResourceTranslator. When the element is missing it returns null.
 */
using System.Xml;
using Ixvatro.Biml.SsisEmitter.Model.Interfaces.ControlFlow;
using Ixvatro.Biml.SsisImporter.IR;
using Ixvatro.Biml.SsisImporter.Translator.PlugIns;
using Ixvatro.Flow.FlowFramework.Model;
using Ixvatro.Languages.Biml;
using Ixvatro.Languages.Biml.Connection;
using Ixvatro.Languages.Biml.Task;

namespace Ixvatro.Biml.SsisImporter.Translator.Tasks
{
    internal static partial class WmiDataReaderTranslator
    {
        /// <summary>
        /// Registered under the plug-in id; it forwards and returns the node as AstNode.
        /// </summary>
        [ComponentTranslatorMapping(WmiDataReaderPluginID)]
        public static AstNode Translate(IExecutable executable, IFrameworkItem parentItem, Context context)
        {
            return TranslateWmiDataReaderTask(executable, parentItem, context);
        }

        public static AstWmiDataReaderTaskNode TranslateWmiDataReaderTask(IExecutable executable, IFrameworkItem parentItem, Context context)
        {
            XmlNamespaceManager namespaceManager;
            var executableElement = Utility.GetObjectDataElement(executable.ObjectData.Xml, out namespaceManager);

            // An unqualified element name; attribute names below are unqualified as well.
            var wmiDataReaderTaskElement = executableElement.Element("WMIDRTaskData");

            if (wmiDataReaderTaskElement != null)
            {
                AstWmiDataReaderTaskNode wmiDataReader = new AstWmiDataReaderTaskNode(parentItem)
                {
                    ForceDisableIncrementalChangeTracking = Utility.ForceDisableIncrementalChangeTracking
                };

                ExecutableTranslator.Translate(executable, wmiDataReader, context);

                // Each conversion takes the node's declared default as its fallback value.
                wmiDataReader.OutputType = Utility.ConvertAttributeValueToBiml(wmiDataReaderTaskElement, "OutputType", AstWmiDataReaderTaskNode.OutputTypeDefaultValue);
                wmiDataReader.OverwriteDestination = Utility.ConvertAttributeValueToBiml(wmiDataReaderTaskElement, "OverwriteDestination", AstWmiDataReaderTaskNode.OverwriteDestinationDefaultValue);

                // The cast yields null when the named connection does not resolve to an
                // AstWmiConnectionNode.
                wmiDataReader.WmiConnection = context.ConnectionManagerTranslator.TranslateReference(
                    context,
                    Utility.GetAttributeValue<string>(wmiDataReaderTaskElement, "WMIConnectionName"),
                    wmiDataReader,
                    "WmiConnection"
                ) as AstWmiConnectionNode;

                // Type and expression pass straight from WQLQuerySourceType and WQLQuerySource
                // with no emptiness check, unlike the event watcher, so the resource translator
                // receives null when the attributes are missing.
                wmiDataReader.Source = TaskResourceTranslator.GetTaskSourceResource(
                    context,
                    wmiDataReader,
                    Utility.GetAttributeValue<string>(wmiDataReaderTaskElement, "WQLQuerySourceType"),
                    Utility.GetAttributeValue<string>(wmiDataReaderTaskElement, "WQLQuerySource")
                );
                // Destination follows the same pattern, pairing DestinationType with Destination
                // and passing both unchecked.
                wmiDataReader.Destination = TaskResourceTranslator.GetTaskSourceResource(
                    context,
                    wmiDataReader,
                    Utility.GetAttributeValue<string>(wmiDataReaderTaskElement, "DestinationType"),
                    Utility.GetAttributeValue<string>(wmiDataReaderTaskElement, "Destination")
                );

                return wmiDataReader;
            }

            return null;
        }
    }
}
