/*
 * Maps the XMLTaskData element of an XML task onto an AstXmlTaskNode. TranslateXmlTask applies the
 * shared executable translation, then converts the enum and flag attributes. It builds up to five
 * optional resources (source, second operand, destination, merge XPath source and diffgram
 * destination) through TaskResourceTranslator, each only when its own expression or flag is
 * present. Last, ExpandDiffOptions turns the integer DiffOptions bit mask into entries on the
 * node's DiffOptions list. It returns null when XMLTaskData is missing.
 */
using System.Collections.Generic;
using System.Xml;
using Ixvatro.Biml.SsisEmitter.Model.Interfaces.ControlFlow;
using Ixvatro.Biml.SsisImporter.IR;
using Ixvatro.Biml.SsisImporter.Translator.PlugIns;
using Ixvatro.Flow.FlowFramework.Model;
using Ixvatro.Languages.Biml;
using Ixvatro.Languages.Biml.Task;

namespace Ixvatro.Biml.SsisImporter.Translator.Tasks
{
    internal static partial class XmlTranslator
    {
        /// <summary>
        /// Entry point used by the component mapping; it forwards and returns the node as AstNode.
        /// </summary>
        [ComponentTranslatorMapping(XmlTaskComponentId)]
        public static AstNode Translate(IExecutable executable, IFrameworkItem parentItem, Context context)
        {
            return TranslateXmlTask(executable, parentItem, context);
        }

        public static AstXmlTaskNode TranslateXmlTask(IExecutable executable, IFrameworkItem parentItem, Context context)
        {
            XmlNamespaceManager namespaceManager;
            var executableElement = Utility.GetObjectDataElement(executable.ObjectData.Xml, out namespaceManager);

            var xmlTaskDataElement = executableElement.Element("XMLTaskData");

            if (xmlTaskDataElement != null)
            {
                AstXmlTaskNode xmlTask = new AstXmlTaskNode(parentItem)
                {
                    ForceDisableIncrementalChangeTracking = Utility.ForceDisableIncrementalChangeTracking
                };

                ExecutableTranslator.Translate(executable, xmlTask, context);

                // Each setting is converted from its same-named attribute, with the node's
                // matching default as the fallback.
                xmlTask.DiffAlgorithm = Utility.ConvertAttributeValueToBiml<XmlTaskDiffAlgorithm>(xmlTaskDataElement, "DiffAlgorithm", AstXmlTaskNode.DiffAlgorithmDefaultValue);
                // The attribute names carry "Op" (FailOpOnDifference, FailOpOnValidationFail),
                // while the node properties omit it.
                xmlTask.FailOnDifference = Utility.ConvertAttributeValueToBiml<bool>(xmlTaskDataElement, "FailOpOnDifference", AstXmlTaskNode.FailOnDifferenceDefaultValue);
                xmlTask.FailOnValidationFail = Utility.ConvertAttributeValueToBiml<bool>(xmlTaskDataElement, "FailOpOnValidationFail", AstXmlTaskNode.FailOnValidationFailDefaultValue);
                xmlTask.OperationType = Utility.ConvertAttributeValueToBiml<XmlTaskOperationType>(xmlTaskDataElement, "OperationType", AstXmlTaskNode.OperationTypeDefaultValue);
                xmlTask.OverwriteDestination = Utility.ConvertAttributeValueToBiml<bool>(xmlTaskDataElement, "OverwriteDestination", AstXmlTaskNode.OverwriteDestinationDefaultValue);
                xmlTask.PutResultInOneNode = Utility.ConvertAttributeValueToBiml<bool>(xmlTaskDataElement, "PutResultInOneNode", AstXmlTaskNode.PutResultInOneNodeDefaultValue);
                xmlTask.SaveOperationResult = Utility.ConvertAttributeValueToBiml<bool>(xmlTaskDataElement, "SaveOperationResult", AstXmlTaskNode.SaveOperationResultDefaultValue);
                xmlTask.ValidationType = Utility.ConvertAttributeValueToBiml<XmlTaskValidationType>(xmlTaskDataElement, "ValidationType", AstXmlTaskNode.ValidationTypeDefaultValue);
                xmlTask.XPathOperation = Utility.ConvertAttributeValueToBiml<XmlTaskXPathOperation>(xmlTaskDataElement, "XPathOperation", AstXmlTaskNode.XPathOperationDefaultValue);

                var sourceExpression = Utility.GetAttributeValue<string>(xmlTaskDataElement, "Source");
                if (!string.IsNullOrEmpty(sourceExpression))
                {
                    // SourceType alone among the resource types has a fallback, "FileConnection";
                    // the other type attributes below are read without one.
                    xmlTask.Source = TaskResourceTranslator.GetTaskSourceResource(context, xmlTask, Utility.GetAttributeValue(xmlTaskDataElement, "SourceType", "FileConnection"), sourceExpression);
                }

                // A null fallback is given explicitly; a missing or empty SecondOperand leaves the
                // property unset.
                var secondOperandExpression = Utility.GetAttributeValue<string>(xmlTaskDataElement, "SecondOperand", null);
                if (!string.IsNullOrEmpty(secondOperandExpression))
                {
                    xmlTask.SecondOperand = TaskResourceTranslator.GetTaskSourceResource(
                        context,
                        xmlTask,
                        Utility.GetAttributeValue<string>(xmlTaskDataElement, "SecondOperandType"),
                        secondOperandExpression);
                }

                var destinationExpression = Utility.GetAttributeValue<string>(xmlTaskDataElement, "Destination");
                if (!string.IsNullOrEmpty(destinationExpression))
                {
                    xmlTask.Destination = TaskResourceTranslator.GetTaskSourceResource(
                        context,
                        xmlTask,
                        Utility.GetAttributeValue<string>(xmlTaskDataElement, "DestinationType"),
                        destinationExpression);
                }

                // The XPathStringSource attribute pair fills MergeXPathSource.
                var xpathStringSourceExpression = Utility.GetAttributeValue<string>(xmlTaskDataElement, "XPathStringSource");
                if (!string.IsNullOrEmpty(xpathStringSourceExpression))
                {
                    xmlTask.MergeXPathSource = TaskResourceTranslator.GetTaskSourceResource(
                        context,
                        xmlTask,
                        Utility.GetAttributeValue<string>(xmlTaskDataElement, "XPathStringSourceType"),
                        xpathStringSourceExpression);
                }

                // The diffgram destination depends only on the SaveDiffGram flag, not on whether a
                // DiffGramDestination expression exists, so a true flag with no expression still
                // calls the resource translator.
                if (Utility.GetAttributeValue<bool>(xmlTaskDataElement, "SaveDiffGram"))
                {
                    xmlTask.DiffGramDestination = TaskResourceTranslator.GetTaskSourceResource(
                        context,
                        xmlTask,
                        Utility.GetAttributeValue<string>(xmlTaskDataElement, "DiffGramDestinationType"),
                        Utility.GetAttributeValue<string>(xmlTaskDataElement, "DiffGramDestination"));
                }

                // The list is never cleared, so the mask's options are added to whatever
                // DiffOptions already holds.
                ExpandDiffOptions(Utility.GetAttributeValue<int>(xmlTaskDataElement, "DiffOptions"), xmlTask.DiffOptions);

                return xmlTask;
            }

            return null;
        }

        /// <summary>
        /// Walks every member of XmlTaskDiffOptions and adds each one whose value shares at least
        /// one bit with the mask. For example, a mask of 6 (binary 110) adds a member valued 2, one
        /// valued 4, and also one valued 3 through the shared bit 2. A member valued 0 is never
        /// added, and a mask of 0 adds nothing.
        /// </summary>
        private static void ExpandDiffOptions(int diffOptions, IList<XmlTaskDiffOptions> diffOptionsList)
        {
            foreach (XmlTaskDiffOptions option in System.Enum.GetValues(typeof(XmlTaskDiffOptions)))
            {
                // A positive bitwise AND means the option's bits overlap the mask; a partial
                // overlap is enough.
                if ((diffOptions & (int) option) > 0)
                {
                    diffOptionsList.Add(option);
                }
            }
        }
    }
}
