/*
 * Builds a Biml execute-package task node from an SSIS executable's object data. It reads the
 * ExecutePackageTask element and returns null when that element is absent. Otherwise it runs the
 * shared executable translation on the new node first, then copies the task flags, picks one of
 * three target kinds, and finally adds one variable binding per complete ParameterAssignment
 * element, resolving each variable through the context.
 */
using System.Xml.Linq;
using Utility = Ixvatro.Biml.SsisImporter.Utility;
using Ixvatro.Flow.FlowFramework.Model;
using Ixvatro.Biml.SsisEmitter.Model.Interfaces.ControlFlow;
using Ixvatro.Biml.SsisImporter.IR;
using Ixvatro.Languages.Biml;
using Ixvatro.Languages.Biml.Task;
using Ixvatro.Languages.Biml.Connection;

namespace Ixvatro.Biml.SsisImporter.Translator.Tasks
{
	internal static class ExecutePackageTranslator
	{
		public static AstNode Translate(IExecutable executable, IFrameworkItem parentItem, Context context)
		{
			return TranslateExecutePackageTask(executable, parentItem, context);
		}

		public static AstExecutePackageTaskNode TranslateExecutePackageTask(IExecutable executable, IFrameworkItem parentItem, Context context)
		{
			var objectDataElement = Utility.GetObjectDataElement(executable.ObjectData.Xml, out _);
			var executePackageTaskElement = objectDataElement.Element("ExecutePackageTask");

			// Callers get null, not an empty node, when the object data holds no
			// ExecutePackageTask element.
			if (executePackageTaskElement == null)
			{
				return null;
			}

			var astExecutePackageTask = new AstExecutePackageTaskNode(parentItem)
			{
				// Setting this to true turns off change tracking but will continually reemit the BimlScript code
				ForceDisableIncrementalChangeTracking = Utility.ForceDisableIncrementalChangeTracking
			};

			// Translate base case first which will set custom names on the newly defined node
			var task = astExecutePackageTask;
			ExecutableTranslator.Translate(executable, task, context);

			task.ExecuteOutOfProcess = Utility.GetElementValue<bool>(executePackageTaskElement, "ExecuteOutOfProcess");
			task.PackagePassword = Utility.GetElementValue<string>(executePackageTaskElement, "PackagePassword");

			var useProjectReference = Utility.GetElementValue<bool>(executePackageTaskElement, "UseProjectReference");
			var packageName = Utility.GetElementValue<string>(executePackageTaskElement, "PackageName");
			var connection = Utility.GetElementValue<string>(executePackageTaskElement, "Connection");

			// The three branches are checked in order, so the project-reference flag wins even
			// when a package name is present. For example, with UseProjectReference false and an
			// empty PackageName, the file branch is taken and the Connection value names the file
			// connection; a non-empty PackageName instead becomes the SQL Server PackagePath.
			if (useProjectReference)
			{
				task.Target = new AstExternalProjectPackageResourceNode(task)
				{
					ForceDisableIncrementalChangeTracking = Utility.ForceDisableIncrementalChangeTracking,
					Package = packageName
				};
			}
			else if (string.IsNullOrEmpty(packageName))
			{
				// The `as` cast leaves FileConnection null if the resolved reference is not a file
				// connection node.
				task.Target = new AstFileResourceNode(task)
				{
					ForceDisableIncrementalChangeTracking = Utility.ForceDisableIncrementalChangeTracking,
					FileConnection = context.ConnectionManagerTranslator.TranslateReference(context, connection, typeof(AstFileResourceNode), "FileConnection") as AstFileConnectionNode
				};
			}
			else
			{
				// The `as` cast leaves Connection null when the reference resolves to anything
				// other than an OLE DB connection node.
				task.Target = new AstExecutePackageSqlServerResourceNode(task)
				{
					ForceDisableIncrementalChangeTracking = Utility.ForceDisableIncrementalChangeTracking,
					Connection = context.ConnectionManagerTranslator.TranslateReference(context, connection, typeof(AstExecutePackageSqlServerResourceNode)) as AstOleDbConnectionNode,
					PackagePath = packageName
				};
			}

			foreach (var parameterAssignment in executePackageTaskElement.Elements("ParameterAssignment"))
			{
				var parameterNameElement = parameterAssignment.Element("ParameterName");
				var bindedVariableOrParameterNameElement = parameterAssignment.Element("BindedVariableOrParameterName");

				// An assignment missing either its parameter name or its bound variable name is
				// skipped, so no partial binding is added.
				if (parameterNameElement == null || bindedVariableOrParameterNameElement == null)
				{
					continue;
				}

				// The variable name is resolved with the task as the lookup scope.
				task.ParameterBindings.Add(new AstVariableParameterMappingNode(task)
				{
					ForceDisableIncrementalChangeTracking = Utility.ForceDisableIncrementalChangeTracking,
					Name = parameterNameElement.Value,
					Variable = Utility.LookupVariable(context, task, bindedVariableOrParameterNameElement.Value)
				});
			}
			
			return task;
		}
	}
}
