/*
 * Turns the object data of a Hadoop Hive task into an AstHadoopHiveTaskNode. The mapped Translate
 * entry point forwards to TranslateHadoopHiveTask. That method looks for a HadoopHiveTask child
 * element and builds the node under the given parent. It runs the shared executable translation on
 * the node, then copies the connection, timeout and script source from the element's attributes.
 * When the element is absent it builds nothing and returns null.
 */
using System.Xml;
using Newtonsoft.Json;
using Ixvatro.Biml.SsisEmitter.Model.Interfaces.ControlFlow;
using Ixvatro.Biml.SsisImporter.IR;
using Ixvatro.Biml.SsisImporter.Translator.PlugIns;
using Ixvatro.Flow.FlowFramework.Model;
using Ixvatro.Languages.Biml;
using Ixvatro.Languages.Biml.Connection;
using Ixvatro.Languages.Biml.Task;

namespace Ixvatro.Biml.SsisImporter.Translator.Tasks
{
    internal static partial class HadoopHiveTranslator
    {
        /// <summary>
        /// Found through the component mapping attribute; it returns the base AstNode type to fit
        /// the shared translator signature and passes a null result straight through.
        /// </summary>
        [ComponentTranslatorMapping(HadoopHiveTaskComponentId)]
        public static AstNode Translate(IExecutable executable, IFrameworkItem parentItem, Context context)
        {
            return TranslateHadoopHiveTask(executable, parentItem, context);
        }

        public static AstHadoopHiveTaskNode TranslateHadoopHiveTask(IExecutable executable, IFrameworkItem parentItem, Context context)
        {
            XmlNamespaceManager namespaceManager;
            var executableElement = Utility.GetObjectDataElement(executable.ObjectData.Xml, out namespaceManager);

            // Plain element name with no XML namespace, unlike the tasks whose data lives in a DTS
            // task namespace.
            var hadoopHiveTaskElement = executableElement.Element("HadoopHiveTask");

            if (hadoopHiveTaskElement != null)
            {
                AstHadoopHiveTaskNode hadoopHiveTask = new AstHadoopHiveTaskNode(parentItem)
                {
                    ForceDisableIncrementalChangeTracking = Utility.ForceDisableIncrementalChangeTracking
                };

                ExecutableTranslator.Translate(executable, hadoopHiveTask, context);

                // The "as" cast leaves Connection null rather than throwing when the resolved
                // reference is not a Hadoop connection.
                hadoopHiveTask.Connection = context.ConnectionManagerTranslator.TranslateReference(context, Utility.GetAttributeValue<string>(hadoopHiveTaskElement, "HadoopConnectionId"), hadoopHiveTask, "Connection") as AstHadoopConnectionNode;
                // Uses the shared Hadoop job default timeout as the fallback value.
                hadoopHiveTask.TimeoutInMinutes = Utility.GetAttributeValue(hadoopHiveTaskElement, "TimeoutInMinutes", AstHadoopJobTaskBaseNode.TimeoutInMinutesDefaultValue);

                var sourceType = Utility.GetAttributeValue<string>(hadoopHiveTaskElement, "SourceType");

                // Compares ignoring case, so "directinput" also selects an inline script; a
                // SourceType matching neither value, or missing, leaves Source unset.
                if (string.Equals("DirectInput", sourceType, System.StringComparison.CurrentCultureIgnoreCase))
                {
                    AstDirectResourceNode inlineScript = new AstDirectResourceNode(hadoopHiveTask) { Body = Utility.GetAttributeValue(hadoopHiveTaskElement, "InlineScript", AstDirectResourceNode.BodyDefaultValue) };
                    hadoopHiveTask.Source = inlineScript;
                }

                // A separate test rather than else-if; the two literals can never both match, so
                // at most one source is assigned.
                if (string.Equals("ScriptFile", sourceType, System.StringComparison.CurrentCultureIgnoreCase))
                {
                    AstHadoopScriptResourceNode scriptResourceNode = new AstHadoopScriptResourceNode(hadoopHiveTask) { FilePath = Utility.GetAttributeValue(hadoopHiveTaskElement, "ScriptFilePath", AstHadoopScriptResourceNode.FilePathDefaultValue) };
                    hadoopHiveTask.Source = scriptResourceNode;
                }

                return hadoopHiveTask;
            }

            return null;
        }
    }
}
