/*
 * Translates an SSIS Hadoop file system task into a Biml AstHadoopFileSystemTaskNode.
 * TranslateHadoopFileSystemTask reads the HadoopFileSystemTask element, fills the common
 * executable properties and resolves the Hadoop connection and timeout. It then branches on the
 * Operation attribute. Each of the three recognised operations sets the operation type and copies
 * its own mix of local connection, recursion, overwrite, path and file type attributes. The same
 * SSIS attribute can land on the source or the destination side, depending on the direction.
 */
using Ixvatro.Utility.Extensions;

namespace Ixvatro.Biml.SsisImporter.Translator.Tasks
{
    using System;
    using Flow.FlowFramework.Model;
    using Languages.Biml.Task;
    using Languages.Biml;
    using Languages.Biml.Connection;
    using PlugIns;
    using SsisEmitter.Model.Interfaces.ControlFlow;
    using static SsisEmitter.Model.SsisNamespaces;
    using static Utility;

    static class HadoopFileSystemTranslator
    {
        [ComponentTranslatorMapping(LanguageConstants.HadoopFileSystemTask, CatalogConstants.HadoopFileSystemTask)]
        public static AstNode Translate(IExecutable executable, IFrameworkItem parentItem, IR.Context context)
        {
            return TranslateHadoopFileSystemTask(executable, parentItem, context);
        }

        public static AstHadoopFileSystemTaskNode TranslateHadoopFileSystemTask(IExecutable executable, IFrameworkItem parentItem, IR.Context context)
        {
            var objectDataPacketElement = executable.ObjectData.Xml.GetObjectDataElement(out var namespaceManager);
            // The element is looked up without a namespace; a missing element makes the method
            // return null.
            var ssisHadoopFileSystemTask = objectDataPacketElement.Element("HadoopFileSystemTask");
            if (ssisHadoopFileSystemTask != null)
            {
                var hadoopFileSystemTask = new AstHadoopFileSystemTaskNode(parentItem) { ForceDisableIncrementalChangeTracking = ForceDisableIncrementalChangeTracking };
                ExecutableTranslator.Translate(executable, hadoopFileSystemTask, context);

                // HadoopConnectionId is resolved through the connection manager translator, and
                // the as cast leaves HadoopConnection null if the result is not a Hadoop
                // connection.
                hadoopFileSystemTask.HadoopConnection = context.ConnectionManagerTranslator.TranslateReference(context, ssisHadoopFileSystemTask.GetAttributeValue<string>("HadoopConnectionId"), hadoopFileSystemTask, "HadoopConnection") as AstHadoopConnectionNode;
                // TimeoutInMin is read with the node's default passed in and maps to
                // TimeoutInMinutes.
                hadoopFileSystemTask.TimeoutInMinutes = ssisHadoopFileSystemTask.GetAttributeValue("TimeoutInMin", AstHadoopFileSystemTaskNode.TimeoutInMinutesDefaultValue);

                // The three operation checks below are independent ifs using culture-sensitive,
                // case-insensitive comparison, so "copytohdfs" matches the first. A null or
                // unrecognised value matches none, so Operation and the paths are not assigned
                // here, while the connection and timeout are already filled.
                var operationType = ssisHadoopFileSystemTask.GetAttributeValue<string>("Operation");

                // Local to HDFS: the local file connection is the source, so HadoopFilePath and
                // HadoopFileType fill the destination properties.
                if (string.Equals("CopyToHDFS", operationType, StringComparison.CurrentCultureIgnoreCase))
                {
                    hadoopFileSystemTask.FileConnection = context.ConnectionManagerTranslator.TranslateReference(context, ssisHadoopFileSystemTask.GetAttributeValue<string>("LocalFilePathId"), hadoopFileSystemTask, "FileConnection") as AstFileConnectionNode;
                    hadoopFileSystemTask.Operation = HadoopFileSystemOperationType.LocalToHdfs;
                    hadoopFileSystemTask.IsRecursive = ssisHadoopFileSystemTask.GetAttributeValue("IsRecursive", AstHadoopFileSystemTaskNode.IsRecursiveDefaultValue);
                    hadoopFileSystemTask.OverwriteDestination = ssisHadoopFileSystemTask.GetAttributeValue("IsOverwrite", AstHadoopFileSystemTaskNode.OverwriteDestinationDefaultValue);
                    
                    hadoopFileSystemTask.DestinationFilePath = ssisHadoopFileSystemTask.GetAttributeValue("HadoopFilePath", AstHadoopFileSystemTaskNode.DestinationFilePathDefaultValue);
                    hadoopFileSystemTask.DestinationHadoopFileType = ssisHadoopFileSystemTask.GetAttributeValue("HadoopFileType", AstHadoopFileSystemTaskNode.DestinationHadoopFileTypeDefaultValue);
                }

                // HDFS to local is the mirror case: HadoopFilePath and HadoopFileType describe the
                // source, and the local file connection is the destination.
                if (string.Equals("CopyFromHDFS", operationType, StringComparison.CurrentCultureIgnoreCase))
                {
                    hadoopFileSystemTask.FileConnection = context.ConnectionManagerTranslator.TranslateReference(context, ssisHadoopFileSystemTask.GetAttributeValue<string>("LocalFilePathId"), hadoopFileSystemTask, "FileConnection") as AstFileConnectionNode;
                    hadoopFileSystemTask.Operation = HadoopFileSystemOperationType.HdfsToLocal;
                    hadoopFileSystemTask.IsRecursive = ssisHadoopFileSystemTask.GetAttributeValue("IsRecursive", AstHadoopFileSystemTaskNode.IsRecursiveDefaultValue);
                    hadoopFileSystemTask.OverwriteDestination = ssisHadoopFileSystemTask.GetAttributeValue("IsOverwrite", AstHadoopFileSystemTaskNode.OverwriteDestinationDefaultValue);
                    
                    hadoopFileSystemTask.SourceFilePath = ssisHadoopFileSystemTask.GetAttributeValue("HadoopFilePath", AstHadoopFileSystemTaskNode.SourceFilePathDefaultValue);
                    hadoopFileSystemTask.SourceHadoopFileType = ssisHadoopFileSystemTask.GetAttributeValue("HadoopFileType", AstHadoopFileSystemTaskNode.SourceHadoopFileTypeDefaultValue);
                }

                // Within HDFS, no local file connection is resolved. HadoopFilePath and
                // HadoopFileType give the source, HadoopDestFilePath and HadoopDestFileType give
                // the destination, and IsRecursive and IsOverwrite are not read.
                if (string.Equals("CopyWithinHDFS", operationType, StringComparison.CurrentCultureIgnoreCase))
                {
                    hadoopFileSystemTask.Operation = HadoopFileSystemOperationType.HdfsToHdfs;
                    hadoopFileSystemTask.SourceFilePath = ssisHadoopFileSystemTask.GetAttributeValue("HadoopFilePath", AstHadoopFileSystemTaskNode.SourceFilePathDefaultValue);
                    hadoopFileSystemTask.SourceHadoopFileType = ssisHadoopFileSystemTask.GetAttributeValue("HadoopFileType", AstHadoopFileSystemTaskNode.SourceHadoopFileTypeDefaultValue);
                    hadoopFileSystemTask.DestinationFilePath = ssisHadoopFileSystemTask.GetAttributeValue("HadoopDestFilePath", AstHadoopFileSystemTaskNode.DestinationFilePathDefaultValue);
                    hadoopFileSystemTask.DestinationHadoopFileType = ssisHadoopFileSystemTask.GetAttributeValue("HadoopDestFileType", AstHadoopFileSystemTaskNode.DestinationHadoopFileTypeDefaultValue);
                }

                return hadoopFileSystemTask;
            }

            return null;
        }
    }
}
