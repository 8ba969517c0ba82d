using System.Xml.Linq;
using Ixvatro.Biml.SsisEmitter.Model.Interfaces.ControlFlow;
using Ixvatro.Biml.SsisImporter.IR;
using Ixvatro.Biml.SsisImporter.Translator.Components;
using varUtil = Ixvatro.Biml.SsisImporter.Utility;
using Ixvatro.Flow.FlowFramework.Model;
using Ixvatro.Languages.Biml;
using Ixvatro.Languages.Biml.Script;
using Ixvatro.Languages.Biml.Task;

namespace Ixvatro.Biml.SsisImporter.Translator.Tasks
{
	/// <summary>
	/// Turns a script task into a script task node plus a script project registered with the import
	/// results.
	/// </summary>
	internal static class ScriptTranslator
	{
		public static AstNode Translate(IExecutable executable, IFrameworkItem parentItem, Context context)
		{
			return TranslateScriptTask(executable, parentItem, context);
		}

		public static AstScriptTaskNode TranslateScriptTask(IExecutable executable, IFrameworkItem parentItem, Context context)
		{
			var objectDataElement = varUtil.GetObjectDataElement(executable.ObjectData.Xml, out _);
			var scriptProjectElement = objectDataElement.Element("ScriptProject");

			if (scriptProjectElement == null)
			{
				return null;
			}

			var astScriptTask = new AstScriptTaskNode(parentItem)
			{
				// Setting this to true turns off change tracking but will continually reemit the BimlScript code
				ForceDisableIncrementalChangeTracking = varUtil.ForceDisableIncrementalChangeTracking
			};

			// The whole executable XML is passed on, since the project translation reads more than
			// the ScriptProject element.
			var executableXmlElement = XElement.Parse(executable.ObjectData.Xml);

			// The project is owned by the root node rather than the task, so it can be registered
			// and shared across the import.
			var scriptProjectNode = new AstTaskScriptProjectNode(context.SsisImportOptions.AstRootNode)
			{
				// Setting this to true turns off change tracking but will continually reemit the BimlScript code
				ForceDisableIncrementalChangeTracking = varUtil.ForceDisableIncrementalChangeTracking
			};


			ScriptProjectUtility.TranslateScriptProject(context, executableXmlElement, scriptProjectNode, astScriptTask);

			// The registered instance replaces the local one and is the one the reference below
			// points to.
			scriptProjectNode = context.SsisImportResults.RegisterScriptProject(scriptProjectNode) as AstTaskScriptProjectNode;

			// Translate base case first which will set custom names on the newly defined node


			var task = astScriptTask;
			ExecutableTranslator.Translate(executable, task, context);

			task.ScriptProject = new AstTaskScriptProjectReferenceResourceNode(task)
			{
				ForceDisableIncrementalChangeTracking = varUtil.ForceDisableIncrementalChangeTracking,
				ScriptTaskProject = scriptProjectNode
			};

			// Taken from the Name attribute of the ScriptProject element.
			task.ProjectCoreName = varUtil.GetAttributeValue<string>(scriptProjectElement, "Name");

			return task;
		}
	}
}
