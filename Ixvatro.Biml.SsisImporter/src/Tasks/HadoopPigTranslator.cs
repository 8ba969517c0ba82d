/*
 * Builds an AstHadoopPigTaskNode from a Hadoop Pig task's object data, following the same path as
 * the Hive translator. The mapped Translate entry forwards to TranslateHadoopPigTask. That method
 * finds the HadoopPigTask element, creates the node and applies the shared executable translation.
 * It then resolves the Hadoop connection, reads the timeout and attaches either an inline script
 * or a script file path depending on SourceType. It returns null when the element is missing.
 */
using System;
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
    internal static partial class HadoopPigTranslator
    {
        /// <summary>
        /// Registered entry point; it widens the result to AstNode so the mapping can dispatch
        /// every task translator the same way.
        /// </summary>
        [ComponentTranslatorMapping(HadoopPigTaskComponentId)]
        public static AstNode Translate(IExecutable executable, IFrameworkItem parentItem, Context context)
        {
            return TranslateHadoopPigTask(executable, parentItem, context);
        }

        public static AstHadoopPigTaskNode TranslateHadoopPigTask(IExecutable executable, IFrameworkItem parentItem, Context context)
        {
            XmlNamespaceManager namespaceManager;
            var executableElement = Utility.GetObjectDataElement(executable.ObjectData.Xml, out namespaceManager);

            // The lookup uses the unqualified element name; an element in any namespace would not
            // match and the method would return null.
            var hadoopPigTaskElement = executableElement.Element("HadoopPigTask");

            if (hadoopPigTaskElement != null)
            {
                AstHadoopPigTaskNode hadoopPigTask = new AstHadoopPigTaskNode(parentItem)
                {
                    ForceDisableIncrementalChangeTracking = Utility.ForceDisableIncrementalChangeTracking
                };

                ExecutableTranslator.Translate(executable, hadoopPigTask, context);

                // The target property name "Connection" is passed along with the reference id; the
                // cast yields null if the reference is not an AstHadoopConnectionNode.
                hadoopPigTask.Connection = context.ConnectionManagerTranslator.TranslateReference(context, Utility.GetAttributeValue<string>(hadoopPigTaskElement, "HadoopConnectionId"), hadoopPigTask, "Connection") as AstHadoopConnectionNode;
                hadoopPigTask.TimeoutInMinutes = Utility.GetAttributeValue(hadoopPigTaskElement, "TimeoutInMinutes", AstHadoopJobTaskBaseNode.TimeoutInMinutesDefaultValue);

                var sourceType = Utility.GetAttributeValue<string>(hadoopPigTaskElement, "SourceType");

                // Case-insensitive under the current culture; a SourceType such as "DIRECTINPUT"
                // still produces an AstDirectResourceNode holding the InlineScript text.
                if (string.Equals("DirectInput", sourceType, System.StringComparison.CurrentCultureIgnoreCase))
                {
                    AstDirectResourceNode inlineScript = new AstDirectResourceNode(hadoopPigTask) { Body = Utility.GetAttributeValue(hadoopPigTaskElement, "InlineScript", AstDirectResourceNode.BodyDefaultValue) };
                    hadoopPigTask.Source = inlineScript;
                }

                // A missing or unrecognised SourceType falls through both tests and leaves the
                // task with no Source.
                if (string.Equals("ScriptFile", sourceType, System.StringComparison.CurrentCultureIgnoreCase))
                {
                    AstHadoopScriptResourceNode scriptResourceNode = new AstHadoopScriptResourceNode(hadoopPigTask) { FilePath = Utility.GetAttributeValue(hadoopPigTaskElement, "ScriptFilePath", AstHadoopScriptResourceNode.FilePathDefaultValue) };
                    hadoopPigTask.Source = scriptResourceNode;
                }

                return hadoopPigTask;
            }

            return null;
        }
    }
}
