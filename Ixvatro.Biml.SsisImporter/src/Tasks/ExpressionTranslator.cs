/*
 * Maps an SSIS expression task onto a Biml AstExpressionTaskNode, copying only its Expression
 * attribute after the shared executable properties are filled.
 */
namespace Ixvatro.Biml.SsisImporter.Translator.Tasks
{
    using Flow.FlowFramework.Model;
    using Languages.Biml.Task;
    using Languages.Biml;
    using PlugIns;
    using SsisEmitter.Model.Interfaces.ControlFlow;
    using static SsisEmitter.Model.SsisNamespaces;
    using static Utility;

    static class ExpressionTranslator
    {
        [ComponentTranslatorMapping(LanguageConstants.ExpressionTask, CatalogConstants.ExpressionTask)]
        public static AstNode Translate(IExecutable executable, IFrameworkItem parentItem, IR.Context context)
        {
            return TranslateExpressionTask(executable, parentItem, context);
        }

        public static AstExpressionTaskNode TranslateExpressionTask(IExecutable executable, IFrameworkItem parentItem, IR.Context context)
        {
            var objectDataPacketElement = executable.ObjectData.Xml.GetObjectDataElement(out var namespaceManager);
            // The ExpressionTask element is looked up without a namespace; when it is missing, the
            // method returns null.
            var objectDataElement = objectDataPacketElement.Element("ExpressionTask");

            if (objectDataElement != null)
            {
                // The node is parented to parentItem and carries the
                // ForceDisableIncrementalChangeTracking setting, as each node built in these
                // translators does.
                var expressionTask = new AstExpressionTaskNode(parentItem) { ForceDisableIncrementalChangeTracking = ForceDisableIncrementalChangeTracking };                
                ExecutableTranslator.Translate(executable, expressionTask, context);

                // ExpressionDefaultValue is passed to the conversion helper along with the
                // attribute name.
                expressionTask.Expression = objectDataElement.ConvertAttributeValueToBiml("Expression", AstExpressionTaskNode.ExpressionDefaultValue);
                return expressionTask;
            }

            return null;
        }
    }       
}
