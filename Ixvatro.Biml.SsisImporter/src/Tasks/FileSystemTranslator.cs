/*
 * Builds a File System task node from the FileSystemData element of an executable's object-data
 * XML. After the shared executable translation, it copies the operation type and the overwrite
 * flag, then decodes a text list of file attributes into four boolean flags. The source and
 * destination are each turned into a resource node. Each one is either a variable resource or a
 * file-based resource, chosen by the matching "is variable" flag. Returns null when the data
 * element is absent.
 */
using System;
using System.Linq;
using Ixvatro.Biml.SsisImporter.Translator.PlugIns;
using Ixvatro.Biml.SsisImporter.IR;
using Ixvatro.Biml.SsisEmitter.Model.Interfaces.ControlFlow;
using Ixvatro.Biml.SsisEmitter.Model;
using Ixvatro.Flow.FlowFramework.Model;
using Ixvatro.Languages.Biml;
using Ixvatro.Languages.Biml.Task;
using Ixvatro.Languages.Biml.Connection;

namespace Ixvatro.Biml.SsisImporter.Translator.Tasks {
	internal static class FileSystemTranslator
	{
		[ComponentTranslatorMapping("")]
		public static AstNode Translate(IExecutable executable, IFrameworkItem parentItem, Context context)
		{
			return TranslateFileSystemTask(executable, parentItem, context);
		}

		public static AstFileSystemTaskNode TranslateFileSystemTask(IExecutable executable, IFrameworkItem parentItem, Context context) {
			var xml = Utility.GetObjectDataElement(executable.ObjectData.Xml, out _);

			var fileSystemDataElement = xml.Element("FileSystemData");

			if (fileSystemDataElement != null) {
				var node = new AstFileSystemTaskNode(parentItem) { ForceDisableIncrementalChangeTracking = Utility.ForceDisableIncrementalChangeTracking };

				ExecutableTranslator.Translate(executable, node, context);

				node.Operation = Utility.ConvertAttributeValueToBiml(fileSystemDataElement, "TaskOperationType", AstFileSystemTaskNode.OperationDefaultValue);
				node.OverwriteDestination = Utility.ConvertAttributeValueToBiml(fileSystemDataElement, "TaskOverwriteDestFile", AstFileSystemTaskNode.OverwriteDestinationDefaultValue);

				// The attribute text is decoded into four separate flags rather than stored as one
				// value.
				DecodeFileAttributes(node, Utility.GetAttributeValue<string>(fileSystemDataElement, "TaskFileAttributes"));

				// The same flag-plus-path pattern is used for both source and destination, and
				// either can end up null if the path resolves to an unsupported connection.
				node.Source = GetResource(node, Utility.GetAttributeValue<bool>(fileSystemDataElement, "TaskIsSourceVariable")
											  , Utility.GetAttributeValue<string>(fileSystemDataElement, "TaskSourcePath"), context);
				node.Destination = GetResource(node, Utility.GetAttributeValue<bool>(fileSystemDataElement, "TaskIsDestinationVariable")
												   , Utility.GetAttributeValue<string>(fileSystemDataElement, "TaskDestinationPath"), context);

				return node;
			}

			return null;
		}

		/// <summary>
		/// Matches by substring. For example, "Hidden, ReadOnly" sets HiddenAttribute and
		/// ReadOnlyAttribute to true and ArchiveAttribute and SystemAttribute to false.
		/// </summary>
		private static void DecodeFileAttributes(AstFileSystemTaskNode node, string input) {
			// When the attribute is absent, all four flags keep whatever values the node already
			// had.
			if (input == null) {
				return;
			}

			node.ArchiveAttribute = input.Contains("Archive");
			node.HiddenAttribute = input.Contains("Hidden");
			node.ReadOnlyAttribute = input.Contains("ReadOnly");
			node.SystemAttribute = input.Contains("System");
		}

		/// <summary>
		/// Returns a variable resource when isVariable is true. Otherwise it resolves the value as
		/// a connection reference and wraps the result according to its type.
		/// </summary>
		private static AstTaskResourceNode GetResource(IFrameworkItem parentItem, bool isVariable, string value, Context context) {
			if (isVariable) {
				return new AstVariableResourceNode(parentItem) { ForceDisableIncrementalChangeTracking = Utility.ForceDisableIncrementalChangeTracking, Variable = Utility.LookupVariable(context, parentItem, value) };
			}

			// The reference is resolved with AstFileResourceNode and FileConnection as the type
			// and property that the lookup is made for.
			var connection = context.ConnectionManagerTranslator.TranslateReference(context, value, typeof(AstFileResourceNode), "FileConnection");

			if (connection != null)
			{
				if (connection is AstFileConnectionNode)
				{
					return new AstFileResourceNode(parentItem) { ForceDisableIncrementalChangeTracking = Utility.ForceDisableIncrementalChangeTracking, FileConnection = (AstFileConnectionNode)connection };
				}

				if (connection is AstFlatFileConnectionNode)
				{
					return new AstFlatFileResourceNode(parentItem) { ForceDisableIncrementalChangeTracking = Utility.ForceDisableIncrementalChangeTracking, FlatFileConnection = (AstFlatFileConnectionNode)connection };
				}
			}

			// Reached when the connection is null or is neither a file connection nor a flat file
			// connection.
			return null;
		}
	}
}
