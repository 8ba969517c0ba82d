/*
 * Builds a Biml Analysis Services DDL task from an SSIS executable whose object data contains an
 * ASDdlData element, and returns null when that element is absent. Otherwise the new node first
 * receives the executable's common settings from ExecutableTranslator. It then gets its
 * connection, resolved by name through the context's connection manager translator, and its DDL
 * source, built from the SourceType and Source attributes by TaskResourceTranslator.
 */
using System.Xml;
using System.Xml.Linq;
using Ixvatro.Biml.SsisEmitter.Model.Interfaces.ControlFlow;
using Ixvatro.Biml.SsisImporter.IR;
using Ixvatro.Biml.SsisImporter.Translator.PlugIns;
using Ixvatro.Languages.Biml;
using Ixvatro.Languages.Biml.Connection;
using Ixvatro.Languages.Biml.Task;

namespace Ixvatro.Biml.SsisImporter.Translator.Tasks
{
    internal static class AnalysisServicesExecuteDdlTranslator
    {
        [ComponentTranslatorMapping("")]
        public static AstNode Translate(IExecutable executable, Ixvatro.Flow.FlowFramework.Model.IFrameworkItem parentItem, Context context) { return TranslateAnalysisServicesExecuteDdlTask(executable, parentItem, context); }
    
        public static AstAnalysisServicesExecuteDdlTaskNode TranslateAnalysisServicesExecuteDdlTask(IExecutable executable, Ixvatro.Flow.FlowFramework.Model.IFrameworkItem parentItem, Context context)
        {
            XmlNamespaceManager manager = null;

            XElement astData = Utility.GetObjectDataElement(executable.ObjectData.Xml, out manager).Element("ASDdlData");
            if (astData != null)
            {
                AstAnalysisServicesExecuteDdlTaskNode analysisServicesExecuteDdlTaskNode = new AstAnalysisServicesExecuteDdlTaskNode(parentItem) { ForceDisableIncrementalChangeTracking = Utility.ForceDisableIncrementalChangeTracking };
                ExecutableTranslator.Translate(executable, analysisServicesExecuteDdlTaskNode, context);

                // The as cast leaves Connection null when the named connection resolves to
                // something other than an Analysis Services connection node.
                analysisServicesExecuteDdlTaskNode.Connection = context.ConnectionManagerTranslator.TranslateReference(context, Utility.GetAttributeValue<string>(astData, "ConnectionName"), analysisServicesExecuteDdlTaskNode) as AstAnalysisServicesConnectionNode;
                analysisServicesExecuteDdlTaskNode.Source = TaskResourceTranslator.GetTaskSourceResource(context, analysisServicesExecuteDdlTaskNode, Utility.GetAttributeValue<string>(astData, "SourceType"), Utility.GetAttributeValue<string>(astData, "Source"));

                return analysisServicesExecuteDdlTaskNode;
            }

            return null;
        }
    }
}
