/*
 * Builds an Execute Process task node from the unqualified ExecuteProcessData element of an
 * executable's object-data XML. The mapped Translate entry point delegates to the typed method.
 * That method applies the shared executable translation first and then copies each process setting
 * from an attribute, falling back to the node's default when the attribute is missing. Last, it
 * resolves the names of the standard error, input and output variables against the context.
 * Returns null when the data element is absent.
 */
using Ixvatro.Biml.SsisImporter.Translator.PlugIns;
using Ixvatro.Biml.SsisImporter.IR;
using Ixvatro.Biml.SsisEmitter.Model.Interfaces.ControlFlow;
using Ixvatro.Biml.SsisEmitter.Model;
using Ixvatro.Flow.FlowFramework.Model;
using Ixvatro.Languages.Biml;
using Ixvatro.Languages.Biml.Task;

namespace Ixvatro.Biml.SsisImporter.Translator.Tasks {
	internal static class ExecuteProcessTranslator
	{
		[ComponentTranslatorMapping("")]
		public static AstNode Translate(IExecutable executable, IFrameworkItem parentItem, Context context)
		{
			return TranslateExecuteProcessTask(executable, parentItem, context);
		}

		public static AstExecuteProcessTaskNode TranslateExecuteProcessTask(IExecutable executable, IFrameworkItem parentItem, Context context) {
			var xml = Utility.GetObjectDataElement(executable.ObjectData.Xml, out _);

			// Unlike the SQL task data, this element name has no namespace.
			var executeProcessData = xml.Element("ExecuteProcessData");

			if (executeProcessData != null) {
				var node = new AstExecuteProcessTaskNode(parentItem) { ForceDisableIncrementalChangeTracking = Utility.ForceDisableIncrementalChangeTracking };

				ExecutableTranslator.Translate(executable, node, context);

				// Each conversion takes the node's declared default as a fallback, so an attribute
				// missing from the XML still produces a defined property value.
				node.Arguments = Utility.ConvertAttributeValueToBiml(executeProcessData, "Arguments", AstExecuteProcessTaskNode.ArgumentsDefaultValue);
				node.Executable = Utility.ConvertAttributeValueToBiml(executeProcessData, "Executable", AstExecuteProcessTaskNode.ExecutableDefaultValue);
				node.FailTaskIfReturnCodeIsNotSuccessValue = Utility.ConvertAttributeValueToBiml(executeProcessData, "FailTaskIfReturnCodeIsNotSuccessValue", AstExecuteProcessTaskNode.FailTaskIfReturnCodeIsNotSuccessValueDefaultValue);
				node.RequireFullFileName = Utility.ConvertAttributeValueToBiml(executeProcessData, "RequireFullFileName", AstExecuteProcessTaskNode.RequireFullFileNameDefaultValue);
				node.SuccessValue = Utility.ConvertAttributeValueToBiml(executeProcessData, "SuccessValue", AstExecuteProcessTaskNode.SuccessValueDefaultValue);
				// The XML attribute is named TerminateAfterTimeout while the node property is
				// TerminateProcessAfterTimeout; renaming either side must keep this pairing.
				node.TerminateProcessAfterTimeout = Utility.ConvertAttributeValueToBiml(executeProcessData, "TerminateAfterTimeout", AstExecuteProcessTaskNode.TerminateProcessAfterTimeoutDefaultValue);
				node.Timeout = Utility.ConvertAttributeValueToBiml(executeProcessData, "TimeOut", AstExecuteProcessTaskNode.TimeoutDefaultValue);
				// The enum type is given explicitly here so that the attribute text is converted
				// to ExecuteProcessTaskWindowStyle.
				node.WindowStyle = Utility.ConvertAttributeValueToBiml<ExecuteProcessTaskWindowStyle>(executeProcessData, "WindowStyle", AstExecuteProcessTaskNode.WindowStyleDefaultValue);
				node.WorkingDirectory = Utility.ConvertAttributeValueToBiml(executeProcessData, "WorkingDirectory", AstExecuteProcessTaskNode.WorkingDirectoryDefaultValue);

				// The three stream variables are looked up by name, passing the new node as the
				// item the lookup is made for.
				node.StandardErrorVariable = Utility.LookupVariable(context, node, Utility.GetAttributeValue<string>(executeProcessData, "StandardErrorVariable"));
				node.StandardInputVariable = Utility.LookupVariable(context, node, Utility.GetAttributeValue<string>(executeProcessData, "StandardInputVariable"));
				node.StandardOutputVariable = Utility.LookupVariable(context, node, Utility.GetAttributeValue<string>(executeProcessData, "StandardOutputVariable"));

				return node;
			}

			// A missing ExecuteProcessData element yields null.
			return null;
		}
	}
}
