/*
 * Translates an SSIS For Loop container into a Biml for-loop node. The shared executable and
 * container translation run first, and then the three loop expressions are copied from the
 * container's properties.
 */
using Ixvatro.Biml.SsisEmitter.Model;
using Ixvatro.Biml.SsisEmitter.Model.ControlFlow;
using Ixvatro.Biml.SsisImporter.IR;
using Ixvatro.Biml.SsisImporter.Translator.PlugIns;
using Ixvatro.Flow.FlowFramework.Model;
using Ixvatro.Languages.Biml;
using Ixvatro.Languages.Biml.Task;
using Ixvatro.Utility;
using Ixvatro.Biml.SsisEmitter.Model.Interfaces.ControlFlow;

namespace Ixvatro.Biml.SsisImporter.Translator.Containers
{
    static class ForLoopTranslator
    {
        [ComponentTranslatorMapping("")]
        public static AstNode Translate(IExecutable executable, IFrameworkItem parentItem, Context context)
        {

            // Delegates unchanged to TranslateForLoopTask.
            return TranslateForLoopTask(executable, parentItem, context);
        }
        public static AstForLoopContainerTaskNode TranslateForLoopTask(IExecutable executable, IFrameworkItem parentItem, Context context)
        {
            // Unlike the ForEach translator, this always builds and returns a node, never null.
            AstForLoopContainerTaskNode forLoopContainerTaskNode = new AstForLoopContainerTaskNode(parentItem) { ForceDisableIncrementalChangeTracking = Utility.ForceDisableIncrementalChangeTracking };

            ExecutableTranslator.Translate(executable, forLoopContainerTaskNode, context);
            ContainerTranslator.ToBimlModel((executable as IContainer), forLoopContainerTaskNode, context);

            // InitExpression, EvalExpression and AssignExpression map to the initializer, loop
            // test and counting expressions. Each read passes the node type's declared default as
            // the fallback.
            forLoopContainerTaskNode.InitializerExpression = Utility.GetSsisPropertyValue(executable, "InitExpression", AstForLoopContainerTaskNode.InitializerExpressionDefaultValue);
            forLoopContainerTaskNode.LoopTestExpression = Utility.GetSsisPropertyValue(executable, "EvalExpression", AstForLoopContainerTaskNode.LoopTestExpressionDefaultValue);
            forLoopContainerTaskNode.CountingExpression = Utility.GetSsisPropertyValue(executable, "AssignExpression", AstForLoopContainerTaskNode.CountingExpressionDefaultValue);

            return forLoopContainerTaskNode;
        }
    }
}
