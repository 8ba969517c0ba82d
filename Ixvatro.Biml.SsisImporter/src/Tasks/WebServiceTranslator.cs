/*
 * Builds an AstWebServiceTaskNode from the WebServiceTaskData element, which lives in the
 * webservicetask namespace. TranslateWebServiceTask applies the shared executable translation
 * first. It then reads the WSDL overwrite flag and the service name, and resolves the HTTP
 * connection. Next it turns the WSDL file and the output location into task resources through
 * TaskResourceTranslator. Finally, if MethodInfo is present, it records the method name and adds
 * one parameter node per ParamInfo child, each carrying either a literal value or a looked-up
 * variable. Without WebServiceTaskData it returns null.
 */
using System;
using System.Xml;
using System.Xml.Linq;
using Ixvatro.Biml.SsisEmitter.Model.Interfaces.ControlFlow;
using Ixvatro.Biml.SsisImporter.IR;
using Ixvatro.Biml.SsisImporter.Translator.PlugIns;
using Ixvatro.Flow.FlowFramework.Model;
using Ixvatro.Languages.Biml;
using Ixvatro.Languages.Biml.Connection;
using Ixvatro.Languages.Biml.Task;
using Ixvatro.Utility.DataType;

namespace Ixvatro.Biml.SsisImporter.Translator.Tasks
{
    internal static partial class WebServiceTranslator
    {
        /// <summary>
        /// Mapped entry point; forwards to the typed method and returns its result as AstNode.
        /// </summary>
        [ComponentTranslatorMapping(WebServiceTaskComponentId)]
        public static AstNode Translate(IExecutable executable, IFrameworkItem parentItem, Context context)
        {
            return TranslateWebServiceTask(executable, parentItem, context);
        }

        public static AstWebServiceTaskNode TranslateWebServiceTask(IExecutable executable, IFrameworkItem parentItem, Context context)
        {
            XmlNamespaceManager namespaceManager;
            var executableElement = Utility.GetObjectDataElement(executable.ObjectData.Xml, out namespaceManager);

            // Every element and attribute name in this method carries the webservicetask
            // namespace; dropping it would make the lookups return null and the defaults apply.
            var webServiceTaskDataElement = executableElement.Element("{www.microsoft.com/sqlserver/dts/tasks/webservicetask}WebServiceTaskData");

            if (webServiceTaskDataElement != null)
            {
                AstWebServiceTaskNode webServiceTask = new AstWebServiceTaskNode(parentItem)
                {
                    ForceDisableIncrementalChangeTracking = Utility.ForceDisableIncrementalChangeTracking
                };

                ExecutableTranslator.Translate(executable, webServiceTask, context);

                webServiceTask.OverwriteWsdlFile = Utility.ConvertAttributeValueToBiml(webServiceTaskDataElement, "{www.microsoft.com/sqlserver/dts/tasks/webservicetask}OverwriteWSDLFile", AstWebServiceTaskNode.OverwriteWsdlFileDefaultValue);
                webServiceTask.ServiceName = Utility.ConvertAttributeValueToBiml(webServiceTaskDataElement, "{www.microsoft.com/sqlserver/dts/tasks/webservicetask}Service", AstWebServiceTaskNode.ServiceNameDefaultValue);

                // The property name "HttpConnection" accompanies the reference; a resolved
                // connection of another kind becomes null through the cast.
                webServiceTask.HttpConnection = context.ConnectionManagerTranslator.TranslateReference(
                    context,
                    Utility.GetAttributeValue<string>(webServiceTaskDataElement, "{www.microsoft.com/sqlserver/dts/tasks/webservicetask}ConnectionName"),
                    webServiceTask,
                    "HttpConnection"
                ) as AstHttpConnectionNode;

                // The WSDL location is always resolved as a "FileConnection" resource, whatever
                // OutputType says.
                var wsdlFileExpression = Utility.GetAttributeValue<string>(webServiceTaskDataElement, "{www.microsoft.com/sqlserver/dts/tasks/webservicetask}WSDLFile");
                webServiceTask.WsdlFile = TaskResourceTranslator.GetTaskSourceResource(
                    context,
                    webServiceTask,
                    "FileConnection",
                    wsdlFileExpression);

                // Only the word VARIABLE, in any letter case, selects a variable destination; a
                // missing OutputType or any other value gives "FileConnection". For example,
                // "variable" becomes "Variable" and "File" becomes "FileConnection".
                var destinationType = "VARIABLE".Equals(Utility.GetAttributeValue<string>(webServiceTaskDataElement, "{www.microsoft.com/sqlserver/dts/tasks/webservicetask}OutputType"), StringComparison.OrdinalIgnoreCase) ? "Variable" : "FileConnection";
                var destinationExpression = Utility.GetAttributeValue<string>(webServiceTaskDataElement, "{www.microsoft.com/sqlserver/dts/tasks/webservicetask}OutputLocation");

                webServiceTask.Destination = TaskResourceTranslator.GetTaskSourceResource(
                    context,
                    webServiceTask,
                    destinationType,
                    destinationExpression);

                // When MethodInfo is absent, WebMethod stays unset and Parameters stays as the
                // node was created.
                var methodInfo = webServiceTaskDataElement.Element("{www.microsoft.com/sqlserver/dts/tasks/webservicetask}MethodInfo");
                if (methodInfo != null)
                {
                    webServiceTask.WebMethod = Utility.GetAttributeValue<string>(methodInfo, "{www.microsoft.com/sqlserver/dts/tasks/webservicetask}MethodName");

                    // One parameter node per ParamInfo child, added in document order.
                    foreach (var paramInfo in methodInfo.Elements("{www.microsoft.com/sqlserver/dts/tasks/webservicetask}ParamInfo"))
                    {
                        AstWebServiceParameterNode parameter = new AstWebServiceParameterNode(webServiceTask)
                        {
                            ForceDisableIncrementalChangeTracking = Utility.ForceDisableIncrementalChangeTracking
                        };
                        parameter.Name = Utility.ConvertAttributeValueToBiml(paramInfo, "{www.microsoft.com/sqlserver/dts/tasks/webservicetask}Name", AstParameterMappingTypeNode.NameDefaultValue);
                        // Maps the XSD type name stored in Datatype onto a data type through
                        // DataTypeConversion.
                        parameter.DataType = DataTypeConversion.FromXsdColumnType(Utility.GetAttributeValue<string>(paramInfo, "{www.microsoft.com/sqlserver/dts/tasks/webservicetask}Datatype"));
                        parameter.ParameterType = Utility.ConvertAttributeValueToBiml<WebServiceTaskParameterType>(paramInfo, "{www.microsoft.com/sqlserver/dts/tasks/webservicetask}ParamType", AstWebServiceParameterNode.ParameterTypeDefaultValue);

                        var primitiveValue = paramInfo.Element("{www.microsoft.com/sqlserver/dts/tasks/webservicetask}PrimitiveValue");
                        var variableValue = paramInfo.Element("{www.microsoft.com/sqlserver/dts/tasks/webservicetask}VariableValue");
                        // A PrimitiveValue wins when both children exist; with neither, Value and
                        // Variable both stay unset, but the parameter is still added to the list.
                        if (primitiveValue != null)
                        {
                            parameter.Value = primitiveValue.Value;
                        }
                        else if (variableValue != null)
                        {
                            // Resolves the raw element text as a variable reference, with the task
                            // node as the lookup scope.
                            parameter.Variable = Utility.LookupVariable(context, webServiceTask, variableValue.Value);
                        }

                        webServiceTask.Parameters.Add(parameter);
                    }
                }

                return webServiceTask;
            }

            return null;
        }
    }
}
