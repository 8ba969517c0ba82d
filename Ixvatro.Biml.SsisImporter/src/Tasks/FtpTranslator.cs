/*
 * Builds a Biml FTP task node from the object data stored for an SSIS executable. TranslateFtpTask
 * looks for an FtpData child of the object-data element and returns null when that child is
 * absent, so no node is produced. Otherwise it creates the node and lets ExecutableTranslator fill
 * in the general executable settings. It then copies the transfer flags, maps the operation name
 * through GetTaskOperationType, resolves the FTP connection by name, and turns the local and
 * remote paths into resource nodes. The two path helpers work the same way: an empty path yields
 * null, and a path flagged as a variable becomes a variable resource. Otherwise the local side
 * resolves a file connection, while the remote side keeps the literal text.
 */
using System;
using System.Globalization;
using System.Xml;
using System.Xml.Linq;
using Ixvatro.Biml.SsisEmitter;
using Ixvatro.Biml.SsisEmitter.Model;
using Ixvatro.Biml.SsisEmitter.Model.Interfaces.ControlFlow;
using Ixvatro.Flow.FlowFramework.Model;
using Ixvatro.Languages.Biml;
using Ixvatro.Languages.Biml.Connection;
using Ixvatro.Languages.Biml.Task;

namespace Ixvatro.Biml.SsisImporter.Translator.Tasks
{
	internal static class FtpTranslator
	{
		[PlugIns.ComponentTranslatorMapping("")]
		public static AstNode Translate(IExecutable executable, IFrameworkItem parentItem, IR.Context context)
		{
			// The mapped entry point returns the general AstNode type and only forwards here;
			// TranslateFtpTask returns the concrete FTP node type.
			return TranslateFtpTask(executable, parentItem, context);
		}

		public static AstFtpTaskNode TranslateFtpTask(IExecutable executable, IFrameworkItem parentItem, IR.Context context)
		{
			XmlNamespaceManager nsmgr;
			// FtpData is looked up by its unqualified element name.
			var taskData = Utility.GetObjectDataElement(executable.ObjectData.Xml, out nsmgr).Element(XName.Get("FtpData"));
			if (taskData != null)
			{
				var astFtpTaskNode = new AstFtpTaskNode(parentItem);
                astFtpTaskNode.ForceDisableIncrementalChangeTracking = Utility.ForceDisableIncrementalChangeTracking;

                // General executable settings are translated onto the new node before any
                // FTP-specific property is set.
                ExecutableTranslator.Translate(executable, astFtpTaskNode, context);

                astFtpTaskNode.IsTransferTypeAscii = taskData.GetAttributeValue<bool>("TaskTransferAscii");
				// An unrecognised or missing operation name throws ArgumentOutOfRangeException,
				// which aborts the whole task translation.
				astFtpTaskNode.Operation = GetTaskOperationType(taskData.GetAttributeValue<string>("TaskOperationType"));
				astFtpTaskNode.OverwriteDestination = taskData.GetAttributeValue<bool>("TaskOverwriteDest");
				astFtpTaskNode.StopOnOperationFailure = taskData.GetAttributeValue<bool>("StopOnFailure");
				// The connection is resolved by its name. The 'as' cast leaves FtpConnection null
				// when the resolved node is not an FTP connection node.
				astFtpTaskNode.FtpConnection = context.ConnectionManagerTranslator.TranslateReference(context, taskData.GetAttributeValue<string>("ConnectionName"), astFtpTaskNode, "FtpConnection") as AstFtpConnectionNode;
				astFtpTaskNode.LocalPath = GetLocalPathResource(astFtpTaskNode, taskData.GetAttributeValue<bool>("TaskIsLocalPathVar"), taskData.GetAttributeValue<string>("TaskLocalPath"), context);
				astFtpTaskNode.RemotePath = GetRemotePathResource(context, astFtpTaskNode, taskData.GetAttributeValue<bool>("TaskIsRemotePathVar"), taskData.GetAttributeValue<string>("TaskRemotePath"));
				return astFtpTaskNode;
			}
			return null;
		}

		/// <summary>
		/// Null or empty path text gives null. When isVariablePath is true the path is looked up as
		/// a variable. Otherwise the path text is used as a connection name and resolved to a file
		/// connection.
		/// </summary>
		private static AstTaskResourceNode GetLocalPathResource(AstTaskNode task, bool isVariablePath, string path, IR.Context context)
		{
			if (!string.IsNullOrEmpty(path))
			{
				if (isVariablePath)
				{
					var variableResource = new AstVariableResourceNode(task);
                    variableResource.ForceDisableIncrementalChangeTracking = Utility.ForceDisableIncrementalChangeTracking;

                    variableResource.Variable = Utility.LookupVariable(context, task, path);
					return variableResource;
				}
				var fileResource = new AstFileResourceNode(task);
                fileResource.ForceDisableIncrementalChangeTracking = Utility.ForceDisableIncrementalChangeTracking;

                fileResource.FileConnection = context.ConnectionManagerTranslator.TranslateReference(context, path, typeof(AstFileResourceNode), "FileConnection") as AstFileConnectionNode;
				return fileResource;
			}
			return null;
		}

		/// <summary>
		/// Works like the local-path helper, except that a non-variable remote path is kept
		/// verbatim with no connection lookup. For example, '/outgoing/data.csv' becomes the direct
		/// resource Body '/outgoing/data.csv'.
		/// </summary>
		private static AstTaskResourceNode GetRemotePathResource(IR.Context context, AstTaskNode task, bool isVariablePath, string path)
		{
			if (!string.IsNullOrEmpty(path))
			{
				if (isVariablePath)
				{
					var variableResource = new AstVariableResourceNode(task);
                    variableResource.ForceDisableIncrementalChangeTracking = Utility.ForceDisableIncrementalChangeTracking;

                    variableResource.Variable = Utility.LookupVariable(context, task, path);
					return variableResource;
				}
				var directResource = new AstDirectResourceNode(task);
                directResource.ForceDisableIncrementalChangeTracking = Utility.ForceDisableIncrementalChangeTracking;

                directResource.Body = path;
				return directResource;
			}
			return null;
		}

		/// <summary>
		/// Matches the stored operation name exactly and case-sensitively. Null also falls through
		/// to the default branch and throws.
		/// </summary>
		private static FtpTaskOperation GetTaskOperationType(string input)
		{
			switch (input)
			{
				case "MakeDirLocal":
					return FtpTaskOperation.MakeDirLocal;
				case "MakeDirRemote":
					return FtpTaskOperation.MakeDirRemote;
				case "RemoveDirLocal":
					return FtpTaskOperation.RemoveDirLocal;
				case "DeleteLocal":
					return FtpTaskOperation.DeleteLocal;
				case "RemoveDirRemote":
					return FtpTaskOperation.RemoveDirRemote;
				case "DeleteRemote":
					return FtpTaskOperation.DeleteRemote;
				case "Receive":
					return FtpTaskOperation.Receive;
				case "Send":
					return FtpTaskOperation.Send;
				default:
					throw new ArgumentOutOfRangeException("input", string.Format(CultureInfo.InvariantCulture, "FTP Operation {0} is not supported.", input));
			}
		}
	}
}
