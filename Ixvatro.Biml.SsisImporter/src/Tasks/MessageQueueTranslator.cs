/*
 * Builds a Biml message queue task node from the MessageQueueTaskData element of an SSIS
 * executable, and returns null when that element is missing. After the shared executable
 * translation, it copies scalar options, each with the node's default as a fallback. It maps the
 * string comparison name through GetStringCompareType and resolves the queue path to an MSMQ
 * connection. It reads both the send-side and the receive-side message attributes, but only one
 * side is used. The sender task type fills SendMessage, and every other task type fills
 * ReceiveMessage. GetMessageType turns the chosen message type into a string, file, variable list
 * or string-to-variable resource node.
 */
using System;
using System.Xml;
using Ixvatro.Biml.SsisEmitter;
using Ixvatro.Biml.SsisEmitter.Model;
using Ixvatro.Biml.SsisEmitter.Model.Interfaces.ControlFlow;
using Ixvatro.Flow.FlowFramework.Model;
using Ixvatro.Languages.Biml;
using Ixvatro.Languages.Biml.Connection;
using Ixvatro.Languages.Biml.Task;

namespace Ixvatro.Biml.SsisImporter.Translator.Tasks
{
    internal static class MessageQueueTranslator
	{
		[PlugIns.ComponentTranslatorMapping("")]
		public static AstNode Translate(IExecutable executable, IFrameworkItem parentItem, IR.Context context)
		{
			return TranslateMessageQueueTask(executable, parentItem, context);
		}

		public static AstMessageQueueTaskNode TranslateMessageQueueTask(IExecutable executable, IFrameworkItem parentItem, IR.Context context)
		{
			XmlNamespaceManager nsmgr;
			var taskData = Utility.GetObjectDataElement(executable.ObjectData.Xml, out nsmgr).Element(Ns.DtsMessageQueue + "MessageQueueTaskData");
			if (taskData != null)
			{
				var astMessageQueueTaskNode = new AstMessageQueueTaskNode(parentItem);
                astMessageQueueTaskNode.ForceDisableIncrementalChangeTracking = Utility.ForceDisableIncrementalChangeTracking;

                ExecutableTranslator.Translate(executable, astMessageQueueTaskNode, context);

				astMessageQueueTaskNode.DataFileOverWritable = taskData.ConvertAttributeValueToBiml<bool>(Ns.DtsMessageQueue + "DataFileOverWritable", AstMessageQueueTaskNode.DataFileOverWritableDefaultValue );
				// The encryption algorithm is converted directly to the Biml enum type, whereas
				// the comparison type is mapped by name in GetStringCompareType.
				astMessageQueueTaskNode.EncryptionAlgorithm = taskData.ConvertAttributeValueToBiml<MessageQueueTaskEncryptionAlgorithm>(Ns.DtsMessageQueue + "EncryptionAlgorithm", AstMessageQueueTaskNode.EncryptionAlgorithmDefaultValue );
				astMessageQueueTaskNode.ErrorIfMessageTimeout = taskData.ConvertAttributeValueToBiml<bool>(Ns.DtsMessageQueue + "ErrorIfMessageTimeOut", AstMessageQueueTaskNode.ErrorIfMessageTimeoutDefaultValue );
				astMessageQueueTaskNode.ReceiveMessageTimeout = taskData.ConvertAttributeValueToBiml<long>(Ns.DtsMessageQueue + "ReceiveMessageTimeOut", AstMessageQueueTaskNode.ReceiveMessageTimeoutDefaultValue );
				astMessageQueueTaskNode.RemoveFromQueue = taskData.ConvertAttributeValueToBiml<bool>(Ns.DtsMessageQueue + "RemoveFromQueue", AstMessageQueueTaskNode.RemoveFromQueueDefaultValue );
				// An unknown or missing comparison name throws ArgumentOutOfRangeException, which
				// stops the task translation.
				astMessageQueueTaskNode.StringCompareType = GetStringCompareType(taskData.GetAttributeValue<string>(Ns.DtsMessageQueue + "StringCompareType"));
				astMessageQueueTaskNode.StringCompareValue = taskData.ConvertAttributeValueToBiml<string>(Ns.DtsMessageQueue + "StringCompareValue", AstMessageQueueTaskNode.StringCompareValueDefaultValue );
				astMessageQueueTaskNode.Use2000Format = taskData.ConvertAttributeValueToBiml<bool>(Ns.DtsMessageQueue + "Use2000Format", AstMessageQueueTaskNode.Use2000FormatDefaultValue );
				astMessageQueueTaskNode.UseEncryption = taskData.ConvertAttributeValueToBiml<bool>(Ns.DtsMessageQueue + "UseEncryption", AstMessageQueueTaskNode.UseEncryptionDefaultValue );
				astMessageQueueTaskNode.ReceiveMessageFromPackageFilter = taskData.ConvertAttributeValueToBiml<string>(Ns.DtsMessageQueue + "DTSMessagePackageID", AstMessageQueueTaskNode.ReceiveMessageFromPackageFilterDefaultValue );

				// The queue path text is used as the connection name. The cast leaves
				// MsmqConnection null when the result is not an MSMQ connection node.
				astMessageQueueTaskNode.MsmqConnection = context.ConnectionManagerTranslator.TranslateReference(context, taskData.GetAttributeValue<string>(Ns.DtsMessageQueue + "QueuePath"), astMessageQueueTaskNode, "MsmqConnection") as AstMsmqConnectionNode;

				// Message Types
				var sendMessageType = taskData.GetAttributeValue<string>(Ns.DtsMessageQueue + "MessageType");
				var sendMessageStringMessage = taskData.GetAttributeValue<string>(Ns.DtsMessageQueue + "StringMessage");
				var sendMessageDataFileName = taskData.GetAttributeValue<string>(Ns.DtsMessageQueue + "DataFileName");
				var sendMessageStringVariableMessage = taskData.GetAttributeValue<string>(Ns.DtsMessageQueue + "VariableMessage");

				// These are the receive-side values. The receive call passes no string message
				// body, because only the send side reads a StringMessage attribute.
				var receiveMessageType = taskData.GetAttributeValue<string>(Ns.DtsMessageQueue + "ReceiveMessageType");
				var receiveMessageDataFileName = taskData.GetAttributeValue<string>(Ns.DtsMessageQueue + "SaveDataFileName");
				var receiveMessageStringMessageToVariableName = taskData.GetAttributeValue<string>(Ns.DtsMessageQueue + "StringMessageToVariableName");
				var receiveMessageVariableMessage = taskData.GetAttributeValue<string>(Ns.DtsMessageQueue + "ReceiveVariableMessage");

				var taskType = taskData.GetAttributeValue<string>(Ns.DtsMessageQueue + "TaskType");

				// Only an exact match on the sender type takes the send path. Any other TaskType
				// value, or a missing one, is translated as a receiver.
				if (taskType == "DTSMQType_Sender")
				{
					astMessageQueueTaskNode.SendMessage = GetMessageType(context, astMessageQueueTaskNode, sendMessageType, sendMessageStringMessage, sendMessageDataFileName, sendMessageStringVariableMessage, null);
				}
				else
				{
					// Receive messages pass null for stringMessage. A receive string message
					// without a variable therefore becomes a direct resource with the body
					// 'String'.
					astMessageQueueTaskNode.ReceiveMessage = GetMessageType(context, astMessageQueueTaskNode, receiveMessageType, null, receiveMessageDataFileName, receiveMessageVariableMessage, receiveMessageStringMessageToVariableName);
				}
				return astMessageQueueTaskNode;
			}
			return null;
		}

		/// <summary>
		/// Maps exactly the four DTSMQStringMessageCompare names, case-sensitively. Anything else,
		/// including null, reaches the default branch and throws.
		/// </summary>
		private static MessageQueueTaskStringCompareType GetStringCompareType(string input)
		{
			switch (input)
			{
				case "DTSMQStringMessageCompare_Contains":
					return MessageQueueTaskStringCompareType.Contains;
				case "DTSMQStringMessageCompare_Exact":
					return MessageQueueTaskStringCompareType.Exact;
				case "DTSMQStringMessageCompare_IgnoreCase":
					return MessageQueueTaskStringCompareType.IgnoreCase;
				case "DTSMQStringMessageCompare_None":
                    return MessageQueueTaskStringCompareType.None;
				default:
					throw new ArgumentOutOfRangeException(@"MessageQueueTaskStringCompareType of """"" + input + "is not supported.");
			}
		}

		/// <summary>
		/// Chooses the resource kind from the exact messageType text. An unrecognised type returns
		/// null, and that null is assigned to the message property.
		/// </summary>
		public static AstTaskResourceNode GetMessageType(IR.Context context, IFrameworkItem parentItem, string messageType, string stringMessage, string dataFileName, string variableMessage, string stringMessageToVariableName)
		{
			if (messageType == "DTSMQMessageType_String")
			{
				// A non-empty variable name takes priority over any literal string message.
				if (!string.IsNullOrEmpty(variableMessage))
				{
					var variableResource = new AstVariableResourceNode(parentItem);
                    variableResource.ForceDisableIncrementalChangeTracking = Utility.ForceDisableIncrementalChangeTracking;

                    variableResource.Variable = Utility.LookupVariable(context, parentItem, variableMessage);
					return variableResource;
				}
				else
				{
					var directResource = new AstDirectResourceNode(parentItem);
                    directResource.ForceDisableIncrementalChangeTracking = Utility.ForceDisableIncrementalChangeTracking;

                    // A null or empty literal falls back to the text 'String', so the direct
                    // resource never has an empty body.
                    directResource.Body = string.IsNullOrEmpty(stringMessage) ? "String" : stringMessage;
					return directResource;
				}
			}
			else if (messageType == "DTSMQMessageType_DataFile")
			{
				// The data file name is first matched to a file connection. When none is found,
				// the path is kept as an external file path instead.
				var fileConnection = context.ConnectionManagerTranslator.TranslateFileReference(dataFileName);
				if (fileConnection != null)
				{
					var fileResource = new AstFileResourceNode(parentItem);
                    fileResource.ForceDisableIncrementalChangeTracking = Utility.ForceDisableIncrementalChangeTracking;

                    fileResource.FileConnection = fileConnection;
					return fileResource;
				}
				else
				{
					var externalFileResource = new AstExternalFileResourceNode(parentItem);
                    externalFileResource.ForceDisableIncrementalChangeTracking = Utility.ForceDisableIncrementalChangeTracking;

                    externalFileResource.ExternalFilePath = dataFileName;
					return externalFileResource;
				}
			}
			else if (messageType == "DTSMQMessageType_Variables")
			{
				var variablesResource = new AstVariablesResourceNode(parentItem);
                variablesResource.ForceDisableIncrementalChangeTracking = Utility.ForceDisableIncrementalChangeTracking;
                
                // The variable list is split on '=' with empty pieces dropped. For example, 'A=B'
                // and 'A==B' both yield lookups for A and B only.
                foreach (var variableName in variableMessage.Split(new[] { "=" }, StringSplitOptions.RemoveEmptyEntries))
				{
					// Each variable resource is parented to the list node, but the variable name
					// is still looked up in the task's scope through parentItem.
					var variable = new AstVariableResourceNode(variablesResource);
                    variable.ForceDisableIncrementalChangeTracking = Utility.ForceDisableIncrementalChangeTracking;

                    variable.Variable = Utility.LookupVariable(context, parentItem, variableName);
					variablesResource.Variables.Add(variable);
				}
				return variablesResource;
			}
			else if (messageType == "DTSMQMessagType_StringMessageToVariable")
			{
				// Here the variable name comes from stringMessageToVariableName, which only the
				// receive call supplies; the send call passes null.
				var stringResource = new AstStringVariableResourceNode(parentItem);
                stringResource.ForceDisableIncrementalChangeTracking = Utility.ForceDisableIncrementalChangeTracking;

                stringResource.Variable = Utility.LookupVariable(context, parentItem, stringMessageToVariableName);
				return stringResource;
			}
			return null;
		}
	}
}
